using UnityEngine;
using System.Collections.Generic;
using WD_Struct;

/// <summary>
/// The hero team panel of the battle arrangement: one check per team and the chosen team's leader
/// and two partners as buttons. Choosing a hero button selects that hero for placement; a placed
/// hero's button is greyed out until the placement is undone. The tutorial battles use the
/// tutorial's fixed team.
/// </summary>
public class BattleTeamView : MonoBehaviour
{
    public UICheckbox[] Check_Teams;            // teams 1 to 3
    public GameObject LeaderItem;
    public GameObject PartnerItem_1;
    public GameObject PartnerItem_2;

    [System.NonSerialized]
    public GameObject[] SoldierButtonController;    // the three hero buttons in team order

    int mSelectTeam = 1;
    List<long> mMadeHeroes = new List<long>();

    void Awake()
    {
        SoldierButtonController = new GameObject[] { LeaderItem, PartnerItem_1, PartnerItem_2 };
    }

    /// <summary>
    /// Picks the first team that has a hero and fills the hero buttons from it.
    /// </summary>
    public void SettingTeamInfo()
    {
        if (SoldierButtonController == null)
            Awake();
        mMadeHeroes.Clear();

        mSelectTeam = 1;
        List<HeroTeamInfo> kTeams = UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector;
        for (int i = 0; i < kTeams.Count; i++)
        {
            if (kTeams[i].m_kHeroList.elementVector.Exists(x => x > 0))
            {
                mSelectTeam = kTeams[i].m_byTeamIndex;
                break;
            }
        }
        ResetCheckTeams();
    }

    public void ResetCheckTeams()
    {
        if (Check_Teams != null)
        {
            for (int i = 0; i < Check_Teams.Length; i++)
                Check_Teams[i].isChecked = (i + 1 == mSelectTeam);
        }
        SettingHeroButtons();
    }

    /// <summary>
    /// A team check: the team's heroes replace the buttons (heroes already placed stay placed).
    /// </summary>
    public void OnClickTeam(GameObject kObject)
    {
        if (Check_Teams == null)
            return;
        for (int i = 0; i < Check_Teams.Length; i++)
        {
            if (Check_Teams[i].gameObject == kObject)
                mSelectTeam = i + 1;
        }
        OffSelectHero();
        SettingHeroButtons();
    }

    /// <summary>
    /// The heroes of the selected team: DB key and table index, leader first.
    /// </summary>
    List<HeroInfo> GetTeamHeroes()
    {
        List<HeroInfo> kHeroes = new List<HeroInfo>();
        if (NetBattleData.Instance.IsTutorial() && MainTutorial.Instance != null && MainTutorial.Instance.kTutorialAttackTeam != null)
        {
            DebugBattleTeam kTeam = MainTutorial.Instance.kTutorialAttackTeam;
            foreach (DebugBattleHero kDebug in new DebugBattleHero[] { kTeam.LeaderHero, kTeam.SupportHero1, kTeam.SupportHero2 })
            {
                HeroInfo kInfo = new HeroInfo();
                kInfo.m_nUnitDBKey = kDebug.HeroDBKey;
                kInfo.m_nUnitIndex = kDebug.HeroIndex;
                kInfo.m_byLevel = (byte)kDebug.HeroLevel;
                kInfo.m_byGrade = (byte)kDebug.HeroGrade;
                kInfo.m_byTranscendenceLevel = (byte)kDebug.HeroTranscendenceLV;
                kHeroes.Add(kInfo);
            }
            return kHeroes;
        }

        HeroTeamInfo kTeamInfo = UserDataManager.Instance.GetTeamHero(mSelectTeam);
        if (kTeamInfo != null)
        {
            foreach (long llDBKey in kTeamInfo.m_kHeroList.elementVector)
                kHeroes.Add(llDBKey > 0 ? UserDataManager.Instance.GetHeroInfoByDBKey(llDBKey) : null);
        }
        return kHeroes;
    }

    void SettingHeroButtons()
    {
        List<HeroInfo> kHeroes = GetTeamHeroes();
        for (int i = 0; i < SoldierButtonController.Length; i++)
        {
            GameObject kItem = SoldierButtonController[i];
            if (kItem == null)
                continue;
            BattleSoldierButtonController kButton = kItem.GetComponent<BattleSoldierButtonController>();
            ButtonObjectController kObject = kItem.GetComponent<ButtonObjectController>();
            HeroInfo kHero = i < kHeroes.Count ? kHeroes[i] : null;

            if (kHero == null || kHero.m_nUnitIndex <= 0)
            {
                kObject.BtnIndex = 0;
                kObject.BtnIndex2 = 0;
                kButton.SetEnable(false);
                continue;
            }

            kObject.BtnIndex = kHero.m_nUnitIndex;
            kObject.BtnIndex2 = kHero.m_nUnitDBKey;
            kButton.Index = kHero.m_nUnitIndex;
            kButton.DBKey = (int)kHero.m_nUnitDBKey;
            kButton.Level = kHero.m_byLevel;
            kButton.SetEnable(true);

            TBL.WD_Hero.HeroResource.Values kResource = TableManager.GetHeroResource(kHero.m_nUnitIndex);
            if (kResource != null && kButton.UnitImageSprite != null)
            {
                kButton.UnitImageSprite.atlas = BundleResources.Load("Atlases/" + kResource.AtlasName, typeof(UIAtlas)) as UIAtlas;
                kButton.UnitImageSprite.spriteName = kResource.SpriteName1;
            }
            if (kButton.Label_Level != null)
                kButton.Label_Level.text = kHero.m_byLevel.ToString();
            if (kButton.Label_Transcendence != null)
                kButton.Label_Transcendence.text = kHero.m_byTranscendenceLevel > 0 ? "+" + kHero.m_byTranscendenceLevel : string.Empty;

            SetMade(kButton, mMadeHeroes.Contains(kHero.m_nUnitDBKey));
        }
    }

    static void SetMade(BattleSoldierButtonController kButton, bool bMade)
    {
        kButton.IsMade = bMade;
        if (kButton.UnSelectSprite != null)
            kButton.UnSelectSprite.gameObject.SetActive(bMade);
        if (kButton.Label_Arranged != null)
            kButton.Label_Arranged.gameObject.SetActive(bMade);
    }

    /// <summary>
    /// A hero button: the hero becomes the unit to place.
    /// </summary>
    public void OnClickHero(GameObject kObject)
    {
        BattleSoldierButtonController kButton = kObject.GetComponent<BattleSoldierButtonController>();
        ButtonObjectController kIndex = kObject.GetComponent<ButtonObjectController>();
        if (kButton == null || kIndex == null || kButton.IsMade)
            return;

        NewBattleUI_BattleSetting kSetting = NewBattleUI_BattleSetting.Instance;
        kSetting.OffSelectSoldier();
        OffSelectHero();
        kButton.Select(true);
        kSetting.SelectedHeroDBKey = kIndex.BtnIndex2;
        kSetting.SelectedUnitIndex = kIndex.BtnIndex;
        kSetting.BeforeSelectedUnitIndex = kIndex.BtnIndex;
    }

    public void OffSelectHero()
    {
        if (SoldierButtonController == null)
            return;
        foreach (GameObject kItem in SoldierButtonController)
        {
            if (kItem != null)
                kItem.GetComponent<BattleSoldierButtonController>().Select(false);
        }
    }

    /// <summary>
    /// The hero is on the field: its button is greyed out and the selection moves on.
    /// </summary>
    public void OnMadeHero(ref long llDBKey, ref int iHeroIndex)
    {
        if (mMadeHeroes.Contains(llDBKey) == false)
            mMadeHeroes.Add(llDBKey);
        OffSelectHero();
        SettingHeroButtons();
    }

    /// <summary>
    /// An undone placement: the hero leaves the field and its button works again.
    /// </summary>
    public void UndoHeroPlacement(HeroUnit kHero)
    {
        if (kHero == null)
            return;

        mMadeHeroes.Remove(kHero.DBKeyForServer);
        NewBattleUI_BattleSetting.Instance.MadeUnitList.Remove(kHero);
        EntityMaster.Instance.RemoveEntity(kHero);
        Destroy(kHero.gameObject);
        SettingHeroButtons();
    }
}
