/*
 * Runs the hero evolution panel. SettingView fills in the current hero and the evolved hero from
 * table lookups. It then checks the required item, the mana stone balance and the hero's level and
 * free state, and enables the execute button only when every check passes. DoEvolve handles the
 * button press: it fakes the result in the tutorial, sends placed or leader heroes to the position
 * window, asks for confirmation when gems are socketed, and otherwise calls ReqHeroEvolve. A
 * successful server reply updates mana, hero lists, storehouse items and quests, then plays the
 * effect. OnEffect blocks the controller, and StartEffect later removes the effect and returns to
 * the hero list.
 */
using ReaL;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroManageEvolveView : MonoBehaviour
{
    /// <summary>
    /// Owning select view: DoEvolve reads the hero to evolve from its BaseHeroInfo, and SettingView
    /// hides the leader-change object on its info view.
    /// </summary>
    public HeroManageSelectView _HeroManageSelectView;
    /// <summary>
    /// Item index and count that ReqHeroEvolve deducts after a successful evolution; SettingView
    /// stores them only when enough items are held, otherwise it sets -1 and 0.
    /// </summary>
    private int NeedItemIndex = -1;
    private int NeedItemCount;
    /// <summary>
    /// Set only by SetEvolvePriceForTutorial and passed as the food unit to
    /// ReqHeroEvolveForTutorial.
    /// </summary>
    private WD_Struct.HeroInfo SelectSpirit;
    public WD_Struct.HeroInfo BaseHeroInfo;

    /// <summary>
    /// Widgets for the hero before evolution; UpdateHeroManageWindow fills the name, image, level,
    /// grade and class, and SettingView fills the two count labels.
    /// </summary>
    public UISprite Spr_NowHeroImg;
    public UILabel Label_NowHeroName;
    public UILabel Label_NowHeroSubName;
    public UILabel Label_NowHeroLevel;
    public UILabel Label_NowHeroGrade;
    public UILabel Label_NowHeroClass;
    public UILabel Label_NowHeroNeedCount;
    public UILabel Label_NowHeroNowCount;

    /// <summary>
    /// Widgets for the hero after evolution, filled from the evolve table entry in SettingView.
    /// </summary>
    public UISprite Spr_HeroImg;
    public UILabel Label_HeroName;
    public UILabel Label_HeroSubName;
    public UILabel Label_HeroLevel;
    public UILabel Label_HeroClass;

    /// <summary>
    /// Lock overlay shown whenever SettingView disables the execute button.
    /// </summary>
    public UISprite Spr_HeroLock;
    /// <summary>
    /// SettingView always shows the normal layout and hides the spirit layout.
    /// </summary>
    public GameObject Obj_ForNormalType;
    public GameObject Obj_ForSpiritType;

    /// <summary>
    /// Spirit requirement widgets; in this class only SetEvolvePriceForTutorial writes to them.
    /// </summary>
    public UISprite Spr_NeedSpirit;
    public UILabel Label_NeedSpiritName;
    public UILabel Label_NeedSpiritClass;
    public UILabel Label_NeedSpiritHaveCount;
    public UILabel Label_NeedSpiritNeedCount;
    public ToolTipDataView ToolTipDataView_NeedSpirit;
    public UIButtonMessage Msg_NeedSpirit;

    /// <summary>
    /// Marker shown only when the hero is at max level but not free for evolution.
    /// </summary>
    public GameObject Obj_TargetHeroUsing;
    public GameObject Obj_NeedSpiritUsing;

    public UISprite Spr_NeedItem;
    public UILabel Label_NeedItemName;
    public UILabel Label_NeedItemHaveCount;
    public UILabel Label_NeedItemNeedCount;
    public ToolTipDataView ToolTipDataView_NeedItem;
    public UIButtonMessage Msg_NeedItem;

    /// <summary>
    /// Item widgets for the spirit layout; SettingView recolours only the have-count label here, to
    /// match the normal layout.
    /// </summary>
    public UISprite Spr_NeedItemForSpirit;
    public UILabel Label_NeedItemNameForSpirit;
    public UILabel Label_NeedItemHaveCountForSpirit;
    public UILabel Label_NeedItemNeedCountForSpirit;
    public ToolTipDataView ToolTipDataView_NeedItemForSpirit;
    public UIButtonMessage Msg_NeedItemForSpirit;
    public UIImageButton Btn_Exe;
    public UILabel Label_Title;

    public UILabel Label_Price;

    public GameObject Obj_HelpWindow;
    public UILabel Label_HelpTitle;
    public UILabel Label_HelpDesc;
    public UILabel Label_HelpEtcDesc;

    /// <summary>
    /// Parent for spawned effect instances; OnEffect loads the prefab lazily from bundle resources
    /// if none is assigned.
    /// </summary>
    public GameObject Obj_EffectParent;
    public GameObject Obj_EffectPrefab;

    public HeroPositionWindowView _HeroPositionWindowView;

    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy, so the most recently awakened instance
    /// wins.
    /// </summary>
    public static HeroManageEvolveView Instance;

    public AudioClip AudioClip_EvolveEffect;

    /// <summary>
    /// Seconds before StartEffect tears the effect down; the same value is copied into the
    /// mix-ready view's DelayTime so both finish together.
    /// </summary>
    public float DelayEffectTime = 8.0f;


    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Help window starts hidden whatever its state in the scene.
    /// </summary>
    private void Start()
    {
        CloseHelp();
    }

    /// <summary>
    /// Contents are refreshed before the object is moved to the GUI layer, so the panel never
    /// appears with stale data.
    /// </summary>
    public void Open(WD_Struct.HeroInfo HeroInfo)
    {
        SettingView(HeroInfo);
        NGUITools.SetLayer(base.gameObject, LayerMask.NameToLayer("GUI"));
    }

    /// <summary>
    /// Hides by switching layer rather than deactivating, so the object stays active and any
    /// running StartEffect coroutine keeps going.
    /// </summary>
    public void Close()
    {
        NGUITools.SetLayer(base.gameObject, LayerMask.NameToLayer("Hide"));
    }
    /// <summary>
    /// Shows table maxima rather than the hero's own values: a base entry with MaxLevel 30 and
    /// MaxGrade 5 displays "30" and "+5".
    /// </summary>
    public void UpdateHeroManageWindow(WD_Struct.HeroInfo HeroInfo)
    {
        this.Label_NowHeroName.text = TableManager.GetHeroName(HeroInfo.m_nUnitIndex);
        this.Label_NowHeroSubName.text = TableManager.GetHeroTypeName(HeroInfo.m_nUnitIndex);
        TownMaster.Instance.SetSpriteImage(ref this.Spr_NowHeroImg, TableManager.GetHeroResource(HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(HeroInfo.m_nUnitIndex).AtlasName);
        this.Label_NowHeroLevel.text = TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).MaxLevel.ToString();
        this.Label_NowHeroGrade.text = "+" + TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).MaxGrade;
        this.Label_NowHeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).MaxClass);
    }

    /// <summary>
    /// Returns at once when the hero has no evolve entry, leaving earlier labels and button state
    /// untouched.
    /// </summary>
    public void SettingView(WD_Struct.HeroInfo HeroInfo)
    {
        if (TableManager.GetEvolveHeroIndex(HeroInfo.m_nUnitIndex) == null)
        {
            return;
        }
        if ((_HeroManageSelectView._HeroManageInfoView != null) && (_HeroManageSelectView._HeroManageInfoView.Obj_LeaderChange != null))
        {
            _HeroManageSelectView._HeroManageInfoView.Obj_LeaderChange.SetActive(false);
        }
        if (Obj_ForSpiritType != null)
        {
            Obj_ForSpiritType.SetActive(false);
        }
        if (Obj_ForNormalType != null)
        {
            Obj_ForNormalType.SetActive(true);
        }

        // Starts true; each failed requirement below clears it, and it alone decides the button
        // state at the end.
        bool DisableCheck2 = true;
        // 현재 영웅 정보
        UpdateHeroManageWindow(HeroInfo);

        // 진화후 영웅 정보
        int evolveHeroIndex = TableManager.GetEvolveHeroIndex(HeroInfo.m_nUnitIndex).HeroIndex;
        TownMaster.Instance.SetSpriteImage(ref this.Spr_HeroImg, TableManager.GetHeroResource(evolveHeroIndex).SpriteName1, TableManager.GetHeroResource(evolveHeroIndex).AtlasName);
        this.Label_HeroName.text = TableManager.GetHeroName(evolveHeroIndex);
        this.Label_HeroSubName.text = TableManager.GetHeroTypeName(evolveHeroIndex);
        this.Label_HeroLevel.text = "1";
        this.Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(evolveHeroIndex).Class, TableManager.GetHeroBase(evolveHeroIndex).MaxClass);

        // Cost is looked up by the hero's type class (as a string) and class, so all heroes
        // sharing those two values share the same cost row.
        TBL.WD_HeroCombination.HeroEvolution.Values HeroEvolution = TableManager.GetHeroComninationEvolution(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).TypeClass.ToString(), TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class);

        //필요 재료
        if (TableManager.GetItemBase(HeroEvolution.NeedItem_Index) != null)
        {
            // The sprite is set only when the item exists, but the name, counts and tooltip below
            // are filled either way.
            TownMaster.Instance.SetSpriteImage(ref this.Spr_NeedItem, TableManager.GetItemBase(HeroEvolution.NeedItem_Index).SpriteName, TableManager.GetItemBase(HeroEvolution.NeedItem_Index).AtlasName);
        }
        this.Label_NeedItemName.text = TableManager.GetItemName(HeroEvolution.NeedItem_Index);
        this.Label_NeedItemHaveCount.text = UserDataManager.Instance.GetItemCountByCode(HeroEvolution.NeedItem_Index).ToString();
        this.Label_NeedItemNeedCount.text = HeroEvolution.NeedItem_Count.ToString();
        ToolTipDataView_NeedItem.SettingItemIndex(HeroEvolution.NeedItem_Index);

        // Clicking the item icon sends its message to the town main view.
        Msg_NeedItem.target = TownMaster.Instance.TownMainView.gameObject;

        // With 3 held and 5 needed, the label turns red, the button is disabled and NeedItemIndex
        // becomes -1, so no deduction data is kept.
        if (UserDataManager.Instance.GetItemCountByCode(HeroEvolution.NeedItem_Index) >= HeroEvolution.NeedItem_Count)
        {
            Label_NeedItemHaveCount.color = Color.white;
            Label_NeedItemHaveCountForSpirit.color = Color.white;
            // Stored so the ACK handler removes exactly this amount without another table lookup.
            NeedItemIndex = HeroEvolution.NeedItem_Index;
            NeedItemCount = HeroEvolution.NeedItem_Count;
        }
        else
        {
            Label_NeedItemHaveCount.color = Color.red;
            Label_NeedItemHaveCountForSpirit.color = Color.red;
            DisableCheck2 = false;
            NeedItemIndex = -1;
            NeedItemCount = 0;
        }

        // 가격
        this.Label_Price.text = TownMaster.Instance.NumberFormatConverter(HeroEvolution.NeedManaStone);
        // The held mana stone balance must cover the table price; if it falls short, the price
        // turns red and the button is disabled.
        if (UserDataManager.Instance.GetManaStone() >= HeroEvolution.NeedManaStone)
        {
            Label_Price.color = new Color32(246, 191, 40, 255);
        }
        else
        {
            Label_Price.color = Color.red;
            DisableCheck2 = false;
        }

        // 보유 / 필요 영웅의 명수
        Label_NowHeroNeedCount.text = "1";
        // The base hero counts as available only at max level. A level 29 hero with MaxLevel 30
        // goes to the else branch and shows "0" in red.
        if (HeroInfo.m_byLevel >= TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).MaxLevel)
        {
            // During the tutorial the free-hero check is bypassed, so a hero in use still counts.
            if (UserDataManager.Instance.IsFreeHero(HeroInfo.m_nUnitDBKey) || GlobalData.Instance.IsTutorialPlaying)
            {
                Label_NowHeroNowCount.text = "1";
                Label_NowHeroNowCount.color = Color.white;

                if (Obj_TargetHeroUsing != null)
                {
                    Obj_TargetHeroUsing.SetActive(false);
                }
            }
            else
            {
                // Max level but not free, so the marker is shown to tell the player why the count
                // is zero.
                Label_NowHeroNowCount.text = "0";
                Label_NowHeroNowCount.color = Color.red;
                DisableCheck2 = false;

                if (Obj_TargetHeroUsing != null)
                {
                    Obj_TargetHeroUsing.SetActive(true);
                }
            }
        }
        else
        {
            Label_NowHeroNowCount.text = "0";
            Label_NowHeroNowCount.color = Color.red;
            DisableCheck2 = false;

            if (Obj_TargetHeroUsing != null)
            {
                Obj_TargetHeroUsing.SetActive(false);
            }
        }

        // 진화하기 버튼 처리
        if (DisableCheck2)
        {
            // Both the NGUI button state and the component's enabled flag are set so the button
            // looks and acts the same.
            Btn_Exe.isEnabled = true;
            Btn_Exe.enabled = true;
            this.Spr_HeroLock.gameObject.SetActive(false);
        }
        else
        {
            Btn_Exe.isEnabled = false;
            Btn_Exe.enabled = false;
            this.Spr_HeroLock.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// In the tutorial, a second table string is appended to the normal title.
    /// </summary>
    public void SetTitle(bool bIsTutorial)
    {
        if (bIsTutorial)
        {
            Label_Title.text = TableManager.GetETCString(350001155) + TableManager.GetETCString(350002340);
        }
        else
        {
            Label_Title.text = TableManager.GetETCString(350001155);
        }
    }

    /// <summary>
    /// Overrides what SettingView showed so the tutorial can always proceed; call it after
    /// SettingView, because it copies the need labels that SettingView filled into the have labels.
    /// </summary>
    public void SetEvolvePriceForTutorial(WD_Struct.HeroInfo kInfo)
    {
        SelectSpirit = kInfo;

        Label_NowHeroNowCount.text = Label_NowHeroNeedCount.text;
        Label_NowHeroNowCount.color = Color.white;

        Label_NeedItemHaveCount.text = Label_NeedItemNeedCount.text;
        Label_NeedSpiritHaveCount.text = Label_NeedSpiritNeedCount.text;

        Label_NeedSpiritHaveCount.color = Color.white;
        Label_NeedItemHaveCount.color = Color.white;
        Label_NeedItemHaveCountForSpirit.color = Color.white;


        // Restores the normal price colour even if SettingView marked it red.
        this.Label_Price.color = new Color32(246, 191, 40, 255);

        if (Obj_NeedSpiritUsing != null)
            Obj_NeedSpiritUsing.SetActive(false);
        
        if (Obj_TargetHeroUsing != null)
        {
            Obj_TargetHeroUsing.SetActive(false);
        }

        // Forces the button on no matter what inventory and mana SettingView found.
        Btn_Exe.isEnabled = true;
        Btn_Exe.enabled = true;
    }

    /// <summary>
    /// Checks run in order and the first match wins: tutorial, the Existed flag, team, altar,
    /// keeper, leader, then gems. Only a hero that clears them all reaches the server request.
    /// </summary>
    public void DoEvolve()
    {
        if (GlobalData.Instance.IsTutorialPlaying)
        {
            ReqHeroEvolveForTutorial(_HeroManageSelectView.BaseHeroInfo, SelectSpirit);
        }
        else if (UserDataManager.Instance.Existed == 1)
        {
            // When Existed equals 1, only a notice is shown and no request is made.
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
        }
        else if (UserDataManager.Instance.IsTeamMember(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey))
        {
            // Team, altar and keeper heroes open the position window in etc mode; the leader
            // branch below uses leader mode instead.
            if (_HeroPositionWindowView != null)
            {
                _HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
                _HeroPositionWindowView.SetEtcType();
                _HeroPositionWindowView.OpenUI();
            }
        }
        else if (UserDataManager.Instance.IsAltarHeroCheck(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey))
        {
            if (_HeroPositionWindowView != null)
            {
                _HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
                _HeroPositionWindowView.SetEtcType();
                _HeroPositionWindowView.OpenUI();
            }
        }
        else if (UserDataManager.Instance.IsKeeperHeroCheck(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey))
        {
            if (_HeroPositionWindowView != null)
            {
                _HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
                _HeroPositionWindowView.SetEtcType();
                _HeroPositionWindowView.OpenUI();
            }
        }
        else if (_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey == UserDataManager.Instance.GetLeaderHeroDBKey())
        {
            if (_HeroPositionWindowView != null)
            {
                _HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
                _HeroPositionWindowView.SetLeaderType();
                _HeroPositionWindowView.OpenUI();
            }
        }
        else
        {
            // Any slot whose gem index is above zero triggers the confirmation popup and returns;
            // DoEvolveForce sends the request only if the player confirms.
            for (int j = 0; j < this._HeroManageSelectView.BaseHeroInfo.m_kGemSlotList.elementVector.Count; j++)
            {
                if (this._HeroManageSelectView.BaseHeroInfo.m_kGemSlotList.elementVector[j].m_nGemIndex > 0)
                {
                    if (CommonPopupView.Instance != null)
                    {
                        CommonPopupView.Instance.onOKMethod = new CommonPopupView.OnPopupMethod(this.DoEvolveForce);
                        CommonPopupView.Instance.ShowWindow(TableManager.GetETCString(350001493), TableManager.GetETCString(350001498), true);
                        // Registers the popup with the back button so it closes through
                        // OnClickCloseButton.
                        BackButtonManager.Instance.AddBackMessage(CommonPopupView.Instance.gameObject, "OnClickCloseButton");
                    }
                    return;
                }
            }
            if (this._HeroManageSelectView != null)
            {
                this.ReqHeroEvolve(this._HeroManageSelectView.BaseHeroInfo, null);
            }
        }
    }

    /// <summary>
    /// Confirmation callback that skips every DoEvolve check and sends the request for the select
    /// view's hero.
    /// </summary>
    public void DoEvolveForce()
    {
        if (this._HeroManageSelectView != null)
        {
            this.ReqHeroEvolve(this._HeroManageSelectView.BaseHeroInfo, null);
        }
    }
    /// <summary>
    /// Blocks the hero manage controller first; StartEffect, through OffEffect, is what releases
    /// the block after DelayEffectTime.
    /// </summary>
    public void OnEffect()
    {
        if (TownMaster.Instance._HeroManageViewController != null)
        {
            TownMaster.Instance._HeroManageViewController.OnBlock();
        }

        // effect
        if (Obj_EffectPrefab == null)
        {
            Obj_EffectPrefab = (GameObject)BundleResources.Load("Prefab/Effect/Direction_Hero_GradeUp");
        }
        if (Obj_EffectParent != null && Obj_EffectPrefab)
        {
            // The timer starts before the effect is spawned, so the delay counts from this call.
            StartCoroutine(StartEffect(DelayEffectTime));
            GameObject tObj = Instantiate(Obj_EffectPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            if (AudioClip_EvolveEffect != null)
            {
                 SoundEffectModule.PlayEffect(AudioClip_EvolveEffect, 0f, 5);
            }

            // The instance is spawned at world origin, then reparented and its local position and
            // scale reset so it sits at the parent's origin at unit size.
            tObj.transform.parent = Obj_EffectParent.transform;
            tObj.transform.localPosition = new Vector3(0, 0, 0);
            tObj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loop
    /// and every child is visited. Nothing happens when the controller is missing.
    /// </summary>
    public void OffEffect()
    {
        if (TownMaster.Instance._HeroManageViewController != null)
        {
            if (Obj_EffectParent != null)
            {
                for (int i = 0; i < Obj_EffectParent.transform.childCount; i++)
                {
                    Destroy(Obj_EffectParent.transform.GetChild(i).gameObject);
                }
            }

            TownMaster.Instance._HeroManageViewController.OffBlock();
        }
    }
    
    
    /// <summary>
    /// Same cleanup as OffEffect, and it also hides the panel.
    /// </summary>
    public void ViewInit()
    {
        if (TownMaster.Instance._HeroManageViewController != null)
        {
            if (Obj_EffectParent != null)
            {
                for (int i = 0; i < Obj_EffectParent.transform.childCount; i++)
                {
                    Destroy(Obj_EffectParent.transform.GetChild(i).gameObject);
                }
            }

            TownMaster.Instance._HeroManageViewController.OffBlock();
            Close();
        }
    }

    /// <summary>
    /// The parameter named Time hides UnityEngine.Time inside this method. After the wait, it
    /// removes the effect, closes the evolve and select views, and opens the hero list.
    /// </summary>
    IEnumerator StartEffect(float Time)
    {
        yield return new WaitForSeconds(Time);
        OffEffect();
        _HeroManageSelectView.CloseHeroEvolveWindow();
        _HeroManageSelectView.Close();
        TownMaster.Instance._HeroManageViewController.OpenMyHeroList();
    }

    public void OpenHelp()
    {
        if (Obj_HelpWindow != null)
        {
            Obj_HelpWindow.SetActive(true);
            // Back button calls CloseHelp on this object.
            BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHelp");
        }
    }

    public void CloseHelp()
    {
        if (Obj_HelpWindow != null)
        {
            Obj_HelpWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Tutorial path with no server call. It overwrites the base unit with the tutorial evolve hero
    /// at level 1 and grade 0, and builds a copy carrying the next evolve index for the result
    /// screen. It then runs the same mix-ready setup and effect as a real success.
    /// </summary>
    public void ReqHeroEvolveForTutorial(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
    {
        if (TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null)
        {
            BaseUnit.m_nUnitIndex = MainTutorial.Instance.EvolveHeroIndex;
            BaseUnit.m_byLevel = 1;
            BaseUnit.m_byGrade = 0;

            WD_Struct.HeroInfo tHero = new WD_Struct.HeroInfo();
            tHero.CopyFrom(BaseUnit);
            tHero.m_nUnitIndex = TableManager.GetNextEvolveHeroIndex(BaseUnit.m_nUnitIndex);
            TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(tHero, " " + TableManager.GetETCString(350002361), true);

            // Cost lookup uses the overwritten unit index, so the food item shown matches the
            // tutorial hero.
            TBL.WD_HeroCombination.HeroEvolution.Values hasValues = TableManager.GetHeroComninationEvolution(TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).TypeClass.ToString(), TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class);
            TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingBaseHeroData(BaseUnit);
            TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingFoodItem(hasValues.NeedItem_Index);
            TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.DelayTime = DelayEffectTime;
            TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.Open();
            OnEffect();
        }
    }

    /// <summary>
    /// Sends only the base hero's DB key. The receive callback handles ACK and NAK, and the error
    /// callback does nothing.
    /// </summary>
    public void ReqHeroEvolve(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
    {
        AsyncSocketBase.Send_Process process = null;
        AsyncSocketBase.Recv_Process process2 = null;
        AsyncSocketBase.Error_Process process3 = null;
        process = new AsyncSocketBase.Send_Process((recv_proc) =>
        {
            WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ cGS_HERO_EVOLUTION_REQ = WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ.CreateInstance();
            cGS_HERO_EVOLUTION_REQ.m_nBaseHeroIdentity = BaseUnit.m_nUnitDBKey;
            AsyncSocket.Instance.Send(cGS_HERO_EVOLUTION_REQ, recv_proc);
        });
        process2 = new AsyncSocketBase.Recv_Process((protocol) =>
        {
            Protocol protocol2 = (Protocol)protocol;
            // Replies are told apart by repository id string, so ACK and NAK each run only their
            // own block.
            if (protocol2.repository_id() == "WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK")
            {
                WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK gSC_HERO_EVOLUTION_ACK = (WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK)((object)protocol2);
                // Pops three entries from the back-button stack before updating the data.
                BackButtonManager.Instance.DeleteBackMessage();
                BackButtonManager.Instance.DeleteBackMessage();
                BackButtonManager.Instance.DeleteBackMessage();
                // The old balance is read before SetManaStone replaces it. With 10000 held and an
                // ACK total of 7000, 3000 is logged as spent.
                int mana = UserDataManager.Instance.GetManaStone(false) - gSC_HERO_EVOLUTION_ACK.m_nTotalManaStone;

                WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetManaStone(gSC_HERO_EVOLUTION_ACK.m_nTotalManaStone);
                TownMaster.Instance.TownMenuView.UserDataSetting();

                string desc = "HeroDBKey[" + BaseUnit.m_nUnitDBKey + "]";
                PjwdLogUtility.AssetVariance(userData, NFreeLogAsset.AssetVarianceType.HeroManage_HeroEvolve, desc);


                // Looked up again with the base unit's index so the log records the item index and
                // count from the table.
                TBL.WD_HeroCombination.HeroEvolution.Values hasValues = TableManager.GetHeroComninationEvolution(TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).TypeClass.ToString(), TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class);

                PjwdLogUtility.Hero_Evolution(mana, BaseUnit.m_nUnitIndex, BaseUnit.m_nUnitDBKey, BaseUnit.m_byLevel
                                            , TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class, BaseUnit.m_byGrade
                                            , gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_nUnitIndex, gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_nUnitDBKey
                                            , TableManager.GetHeroBase(gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_nUnitIndex).Class, gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_byGrade, gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_byLevel
                                            , 0, 0L, 0, 0, 0, hasValues.NeedItem_Index, hasValues.NeedItem_Count);
                

                // The old hero is removed from user data and the list UI, then the evolved hero
                // from the ACK is added to both.
                UserDataManager.Instance.RemoveHeroList(BaseUnit.m_nUnitDBKey);

                TownMaster.Instance._HeroManageViewController.DeleteHeroListItem(BaseUnit.m_nUnitDBKey);

                UserDataManager.Instance.AddHyHeroList(gSC_HERO_EVOLUTION_ACK.m_kHeroInfo);
                TownMaster.Instance._HeroManageViewController.MakeHeroItem(gSC_HERO_EVOLUTION_ACK.m_kHeroInfo);

                // 필요한 재료 삭감
                UserDataManager.Instance.DeleteMyStoreHouseItemListWithCount(NeedItemIndex, NeedItemCount);

                // Evolving counts for both the evolution quest and the hero-acquisition quest,
                // once each.
                QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_EVOLUTION_AMOUNT, gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_nUnitIndex, 1);
                QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, gSC_HERO_EVOLUTION_ACK.m_kHeroInfo.m_nUnitIndex, 1);

                // The result screen, mix-ready view, effect and camera update run only when the
                // mix-ready view exists.
                if (TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null)
                {
                    TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(gSC_HERO_EVOLUTION_ACK.m_kHeroInfo, TableManager.GetETCString(350001280), true);

                    TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingBaseHeroData(BaseUnit);
                    TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingFoodItem(hasValues.NeedItem_Index);
                    TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.DelayTime = DelayEffectTime;
                    TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.Open();
                    OnEffect();

                    if (DefenceBattleBoard.Instance != null)
                    {
                        DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
                    }
                }
            }
            if (protocol2.repository_id() == "WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK")
            {
                WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK gSC_HERO_EVOLUTION_NAK = (WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK)((object)protocol2);
                // The NAK error code goes to the town warning handler under the town protocol
                // name.
                TownMaster.Instance.DetectTownWarnning(gSC_HERO_EVOLUTION_NAK.m_wErrorCode, "WD_ProtocolTown");
            }
        });
        process3 = new AsyncSocketBase.Error_Process((error) =>
        {
        });
        AsyncSocket.Instance.AsyncProcess(process, process2, process3);
    }
}
