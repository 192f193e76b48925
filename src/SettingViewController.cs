/*
 * Drives the settings screen: it shows or hides the root and camera, switches between tab pages,
 * and passes option, support and policy button clicks on to three tab components. UIOn
 * reinitialises all three tabs, closes every popup they own, and opens tab 0 before it enables the
 * camera. Tab switching keeps ScrollViews, Taps and TapControllerViews in step by index, so the
 * three arrays must line up. ChangeOption calls GlobalData's SaveOptionPlayerPrefs, and DoLogOut
 * clears the remembered credentials, drops connections and quits the app.
 */
using UnityEngine;
using AsyncProtocol;
using TBL;
public class SettingViewController : GameViewController {

    /// <summary>
    /// Tab numbers for ForceSelectCategory: the account is managed on the user support tab (1).
    /// </summary>
    public static class eSetting {
        public const int ACCOUTN = 1;
    }

    public UICamera ViewCamera;
    public GameObject TopParent;

    public GameObject[] ScrollViews;
    public TapObjectView[] TapControllerViews;
    public UICheckbox[] Taps;

    public UILabel[] TabLabels;


    public GameOptionSetting _GameOptionSetting;
    public UserSurportSetting _UserSurportSetting;
    public PolicyAndTermSetting _PolicyAndTermSetting;

    public UICheckbox AllSound_On;
    public UICheckbox AllSound_Off;

    public UICheckbox LowMachine_On;
    public UICheckbox LowMachine_Off;
    
    void Start() {
        // Each pass writes three labels, so TabLabels must hold a multiple of three entries or the
        // index runs past the end; every group of three gets the same three tab names.
        for(int i = 0;i < TabLabels.Length;) {
            TabLabels[i++].text = TableManager.GetOptionMessageString(450000002, eRegionCode.NONE);
            TabLabels[i++].text = TableManager.GetOptionMessageString(450000003, eRegionCode.NONE);
            TabLabels[i++].text = TableManager.GetOptionMessageString(450000004, eRegionCode.NONE);

        }
        
    }
    #region UIViewControl
    /// <summary>
    /// 1. UI 끄기
    ////////////////////////////////////////////////////////////
    /// </summary>
    public override void UIOff() {
        if (TopParent != null)
            TopParent.SetActive(false);


        SetCameraActive(false);

        OffBaseMenu(true);
    }
    protected override GameObject GetUICamera() {
        if(ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }
    /// <summary>
    /// 1. UI 키고, 카메라 키기
    /// 2. 설정값 세팅하기
    ////////////////////////////////////////////////////////////
    /// </summary>
    public override void UIOn() {
        if(TopParent != null)
            TopParent.SetActive(true);

        this.BaseInitUSerDataSetting();
        this.SetBaseMenuBuildingName(TableManager.GetOptionMessageString(450000001, eRegionCode.NONE));
        this.OnBaseMenu_NotDesc();

        // Reinitialise every tab's values and then close all popups, so a popup left open on an
        // earlier visit is closed before the page appears.
        SettingOption();

        PopupOffAllTabs();

        // Always reopen on tab 0, whichever tab was active when the screen was closed.
        ForceSelectCategory(0);

        SetCameraActive(true);
    }
    #endregion
    #region EventSetting
    /// <summary>
    /// 0. 설정 버튼 눌렀을때
    /// </summary>
    /// <param name="go">탭 버튼 오브젝트</param>
    public void OnSelectCategory(GameObject go) {
        // The tab button must carry a ButtonObjectController whose BtnIndex is a valid index into
        // ScrollViews and TapControllerViews.
        var item = go.GetComponent<ButtonObjectController>();

        for(int i = 0;i < ScrollViews.Length;i++) {
            var view = ScrollViews[i];

            NGUITools.SetLayer(view, LayerMask.NameToLayer(i == item.BtnIndex ? "GUI" : "Hide"));
            
            if (i == item.BtnIndex) {
                view.gameObject.SetActive(true);
                TapControllerViews[i].Checked();
            }
            else
            {
                view.gameObject.SetActive(false);
                TapControllerViews[i].DisCheck();
            }
        }
        // Repeats the same per-view switch and also sets each tab checkbox, so the checkbox row
        // matches the page that was shown.
        ForceSelectCategory(item.BtnIndex);
    }

    /// <summary>
    /// Shows the page at Number and hides all others. The chosen view goes to the GUI layer, is
    /// activated and its tab is checked; the rest go to the Hide layer and are deactivated and
    /// unchecked. A Number outside the range hides every page. Taps and TapControllerViews must be
    /// at least as long as ScrollViews.
    /// </summary>
    public void ForceSelectCategory(int Number) {
        for(int i = 0;i < ScrollViews.Length;i++) {
            var view = ScrollViews[i];
            var btn = Taps[i].gameObject;


            // NGUITools.SetLayer applies the layer to the view and to all of its children.
            NGUITools.SetLayer(view, LayerMask.NameToLayer(i == Number ? "GUI" : "Hide"));
            if (i == Number)
            {
                btn.GetComponent<UICheckbox>().isChecked = true;
                view.gameObject.SetActive(true);
                TapControllerViews[i].Checked();
            }
            else
            {
                btn.GetComponent<UICheckbox>().isChecked = false;
                view.gameObject.SetActive(false);
                TapControllerViews[i].DisCheck();
            }
        }
    }

    public void SettingOption() {
        _GameOptionSetting.InitSettingOption();
        _UserSurportSetting.InitSettingOption();
        _PolicyAndTermSetting.InitSettingOption();
    }

    public void PopupOffAllTabs() {
        _GameOptionSetting.PopupOff();
        _UserSurportSetting.PopupOff();
        _PolicyAndTermSetting.PopupOff();

        // The support tab owns extra popups that its PopupOff doesn't cover, and each is closed
        // here one by one.
        _UserSurportSetting.WithDrawalPopupObj.SetActive(false);
        _UserSurportSetting.AccountManageProcessingObj.SetActive(false);
        _UserSurportSetting._AlreadyAccountPopup.CloseAlreadyAccountPopup();
        _UserSurportSetting._NewGameWarningPopup.SetActive(false);
        _UserSurportSetting._DisconnectWarningPopup.SetActive(false);
        _UserSurportSetting.OffWithDrawalTwice();
        _UserSurportSetting.OffWithDrawalNotice();
    }
    /// <summary>
    ///0. 옵션값 변경 했을때
    ////////////////////////////////////////////////////////////
    /// </summary>
    public void ChangeOption() {
        GlobalData.Instance.SaveOptionPlayerPrefs();
        ApplayOption();
    }
    private void ApplayOption() {

    }
    /// <summary>
    /// 1. Exit버튼 눌렀을때 
    /// 2. 로그아웃 후 앱 종료
    ////////////////////////////////////////////////////////////
    /// </summary>
    public void DoLogOut() {
        // 아이디 기억하기 초기화
        GlobalData.Instance.m_PlayerPrefs_MemoryCheck_ID = 0;
        GlobalData.Instance.m_PlayerPrefs_ID = string.Empty;
        // 비번 기억하기 초기화
        GlobalData.Instance.m_PlayerPrefs_MemoryCheck_Pass = 0;
        GlobalData.Instance.m_PlayerPrefs_Pass = string.Empty;

        // Both the GlobalData copies and the stored PlayerPrefs keys are cleared, so neither the
        // running session nor the next launch refills the remembered ID and password.
        PlayerPrefs.SetInt("MemoryCheckID", 0);
        PlayerPrefs.SetString("MemoryID", string.Empty);
        PlayerPrefs.SetInt("MemoryCheckPass", 0);
        PlayerPrefs.SetString("MemoryPass", string.Empty);

        // Connections are cleared and the SDK logout runs before quitting; the SDK step is skipped
        // when its manager instance is null.
        AsyncSocket.Instance.ClearConnections(true);
        if(SolriTroSDKManager.Instance != null)
        {
            SolriTroSDKManager.Instance.DoProcessLogout();
        }

        SolriTroUtils.QuitApp();
    }

    public void ClickBackgroundSound() {
        _GameOptionSetting.SettingBackgroundSound();
    }
    public void ClickPerformance() {
        _GameOptionSetting.SettingPerformance();
    }
    public void ClickLanguage() {
        _GameOptionSetting.SettingLanguage();
    }
    public void ClickEffectSound() {
        _GameOptionSetting.SettingEffectSound();
    }
    public void ClickNotice() {
        _GameOptionSetting.SettingNotice();
    }
    public void ClickSoundPack() {
        _GameOptionSetting.SettingSoundPack();
    }
    public void ClickBattleControl() {
        _GameOptionSetting.SettingBattleControl();
    }
    
    public void ClickAccountManage() {
        // Account management is reachable only for phone auto-login users; for anyone else the
        // click does nothing.
        if (GlobalData.Instance.PhoneAutoLogin == false)
            return;

        // 넘어갈때 내 타운에 있는 건물들 모두 삭제
        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.ClearBuildingMaster();
        }
        _UserSurportSetting.OnAccountManage();
    }
    public void ClickCommunity() {
        _UserSurportSetting.OnCommunity();
    }
    public void ClickAsk() {
        _UserSurportSetting.OnAsk();
    }
    public void ClickGameGuide() {
        _UserSurportSetting.OnGameGuide();
    }
    public void ClickHelp() {
        _UserSurportSetting.OnHelp();
    }
    public void OnGameWithdrawal() {
        _UserSurportSetting.OnGameWithdrawal();
    }
    public void ClickPolicy() {
        _PolicyAndTermSetting.OnPolicy();
    }
    public void ClickPrivacy() {
        _PolicyAndTermSetting.OnPrivacy();
    }
    public void ClickCopyright() {
        _PolicyAndTermSetting.OnCopyright();
    }
    #endregion
}
