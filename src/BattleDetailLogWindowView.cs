/*
 * Fills a battle-log detail popup from one battle history record, and clears it again. A caller
 * runs InitThisWindow, which Start also runs, to empty the four item grids. It then runs
 * SettingThisWindow with a list row. That method builds soldier and hero slots from prefabs, picks
 * the opponent by comparing the attacker nickname with the local player's, and writes the result,
 * stars, time and rewards into the labels. The opponent's identity stays in private fields so that
 * VisitOtherUser can later pass it to the MessageBoxViewController, whose IsViewing flag also
 * gates the per-frame grid layout.
 */
using UnityEngine;

public class BattleDetailLogWindowView : MonoBehaviour
{
    /// <summary>
    /// These opponent fields stay 0 and empty until SettingThisWindow runs. VisitOtherUser sends
    /// whatever they hold at that moment.
    /// </summary>
    private long friendSeq = 0;		//친구 PK
    private byte friendServSeq = 0; //친구 DB 번호
    private byte friendIsBot = 0;	//친구 봇 체킹
    private string friendNick = string.Empty;
    /// <summary>
    /// Must be assigned before CloseBattleDetailWindow or VisitOtherUser is called, because both
    /// use it without a null check. Update only skips its work when it is null.
    /// </summary>
    public MessageBoxViewController _MessageBoxViewController;

    public UILabel	Label_Title;
    public UISprite UserImg;
    public UISprite AtkImg;
    public UISprite DefImg;
    public UILabel	UserNameLabel;
    public UILabel	UserLevelLabel;
    public UILabel	WinOrDefeatLabel;
    public UISprite	UserGuildMark_BG;
    public UISprite UserGuildMark_Frame;
    public UISprite	UserGuildMark_Mark;
    public UISprite	UserGuildMark_Nation;
    public UILabel	UserGuildLevelLabel;
    public UILabel	UserGuildNameLabel;
    public UISprite DestroyStar1;
    public UISprite DestroyStar2;
    public UISprite DestroyStar3;
    public UILabel	DestroyLabel;
    public UILabel	ElapseTime;
    public GameObject Obj_BP;
    public GameObject Obj_Gold;
    public GameObject Obj_Mana;
    public GameObject Obj_Soul;
    public UILabel	GetBP;
    public UILabel	GetGold;
    public UILabel	GetCrystal;
    public UILabel	GetExp;
    public GameObject EnterHeroListPrefab;
    public UIGrid EnterHeroListGrid;
    public GameObject RentEnterHeroListPrefab;
    public UIGrid RentEnterHeroListGrid;
    public GameObject EnterSoldierPrefab;
    public UIGrid EnterSoldierListGrid;
    public GameObject EnterItemListPrefab;
    public UIGrid EnterItemListGrid;

    public UISprite Spr_WinOrLose;
    public GameObject WinUIObj;
    public GameObject DefeatUIObj;

    private void Start()
    {
        // Empties any grid children left from the prefab or an earlier use before the window is
        // filled.
        InitThisWindow();
    }

    private void Update()
    {
        // The soldier grid is laid out again on every frame, but only while the controller exists
        // and reports IsViewing.
        if (null == _MessageBoxViewController || false == _MessageBoxViewController.IsViewing) { return; }
        if (null != EnterSoldierListGrid)
        {
            EnterSoldierListGrid.Reposition();
        }
    }

    public void InitThisWindow()
    {
        // SettingThisWindow does not clear the grids itself. This must run before each refill, or
        // the new slots are added after the old ones.
        DeleteList(EnterHeroListGrid);
        DeleteList(RentEnterHeroListGrid);
        DeleteList(EnterSoldierListGrid);
        DeleteList(EnterItemListGrid);
    }

    public void CloseBattleDetailWindow()
    {
        _MessageBoxViewController.CloseBattleDetailWindow();
    }

    public void VisitOtherUser()
    {
        _MessageBoxViewController.ReqVisitUser(friendNick, friendSeq, friendServSeq, friendIsBot);
    }

    public void DeleteList(UIGrid ListGrid)
    {
        if (ListGrid != null)
        {
            // Unity's Destroy defers removal until the end of the frame. So childCount and
            // GetChild(i) stay stable through the loop and every child is visited. The children
            // are still present until then.
            Transform[] transformList = new Transform[ListGrid.transform.childCount];
            for (int i = 0; i < ListGrid.transform.childCount; i++)
            {
                transformList[i] = ListGrid.transform.GetChild(i);
                Destroy(transformList[i].gameObject);
            }
        }

    }

    private void SettingListDefault(GameObject Obj, Transform Parent, string Name)
    {
        // The name is the unit or item index as text, for example "99999" for an empty padding
        // slot.
        Obj.name = Name;
        Obj.transform.parent = Parent;
        Obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        Obj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Setting repositionNow and calling Reposition lays out the grid at once with the new
        // child in it.
        Parent.GetComponent<UIGrid>().repositionNow = true;
        Parent.GetComponent<UIGrid>().Reposition();

        // Any UIPanel component that the instance carries from its prefab is destroyed, so the
        // slot has none after setup.
        if (null != Obj.GetComponent<UIPanel>())
        {
            Destroy(Obj.GetComponent<UIPanel>());
        }
    }

    public void SettingThisWindow(BattleMsgListItemView EnterBattleMsgListItemView)
    {
        // A null row only logs in debug builds and leaves the window as it was.
        if (null == EnterBattleMsgListItemView)
        {
            if (Debug.isDebugBuild) { Debug.Log("null == EnterBattleMsgListItemView"); }
            return;
        }

        SettingEnterSoldier(EnterSoldierPrefab, EnterSoldierListGrid, EnterBattleMsgListItemView._BattleHistoryInfo.m_SoldierList);
        SettingEnterHero(EnterHeroListPrefab, EnterHeroListGrid, EnterBattleMsgListItemView._BattleHistoryInfo.m_HeroList);
        // The title treats any nonzero m_byBattleResult as a win. The side labels below test for
        // exactly 1, so any other nonzero value takes their else branch.
        if (EnterBattleMsgListItemView._BattleHistoryInfo.m_byBattleResult != 0)
        {
            // 전투 성공
            Label_Title.text = TableManager.GetETCString(350001306);
            Spr_WinOrLose.spriteName = "IconWin00";
        }
        else
        {
            Label_Title.text = TableManager.GetETCString(350001307);
            Spr_WinOrLose.spriteName = "IconLose00";
        }

        // If the local player's nickname equals the attacker's, the player attacked, and the
        // defender is the opponent shown and stored for visiting. Otherwise the attacker is the
        // opponent. The match is by nickname string only.
        if (EnterBattleMsgListItemView._BattleHistoryInfo.m_szAttackerNick == UserDataManager.Instance.GetMyRealNick())
        {
            AtkImg.gameObject.SetActive(false);
            DefImg.gameObject.SetActive(true);

            UserNameLabel.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_szDefenderNick;
            friendNick = EnterBattleMsgListItemView._BattleHistoryInfo.m_szDefenderNick;
            friendSeq = EnterBattleMsgListItemView._BattleHistoryInfo.m_nDefenderIdentity;
            friendServSeq = EnterBattleMsgListItemView._BattleHistoryInfo.m_nDefenderDBNo;
            // The same m_bIsBot flag is stored whichever side is the opponent.
            friendIsBot = EnterBattleMsgListItemView._BattleHistoryInfo.m_bIsBot;

            if (EnterBattleMsgListItemView._BattleHistoryInfo.m_byBattleResult == 1)
            {
                WinOrDefeatLabel.text = TableManager.GetETCString(350001294);
            }
            else
            {
                WinOrDefeatLabel.text = TableManager.GetETCString(350001296);
            }

            Obj_Soul.SetActive(true);
        }
        else
        {
            AtkImg.gameObject.SetActive(true);
            DefImg.gameObject.SetActive(false);

            UserNameLabel.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_szAttackerNick;
            friendNick = EnterBattleMsgListItemView._BattleHistoryInfo.m_szAttackerNick;
            friendSeq = EnterBattleMsgListItemView._BattleHistoryInfo.m_nAttackerIdentity;
            friendServSeq = EnterBattleMsgListItemView._BattleHistoryInfo.m_nAttackerDBNo;
            friendIsBot = EnterBattleMsgListItemView._BattleHistoryInfo.m_bIsBot;


            if (EnterBattleMsgListItemView._BattleHistoryInfo.m_byBattleResult == 1)
            {
                WinOrDefeatLabel.text = TableManager.GetETCString(350001295);
            }
            else
            {
                WinOrDefeatLabel.text = TableManager.GetETCString(350001297);
            }

            // When the opponent was the attacker, the soul row is shown only for the Thailand
            // build type. In the other branch it is always shown.
            if (GlobalData.Instance.mBuildType == BuildType.Thailand)
            {
                Obj_Soul.SetActive(true);
            }
            else
            {
                Obj_Soul.SetActive(false);
            }
        }

        // The guild emblem, guild name, guild level and match level come from the record whichever
        // side the opponent is on.
        TownMaster.Instance.SetGuildEmblemImage(ref UserGuildMark_BG, ref UserGuildMark_Mark, ref UserGuildMark_Frame, ref UserGuildMark_Nation, EnterBattleMsgListItemView._BattleHistoryInfo.m_nGuildEmblem);
        UserGuildNameLabel.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_szGuildNick.ToString();
        UserGuildLevelLabel.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_nGuildLevel.ToString();
        UserLevelLabel.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_nMatchLevel.ToString();

        // The destroy rate sets the stars: below 50 shows none, 50 to 79 shows one, 80 to 89 shows
        // two, and 90 and above shows three. For example, 85 shows two stars and the label reads
        // "85%".
        if (EnterBattleMsgListItemView._BattleHistoryInfo.m_byDestroyRate >= 50 && EnterBattleMsgListItemView._BattleHistoryInfo.m_byDestroyRate < 80)
        {
            DestroyStar1.gameObject.SetActive(true);
            DestroyStar2.gameObject.SetActive(false);
            DestroyStar3.gameObject.SetActive(false);
        }
        else if (EnterBattleMsgListItemView._BattleHistoryInfo.m_byDestroyRate >= 80 && EnterBattleMsgListItemView._BattleHistoryInfo.m_byDestroyRate < 90)
        {
            DestroyStar1.gameObject.SetActive(true);
            DestroyStar2.gameObject.SetActive(true);
            DestroyStar3.gameObject.SetActive(false);
        }
        else if (EnterBattleMsgListItemView._BattleHistoryInfo.m_byDestroyRate >= 90)
        {
            DestroyStar1.gameObject.SetActive(true);
            DestroyStar2.gameObject.SetActive(true);
            DestroyStar3.gameObject.SetActive(true);
        }
        else
        {
            DestroyStar1.gameObject.SetActive(false);
            DestroyStar2.gameObject.SetActive(false);
            DestroyStar3.gameObject.SetActive(false);
        }
        DestroyLabel.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_byDestroyRate.ToString() + "%";


        // A battle of 60 seconds or less gets one fixed string. A longer one replaces "%1" in a
        // template with the text from TownMaster's SecondToViewTime for the elapsed seconds.
        if (EnterBattleMsgListItemView._BattleHistoryInfo.m_nElapsedSec <= 60)
        {
            ElapseTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string temp = TableManager.GetETCString(350001293);
            temp = temp.Replace("%1", TownMaster.Instance.SecondToViewTime(EnterBattleMsgListItemView._BattleHistoryInfo.m_nElapsedSec));
            ElapseTime.text = temp;
        }

        // BP is shown as the raw number, with its sign if negative. Gold, mana stone and soul go
        // through NumberFormatConverter.
        if (EnterBattleMsgListItemView._BattleHistoryInfo.m_nAcquireBattlePoint >= 0)
        {
            GetBP.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_nAcquireBattlePoint.ToString();
        }
        else
        {
            GetBP.text = EnterBattleMsgListItemView._BattleHistoryInfo.m_nAcquireBattlePoint.ToString();
        }
        GetGold.text = TownMaster.Instance.NumberFormatConverter(EnterBattleMsgListItemView._BattleHistoryInfo.m_nAcquireGold);
        GetCrystal.text = TownMaster.Instance.NumberFormatConverter(EnterBattleMsgListItemView._BattleHistoryInfo.m_nAcquireManaStone);
        GetExp.text = TownMaster.Instance.NumberFormatConverter(EnterBattleMsgListItemView._BattleHistoryInfo.m_nAcquireSoul);

    }

    /// <summary>
    /// Adds one filled slot per hero. Its sprite and atlas come from the hero resource table, and
    /// its star text from Class and MaxClass in the hero base table.
    /// </summary>
    private void SettingEnterHero(GameObject EnterHeroPrefab, UIGrid EnterHeroGrid, WD_Struct.UnitInfoList UnitInfoList)
    {
        foreach (WD_Struct.UnitInfo unitInfo in UnitInfoList.elementVector)
        {
            GameObject EnterHeroObj = Instantiate(EnterHeroPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            BattleDetailHeroListItemView EnterHero = EnterHeroObj.GetComponent<BattleDetailHeroListItemView>();

            EnterHero.Heroindex = unitInfo.m_nIndex;
            TownMaster.Instance.SetSpriteImage(ref EnterHero.Hero_Image, TableManager.GetHeroResource(unitInfo.m_nIndex).SpriteName1, TableManager.GetHeroResource(unitInfo.m_nIndex).AtlasName);
            EnterHero.Hero_Grade.enabled = true;
            EnterHero.Hero_Level.enabled = true;
            EnterHero.Hero_LevelIcon.enabled = true;
            EnterHero.Hero_Level.text = unitInfo.m_nLevel.ToString();
            EnterHero.Hero_Grade.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(unitInfo.m_nIndex).Class, TableManager.GetHeroBase(unitInfo.m_nIndex).MaxClass);
            SettingListDefault(EnterHeroObj, EnterHeroGrid.transform, EnterHero.Heroindex.ToString());
        }
        // Pads with empty slots up to three. For example, one hero gives two placeholders with
        // index 99999, and their grade and level widgets are hidden. With more than three heroes
        // this loop does not run.
        for (int i = 0; i < (3 - UnitInfoList.elementVector.Count); i++)
        {
            GameObject EnterHeroObj = Instantiate(EnterHeroPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            BattleDetailHeroListItemView EnterHero = EnterHeroObj.GetComponent<BattleDetailHeroListItemView>();

            EnterHero.Heroindex = 99999;
            EnterHero.Hero_Grade.enabled = false;
            EnterHero.Hero_Level.enabled = false;
            EnterHero.Hero_LevelIcon.enabled = false;
            SettingListDefault(EnterHeroObj, EnterHeroGrid.transform, EnterHero.Heroindex.ToString());
        }
    }

    /// <summary>
    /// Builds one hero slot from a single unit. It leaves the enabled states of the labels alone
    /// and adds no padding.
    /// </summary>
    private void SettingRentEnterHero(GameObject RentHeroPrefab, UIGrid RentHeroGrid, WD_Struct.UnitInfo _UnitInfo)
    {

        GameObject EnterHeroObj = Instantiate(RentHeroPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        BattleDetailHeroListItemView EnterHero = EnterHeroObj.GetComponent<BattleDetailHeroListItemView>();


        EnterHero.Heroindex = _UnitInfo.m_nIndex;
        TownMaster.Instance.SetSpriteImage(ref EnterHero.Hero_Image, TableManager.GetHeroResource(_UnitInfo.m_nIndex).SpriteName1, TableManager.GetHeroResource(_UnitInfo.m_nIndex).AtlasName);
        EnterHero.Hero_Level.text = _UnitInfo.m_nLevel.ToString();
        EnterHero.Hero_Grade.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_UnitInfo.m_nIndex).Class, TableManager.GetHeroBase(_UnitInfo.m_nIndex).MaxClass);
        SettingListDefault(EnterHeroObj, RentHeroGrid.transform, _UnitInfo.m_nIndex.ToString());
    }

    /// <summary>
    /// Follows the hero pattern but pads to eight slots. The count is shown as "*" followed by the
    /// number, for example "*12", and the unit level goes into Soldier_Grade.
    /// </summary>
    private void SettingEnterSoldier(GameObject EnterSoldiePrefab, UIGrid EnterSoldieGrid, WD_Struct.UnitInfoList UnitInfoList)
    {
        foreach (WD_Struct.UnitInfo unitInfo in UnitInfoList.elementVector)
        {
            GameObject EnterSoldierObj = Instantiate(EnterSoldiePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            BattleDetailSoldierListItemView EnterSoldier = EnterSoldierObj.GetComponent<BattleDetailSoldierListItemView>();

            EnterSoldier.UnitIndex = unitInfo.m_nIndex;
            TownMaster.Instance.SetSpriteImage(ref EnterSoldier.Soldier_Image, TableManager.GetSoldierResource(unitInfo.m_nIndex, 1).SpriteName1, TableManager.GetSoldierResource(unitInfo.m_nIndex, 1).AtlasName);
            EnterSoldier.Soldier_Grade.enabled = true;
            EnterSoldier.Soldier_LevelIcon.enabled = true;
            EnterSoldier.Soldier_Count.enabled = true;
            EnterSoldier.Soldier_Count.text = "*" + unitInfo.m_nCount.ToString();
            EnterSoldier.Soldier_Grade.text = unitInfo.m_nLevel.ToString();
            SettingListDefault(EnterSoldierObj, EnterSoldieGrid.transform, EnterSoldier.UnitIndex.ToString());
        }
        for (int i = 0; i < (8 - UnitInfoList.elementVector.Count); i++)
        {
            GameObject EnterSoldierObj = Instantiate(EnterSoldiePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            BattleDetailSoldierListItemView EnterSoldier = EnterSoldierObj.GetComponent<BattleDetailSoldierListItemView>();

            EnterSoldier.UnitIndex = 99999;
            EnterSoldier.Soldier_Grade.enabled = false;
            EnterSoldier.Soldier_LevelIcon.enabled = false;
            EnterSoldier.Soldier_Count.enabled = false;
            SettingListDefault(EnterSoldierObj, EnterSoldieGrid.transform, EnterSoldier.UnitIndex.ToString());
        }
    }

    /// <summary>
    /// Adds one slot per item and no padding. The count text has a "*" prefix, and the name comes
    /// from TableManager.GetItemName.
    /// </summary>
    private void SettingEnterItem(GameObject EnterItemPrefab, UIGrid EnterItemGrid, WD_Struct.ItemInfoList ItemInfoList)
    {
        foreach (WD_Struct.ItemInfo itemInfo in ItemInfoList.elementVector)
        {
            GameObject EnterItemObj = Instantiate(EnterItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            BattleDetailItemListItemView EnterItem = EnterItemObj.GetComponent<BattleDetailItemListItemView>();

            EnterItem.ItemIndex = itemInfo.m_nIndex;
            TownMaster.Instance.SetSpriteImage(ref EnterItem.Item_Image, TableManager.GetItemBase(itemInfo.m_nIndex).SpriteName, TableManager.GetItemBase(itemInfo.m_nIndex).AtlasName);
            EnterItem.Item_Count.text = "*" + itemInfo.m_nCount.ToString();
            EnterItem.Item_Name.text = TableManager.GetItemName(itemInfo.m_nIndex);
            SettingListDefault(EnterItemObj, EnterItemGrid.transform, EnterItem.ItemIndex.ToString());
        }
    }

}
