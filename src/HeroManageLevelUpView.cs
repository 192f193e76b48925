/*
 * Previews a hero level-up paid with soul. InputSoul is held between 0 and the most the player can
 * put in, and every change redraws the levels and stat gains it would give. Hold buttons start a
 * repeat driven from Update, and MaxInputSoul jumps straight to the cap. DoLevelUp sends the
 * request and sets IsServerRequest, which blocks input until an answer or error arrives. On
 * success the hero's level and soul are written into the shared hero list, the hall list items and
 * the town menu, and the input resets.
 */
using System;
using UnityEngine;
using ReaL;

/// <summary>
/// Levels a hero up in the hero management menu by putting soul into it: the player raises the
/// soul to put in (holding the button repeats), sees the level and stats it reaches, and sends it
/// with CGS_HERO_LEVEUP_REQ. A hero's level follows its total soul through the HeroLevel_Base
/// limits of its class; the cap is the table max level plus two per transcendence level.
/// </summary>
public class HeroManageLevelUpView : MonoBehaviour
{
    /// <summary>
    /// This is set on Awake and cleared on destroy, so the last instance awakened is the one held.
    /// </summary>
    public static HeroManageLevelUpView Instance;

    public HeroManageSelectView _HeroManageSelectView;

    public UILabel Label_NowLevel;
    public UILabel Label_NextLevel;
    public UILabel Label_MaxLevel;
    public UILabel Label_HaveSoul;
    public UILabel Label_InputSoul;
    public UILabel Label_Now_HP;
    public UILabel Label_Add_HP;
    public UILabel Label_Now_AP;
    public UILabel Label_Add_AP;
    public UILabel Label_Now_DP;
    public UILabel Label_Add_DP;
    public UIImageButton Btn_LevelUp;

    // Soul added per step, and the hold timing of the plus/minus buttons.
    public int InputSoulStep = 10;
    public float PressStartDelay = 0.5f;
    public float PressRepeatTime = 0.05f;

    public bool IsPressInputBtn = false;
    public bool IsServerRequest = false;

    public WD_Struct.HeroInfo BaseHeroInfo;
    public int InputSoul = 0;

    private int PressDirection = 0;
    private float PressTime = 0.0f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Update()
    {
        if (!IsPressInputBtn)
            return;

        PressTime += Time.deltaTime;
        // The first repeat comes after PressStartDelay + PressRepeatTime (0.55 s with the
        // defaults). Resetting to PressStartDelay makes each later step follow every
        // PressRepeatTime, with at most one step per frame.
        if (PressTime >= PressStartDelay + PressRepeatTime)
        {
            PressTime = PressStartDelay;
            AddInputSoul(PressDirection * InputSoulStep);
        }
    }

    public void Open(WD_Struct.HeroInfo HeroInfo)
    {
        BaseHeroInfo = HeroInfo;
        InputSoul = 0;
        IsPressInputBtn = false;
        SettingView();

        // Showing and hiding switch the object's layer between GUI and Hide instead of
        // deactivating it. Close clears the hold flag, so Update does nothing while the object is
        // hidden.
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("GUI"));
    }

    public void Close()
    {
        IsPressInputBtn = false;
        NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Hide"));
    }

    public void ViewInit()
    {
        InputSoul = 0;
        IsPressInputBtn = false;
        Close();
    }

    public int GetMaxLevel()
    {
        // Example: a table MaxLevel of 30 and transcendence level 2 give a cap of 34.
        int MaxLevel = TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).MaxLevel;
        if (BaseHeroInfo.m_byTranscendenceLevel > 0)
            MaxLevel += BaseHeroInfo.m_byTranscendenceLevel * 2;
        return MaxLevel;
    }

    /// <summary>
    /// The level a hero of this class has with TotalSoul, from Level up to MaxLevel.
    /// </summary>
    public static int GetLevelBySoul(int Level, int HeroClass, int MaxLevel, int TotalSoul)
    {
        while (Level < MaxLevel)
        {
            // The loop climbs one level at a time while the next level's lower soul bound is
            // within TotalSoul, and a negative bound (no row) stops it. Example: with bounds 700
            // and 850 for levels 6 and 7, Level 5 and TotalSoul 800 give 6.
            int NextLower = TableManager.GetHeroLevelUpWithClass_Lower(Level + 1, HeroClass);
            if (NextLower < 0 || NextLower > TotalSoul)
                break;
            Level++;
        }
        return Level;
    }

    /// <summary>
    /// The most soul that can go in: what the player has, and no more than reaching the cap needs.
    /// </summary>
    public int GetMaxInputSoul()
    {
        int HaveSoul = UserDataManager.Instance.GetHeroExp();
        int MaxLower = TableManager.GetHeroLevelUpWithClass_Lower(GetMaxLevel(), TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).Class);
        if (MaxLower < 0)
            return HaveSoul;
        // The room to the cap is the cap's lower bound minus the hero's soul, floored at 0.
        // Example: a bound of 1000, hero soul 600 and 500 held give min(500, 400) = 400. With no
        // bound for the cap, all held soul is allowed.
        return Math.Max(0, Math.Min(HaveSoul, MaxLower - BaseHeroInfo.m_nHeroSoul));
    }

    public void AddInputSoul(int Soul)
    {
        if (BaseHeroInfo == null)
            return;

        // Clamping keeps repeats from passing 0 or the maximum, so holding minus at 0 just stays
        // at 0.
        InputSoul = Mathf.Clamp(InputSoul + Soul, 0, GetMaxInputSoul());
        SettingView();
    }

    public void PressPlusSoul(GameObject Btn)
    {
        StartPress(1);
    }

    public void PressMinusSoul(GameObject Btn)
    {
        StartPress(-1);
    }

    public void ReleaseInputSoul(GameObject Btn)
    {
        IsPressInputBtn = false;
    }

    public void MaxInputSoul()
    {
        if (BaseHeroInfo == null)
            return;
        InputSoul = GetMaxInputSoul();
        SettingView();
    }

    private void StartPress(int Direction)
    {
        // This is ignored while a request is out or no hero is set.
        if (IsServerRequest || BaseHeroInfo == null)
            return;

        PressDirection = Direction;
        PressTime = 0.0f;
        IsPressInputBtn = true;
        // One step is applied at once, before the hold delay starts.
        AddInputSoul(Direction * InputSoulStep);
    }

    public void SettingView()
    {
        if (BaseHeroInfo == null)
            return;

        int HeroClass = TableManager.GetHeroBase(BaseHeroInfo.m_nUnitIndex).Class;
        int MaxLevel = GetMaxLevel();
        // The preview level uses the hero's current soul plus the input, starting from its current
        // level.
        int NextLevel = GetLevelBySoul(BaseHeroInfo.m_byLevel, HeroClass, MaxLevel, BaseHeroInfo.m_nHeroSoul + InputSoul);

        Label_NowLevel.text = BaseHeroInfo.m_byLevel.ToString();
        Label_NextLevel.text = NextLevel.ToString();
        Label_MaxLevel.text = MaxLevel.ToString();
        Label_HaveSoul.text = TownMaster.Instance.NumberFormatConverter(UserDataManager.Instance.GetHeroExp());
        Label_InputSoul.text = TownMaster.Instance.NumberFormatConverter(InputSoul);

        SettingChangeState(BaseHeroInfo, NextLevel);

        // Level up is enabled only when some soul is entered and no request is out.
        Btn_LevelUp.isEnabled = InputSoul > 0 && !IsServerRequest;
    }

    private void SettingChangeState(WD_Struct.HeroInfo Hero, int TargetLevel)
    {
        // The type comes from parsing the table's TypeClass string as a HERO_TYPE name.
        WD_Define.HERO_TYPE eType = (WD_Define.HERO_TYPE)Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(Hero.m_nUnitIndex).TypeClass);
        int iHP = UnitManager.Instance.GetHeroMaxHP_V2(eType, Hero.m_nUnitIndex, Hero.m_byLevel, Hero.m_byTranscendenceLevel, true);
        float fATK = UnitManager.Instance.GetHeroAtkPoint_V2(eType, Hero.m_nUnitIndex, Hero.m_byLevel, Hero.m_byTranscendenceLevel, true);
        float fDEF = UnitManager.Instance.GetHeroDefPoint_V2(eType, Hero.m_nUnitIndex, Hero.m_byLevel, Hero.m_byTranscendenceLevel, true);
        // Target stats use the same transcendence level as the current ones, so only the level
        // changes the gains.
        int iChangeHP = UnitManager.Instance.GetHeroMaxHP_V2(eType, Hero.m_nUnitIndex, TargetLevel, Hero.m_byTranscendenceLevel, true);
        float fChangeATK = UnitManager.Instance.GetHeroAtkPoint_V2(eType, Hero.m_nUnitIndex, TargetLevel, Hero.m_byTranscendenceLevel, true);
        float fChangeDEF = UnitManager.Instance.GetHeroDefPoint_V2(eType, Hero.m_nUnitIndex, TargetLevel, Hero.m_byTranscendenceLevel, true);

        Label_Now_HP.text = iHP.ToString();
        Label_Add_HP.text = "(+" + (iChangeHP - iHP).ToString() + ")";
        Label_Now_AP.text = fATK.ToString("f1");
        // AP and DP values and gains are shown with one decimal, while HP is a whole number.
        Label_Add_AP.text = "(+" + (fChangeATK - fATK).ToString("f1") + ")";
        Label_Now_DP.text = fDEF.ToString("f1");
        Label_Add_DP.text = "(+" + (fChangeDEF - fDEF).ToString("f1") + ")";
    }

    public void DoLevelUp()
    {
        if (BaseHeroInfo == null || InputSoul <= 0 || IsServerRequest)
            return;

        ReqHeroLevelUp(BaseHeroInfo.m_nUnitDBKey, InputSoul);
    }

    public void ReqHeroLevelUp(long HeroDBKey, int ReqSoul)
    {
        // This is set before sending so repeated taps can't send a second request. The ACK and NAK
        // branches and the error handler clear it.
        IsServerRequest = true;
        IsPressInputBtn = false;

        AsyncSocketBase.Send_Process send_proc = (AsyncSocketBase.Recv_Process on_recv) =>
        {
            WD_ProtocolHero.CGS_HERO_LEVEUP_REQ request = WD_ProtocolHero.CGS_HERO_LEVEUP_REQ.CreateInstance();
            request.m_nHeroIdentity = HeroDBKey;
            request.m_nReqSoul = ReqSoul;
            AsyncSocket.Instance.Send((Protocol)request, on_recv);
        };

        AsyncSocketBase.Recv_Process recv_proc = (object protocol) =>
        {
            Protocol response = (Protocol)protocol;

            if (response.repository_id() == "WD_ProtocolHero.GCS_HERO_LEVEUP_ACK")
            {
                WD_ProtocolHero.GCS_HERO_LEVEUP_ACK ack = response as WD_ProtocolHero.GCS_HERO_LEVEUP_ACK;
                IsServerRequest = false;

                // The server's total soul replaces the held amount, and the town menu redraws it.
                UserDataManager.Instance.SetHeroExp(ack.m_nTotalSoul);
                if (TownMaster.Instance.TownMenuView != null)
                    TownMaster.Instance.TownMenuView.UserDataSetting();

                foreach (WD_Struct.HeroInfo Child in UserDataManager.Instance.MyHeroList.elementVector)
                {
                    if (Child.m_nUnitDBKey != HeroDBKey) continue;

                    Child.m_byLevel = (byte)ack.m_nHeroLevel;
                    Child.m_nHeroSoul = ack.m_nHeroSoul;
                    // BaseHeroInfo is pointed at the updated entry in the shared hero list.
                    BaseHeroInfo = Child;
                    if (_HeroManageSelectView != null)
                        _HeroManageSelectView.UpdateHeroManageWindow(Child);
                }

                if (TownMaster.Instance._HeroManageViewController != null)
                {
                    // Hall list items with the hero's key get the new level and soul, and their
                    // level label is redrawn.
                    foreach (HallOfHeroListItemView Item in TownMaster.Instance._HeroManageViewController.List_HallOfHeroView)
                    {
                        if (Item.HeroInfo.m_nUnitDBKey != HeroDBKey) continue;
                        Item.HeroInfo.m_byLevel = (byte)ack.m_nHeroLevel;
                        Item.HeroInfo.m_nHeroSoul = ack.m_nHeroSoul;
                        if (Item.Label_LV != null)
                            Item.Label_LV.text = ack.m_nHeroLevel.ToString();
                    }
                }

                // The input resets to 0 after success, which also disables the level-up button in
                // SettingView.
                InputSoul = 0;
                SettingView();

                if (GlobalData.Instance.IsTutorialPlaying)
                    MainTutorial.Instance.OnCompleteHeroLevelUp(ack.m_nHeroLevel >= GetMaxLevel());
            }

            if (response.repository_id() == "WD_ProtocolHero.GCS_HERO_LEVEUP_NAK")
            {
                WD_ProtocolHero.GCS_HERO_LEVEUP_NAK nak = response as WD_ProtocolHero.GCS_HERO_LEVEUP_NAK;
                IsServerRequest = false;
                // A refusal shows the server's error code as a town warning and redraws with the
                // input kept.
                TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolTown");
                SettingView();
            }
        };

        AsyncSocketBase.Error_Process error_proc = (Exception error) =>
        {
            // A transport error only clears the request flag, and the input stays.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
}
