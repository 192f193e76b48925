/*
 * Drives the login scene of the Unity client. It resets socket and session state, runs an optional
 * patch check, loads tables, and walks an auto-login user through the agreement, notice and
 * promotion views before logging in to the game server and storing the returned player data.
 * Control runs Awake → Start → OnFinishedLogoEffect (delayed) → _CheckPatchForStart. From there,
 * an SDK login, the PatchManager callbacks or ChangePanelType lead into the
 * StartLogoEffectAfterTableLoad coroutine, which ends in OnCompleteLogoEffect and, for phone
 * auto-login, in OnClickReqLogin. Every server call goes through AsyncSocket.AsyncProcess with
 * send, receive and error callbacks, and replies are told apart by their repository_id string. The
 * eWarningState field records which step raised the warning box, and CloseWarnning reads it to
 * decide whether to retry, continue patching or quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using ReaL;
using TBL;
using System;
using System.Text;

/// <summary>
/// MonoBehaviour for the login scene. Awake publishes it through the static Instance so SDK and
/// socket callbacks can reach it, and OnDestroy clears that reference again.
/// </summary>
public class NewLoginViewController : MonoBehaviour
{
    /// <summary>
    /// Inspector-set address that only Start reads, and only in debug builds, to parse and resolve
    /// it. An empty string skips that block entirely.
    /// </summary>
    public string mTestAddress;

    /// <summary>
    /// Assigned in Awake and set back to null in OnDestroy, so it is null whenever no login scene
    /// object is alive and callers must check it before use.
    /// </summary>
    public static NewLoginViewController Instance = null;

    /// <summary>
    /// Tags the step that raised the current warning, and CloseWarnning branches on it when the
    /// warning is dismissed. Max is never stored into eWarningState: ShowFenretoManagerWarnning
    /// treats it as "keep the current state".
    /// </summary>
    public enum WarningState
    {
        FromNormal,
        FromSDKLogin,
        FromGetVersion,
        FromWrongVersion,
        FromLogin,
        FromMakeID,
        FromMakeUserData,
        FromCheckNick,
        FromCheckVersion,
        FromGetAddress,
        FromDoingPatch,
        FromServerChecking,

        FromDoingPatchForRestart,
        FromLoginNAK,
        Max,
    }

    public UICamera MyCamera;
    public GameObject Obj_Logo;
    public GameObject Obj_LogoForIran;
    public GameObject Obj_Login;
    public GameObject Obj_MakeNick;
    public GameObject Obj_Warnning;
    public GameObject Obj_TouchToStart;
    public GameObject Obj_Processing;
    public GameObject Obj_Patch;
    public GameObject Sprite_Fenreto;
    public GameObject Label_Copyright;
    public GameObject Label_CopyrightQuavovo;

    public UISprite Sprite_BG;
    public UISlider Slider_Patch;

    public UILabel Label_Warnning;
    public UILabel Label_Processing;
    public UILabel Label_Patch;
    public UILabel Label_PatchProgress;
    public UILabel Label_Version;

    /// <summary>
    /// Chooses which of the login, patch and touch-to-start panels ChangePanelType shows.
    /// Panel_None hides all three.
    /// </summary>
    public enum PanelType
    {
        Panel_None,
        Panel_Login,
        Panel_Patch,
        Panel_TouchToStart
    };

    /// <summary>
    /// Re-entry guard for _OnClickReqLogin, set by the first click. It is cleared by Disconnected,
    /// a login NAK, a cancel-withdrawal NAK, closing a FromLogin warning and
    /// DoLoginAfterWithDrawalCancel, each of which allows another login attempt.
    /// </summary>
    private bool DidClickReqLogin = false;
    private bool LoadCompleteAddress = false;

    public UICheckbox Check_Remember;
    public UILabel Label_UserID;
    public UILabel Label_UserNick;
    public UILabel Label_BuildNumber;
    /// <summary>
    /// True only when Start restored a non-empty remembered ID into Label_UserID.
    /// </summary>
    private bool ExistRememberID = false;

    /// <summary>
    /// While true, Update animates the dots on Label_Patch. StartLogoEffectAfterTableLoad sets it
    /// on before its one-frame wait and off afterwards.
    /// </summary>
    private bool IsInsideCoroutine = false;
    private bool IsLogined = false;
    /// <summary>
    /// iDotCount is the number of dots last drawn and cycles 1 to 5. fDotTime is the seconds left
    /// until the next dot step.
    /// </summary>
    private int iDotCount = 0;
    private float fDotTime = 0;

    string PreviousNickName =  string.Empty;

    /// <summary>
    /// Starts at FromNormal, so the CloseWarnning call in Awake only hides the warning object and
    /// triggers no follow-up action.
    /// </summary>
    WarningState eWarningState = WarningState.FromNormal;

    public GameObject Obj_WithDrawalCancelWindow;
    public GameObject Obj_WithDrawalCancelNotice;
    public GameObject Obj_WithDrawal_Account;
    public GameObject Obj_AlreadyWithDrawalAccountPopup;

    bool IsReConfirmOn = false;
    public GameObject Obj_ReConfirm;

    public UILabel Label_Desc1;
    public UILabel Label_Desc2;

    /// <summary>
    /// Field read by ChangePanelType to decide whether entering the patch panel starts a patch
    /// download. OnFinishedLogoEffect sets it to true before the patch check.
    /// </summary>
    private bool bHaveToCheckPatch = false;

    public AgreementOfUtilizationWindowView _AgreementOfUtilizationWindowView;

    public Transform Agree1_LT;
    public Transform Agree1_RB;
    public Transform Agree2_LT;
    public Transform Agree2_RB;

    // 메시지 창이 뜬 상태에서 백버튼이 나누는 것을 방지
    bool IsOpenPopUp = false;

    public SelectAccountWindow _SelectAccountWindow;

    /// <summary>
    /// Resets per-run state before the login flow begins. It picks the logo, clears shared caches,
    /// loads the login strings, stops any socket left connected and detaches stale popup callbacks,
    /// so later steps start from a known state.
    /// </summary>
    void Awake()
    {
        // Cash purchases are unblocked each time the login scene is entered.
        NFreeIAPImplement.BLOCK_BUY_CASH = false;

        // Thailand builds show Obj_Logo and every other build shows Obj_LogoForIran.
        // StartLogoEffect uses the same split to pick which logo's tweeners to start.
        if (GlobalData.Instance.mBuildType != BuildType.Thailand)
        {
            Obj_LogoForIran.gameObject.SetActive(true);
            Obj_Logo.gameObject.SetActive(false);
        }
        else
        {
            Obj_LogoForIran.gameObject.SetActive(false);
            Obj_Logo.gameObject.SetActive(true);
        }

        ResidentShilia.ClearAll();

        Instance = this;

        // The camera stays off until OnCompleteBackgroundLoading, which Start calls, turns it and
        // its AudioListener back on.
        MyCamera.enabled = false;
        UICamera.doUpdate = true;

        // Only the login string table is loaded here, so the login UI and warnings have text. The
        // full string and base tables are loaded later in StartLogoEffectAfterTableLoad.
        TableManager.LoadLoginStringTable();
        TurnDataPool.Create();

        PatchManager.Instance.CheckBuildHashKey();

        // Web table loading is switched on only when patching is also enabled. Otherwise
        // TableManager.isUseWebTable keeps whatever value it already had.
        if (PatchManager.Instance.UsePatch && PatchManager.Instance.UseWebTableLoad)
        {
            TableManager.isUseWebTable = PatchManager.Instance.UseWebTableLoad;
        }

        // With eWarningState still FromNormal, this call only hides the warning. Together with the
        // next two calls, the scene starts with no warning, no processing overlay and no panel
        // visible.
        CloseWarnning();
        ShowProcessing(false, string.Empty);
        ChangePanelType(PanelType.Panel_None);

        // The disconnect callback is cleared before Shutdown, so no handler registered by an
        // earlier scene stays attached while this shutdown closes the connection.
        if (AsyncSocket.Instance.IsConnected())
        {
            AsyncSocket.Instance.disconnected = null;
            AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect, false);
        }

        // A new SDK session object is created on every entry to the login scene, and log sending
        // is resumed.
        NFreeSession.CreateSession();
        NFreeLog.GetInstance().SetPauseSend(false);

        // Clears callbacks a previous scene may have left on the shared popup, so pressing OK or
        // close here cannot run code from that scene.
        if (CommonPopupView.Instance != null)
        {
            CommonPopupView.Instance.onOKMethod = null;
            CommonPopupView.Instance.onCloseMethod = null;
        }

        // The login background comes from the loading-image table. An empty atlas name leaves the
        // sprite that is set in the scene unchanged.
        if (Sprite_BG != null)
        {
            string atlasName, spriteName;
            int howlongtime;
            TableManager.GetLoadingImage(LoadingImageType.IMAGE_LOGIN, out atlasName, out spriteName, out howlongtime);
            if (atlasName.Length > 0)
            {
                Sprite_BG.atlas = BundleResources.Load("Atlases/" + atlasName, typeof(UIAtlas)) as UIAtlas;
                Sprite_BG.spriteName = spriteName;
            }
        }
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Runs after Awake. It restores the remembered ID, sets the build label and schedules
    /// OnFinishedLogoEffect 1.5 seconds later, which starts the patch and login chain.
    /// </summary>
    void Start()
    {
        GameData.Instance.IsFirstEnterTownScene = true;

        // Debug-only check of mTestAddress. IPAddress.Parse throws FormatException on a malformed
        // address and the Dns calls throw SocketException when resolution fails, so a bad value
        // ends Start at this point.
        if(mTestAddress.Length>0 && Debug.isDebugBuild)
        {
            IPAddress ipaddr = IPAddress.Parse(mTestAddress);
            IPAddress ipv6addr = GameCore.Utility.MapToIPv6(ipaddr);

            IPAddress[] localip = Dns.GetHostAddresses(Dns.GetHostName());

            mTestAddress = mTestAddress.Trim();

            IPHostEntry ipentry = Dns.GetHostEntry(mTestAddress);
        }

        if (GlobalData.Instance != null)
        {
            QuestManager.Instance.ClearDelegates();
        }

        AsyncSocket.Instance.mUseInternetAccessable = true;

        AsyncSocket.Instance.bSentLogin = false;

        UICamera.doUpdate = true;
        // Hides any withdrawal-cancel notice left over from an earlier pass through this scene.
        CloseWithDrawalCancelNotice();

        OnCompleteBackgroundLoading();

        // The remember checkbox is forced on when the saved flag is 1. When the box is checked,
        // the saved ID is copied into Label_UserID, and an empty saved ID leaves ExistRememberID
        // false.
        if (Check_Remember != null)
        {
            if (GlobalData.Instance.m_PlayerPrefs_MemoryCheck_ID == 1)
            {
                Check_Remember.isChecked = true;
            }

            if (Check_Remember.isChecked == true)
            {
                Label_UserID.text = GlobalData.Instance.m_PlayerPrefs_ID;
                if(Label_UserID.text.Length > 0)
                {
                    ExistRememberID = true;
                }
            }
        }

        // Build Number Display On/Off
        if (PatchManager.Instance.ShowBuildVersion)
        {
            // BuildDate is shown only when PatchManager enables it; otherwise the label is
            // blanked.
            Label_BuildNumber.text = "Build. " + PatchManager.Instance.BuildDate;
        }
        else
        {
            Label_BuildNumber.text = string.Empty;
        }

        // Invoke finds the method by its name string, so renaming OnFinishedLogoEffect without
        // changing this literal silently stops the whole login chain.
        Invoke("OnFinishedLogoEffect", 1.5f);
        BGMManager.ChangeBGM(BGMType.Login, false);
        // The account selection window starts closed; MakeWindowSelectAccount reopens it later.
        _SelectAccountWindow.CloseSelectAccountWindow();
    }

    // 로고 이펙트 끝나면 동작
    private void OnFinishedLogoEffect()
    {
        // 패치체크를 할지 여부 체크
        bHaveToCheckPatch = true;

        // The field has just been set to true, so this path passes true. It also marks that the
        // first login scene has been passed and turns on packet encryption for all later traffic.
        if (!bHaveToCheckPatch)
        {
            _CheckPatchForStart(bHaveToCheckPatch);
        }
        else
        {
            GlobalData.Instance.IsFirstLoginScene = false;
            _CheckPatchForStart(bHaveToCheckPatch);
            ReaL.Packet.SetEnableEncrypt(true);
        }

    }
    /// <summary>
    /// Decides the first step after the logo delay. With patching off, on Android or iPhone, and
    /// before any SDK login this run, it starts the SDK login and returns. In every other case it
    /// shows the patch panel, where ChangePanelType either starts a patch or goes straight to table
    /// loading.
    /// </summary>
    void _CheckPatchForStart(bool bHaveToCheckPatch)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // returns early if the scene was torn down before the delayed call arrived.
        if (this == null || gameObject == null)
        {
            return;
        }

        // Without patching, devices run the SDK login once per run; DidCheckPatch is set in
        // CompleteFenretoLogin, so a scene reload skips straight to the patch panel.
        if (PatchManager.Instance.UsePatch == false)
        {
            // This assigns the parameter, which hides the field of the same name. ChangePanelType
            // later reads the field, but UsePatch being false already sends it down the no-patch
            // branch.
            bHaveToCheckPatch = false;
            Label_Version.text = PatchManager.Instance.NotUsePatchVersionText;

            if (GlobalData.Instance.DidCheckPatch == false)
            {
                if (
                    UnityEngine.Application.platform == RuntimePlatform.Android ||
                    UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // FromSDKLogin makes a dismissed SDK warning restart the SDK login in
                    // CloseWarnning.
                    eWarningState = WarningState.FromSDKLogin;

                    NFreeSDKManager.Instance.SetZone(NFreeSDKManager.Instance.Conf.zone);
                    NFreeSDKManager.Instance.StartLogin(CompleteFenretoLogin, false);
                    // The SDK reports problems through this callback, which also sets
                    // eWarningState unless it is given Max.
                    NFreeSDKManager.Instance.showFenretoManagerWarnning = ShowFenretoManagerWarnning;

                    if (GlobalData.Instance.PhoneAutoLogin)
                    {
                        ShowProcessing(true, TableManager.GetETCString(350001528));     // Logging In...
                    }
                    return;
                }
            }
        }

		// Reached when patching is on, on platforms other than Android and iPhone, or once
		// DidCheckPatch is already true.
		ChangePanelType(PanelType.Panel_Patch);
		NFreeSDKManager.Instance.showFenretoManagerWarnning = ShowFenretoManagerWarnning;
    }

    /// <summary>
    /// A GPGS connect and a GPGS disconnect both end in a guest login with the current session's
    /// player ID and game token.
    /// </summary>
    public void OnConnectedGPGS()
    {
        ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
    }

    public void OnDisconnectedGPGS()
    {
        ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
    }

    /// <summary>
    /// SDK login completion. Whatever bResult holds, it marks the patch check done and starts table
    /// loading. StartCoroutine with a string needs the coroutine's name to match this literal
    /// exactly.
    /// </summary>
    private void CompleteFenretoLogin(bool bResult)
    {
        GlobalData.Instance.DidCheckPatch = true;
        if (this != null)
        {
            StartCoroutine("StartLogoEffectAfterTableLoad");
        }
    }

    /// <summary>
    /// Animates "Loading Data" with one to five dots, stepping every 0.2 s while IsInsideCoroutine
    /// is true. The count goes 1, 2, 3, 4, 5 and draws that many dots; after writing five it resets
    /// to 0, so the next step shows one dot again.
    /// </summary>
    void Update()
    {
        if (IsInsideCoroutine)
        {
            fDotTime -= Time.deltaTime;
            if (fDotTime <= 0)
            {
                iDotCount++;

                System.Text.StringBuilder szText = new System.Text.StringBuilder();
                szText.Append("Loading Data");

                for (int i = 0; i < iDotCount; i++)
                {
                    szText.Append(".");
                }
                Label_Patch.text = szText.ToString();
                if (iDotCount >= 5)
                {
                    iDotCount = 0;
                }
                fDotTime = 0.2f;
            }
        }
    }

    /// <summary>
    /// Handles the back key. With IsOpenPopUp set, Escape logs out and quits on any platform.
    /// Otherwise only Android reacts, with a Quit/Cancel dialog whose Quit choice logs out.
    /// </summary>
    void LateUpdate()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (IsOpenPopUp)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    NFreeSDKManager.Instance.DoLogout(true);
                    Application.Quit();
                }
                else
                {
                    NFreeSDKManager.Instance.DoLogout(true);
                    Application.Quit();
                }
            }
            else
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (IsOpenPopUp)
                    {
                        NFreeSDKManager.Instance.DoLogout(true);
                        Application.Quit();
                    }
                    else
                    {
                        NFreeDialog.SetLabel("Quit", "Cancel", "Close");
                        // Choosing Cancel only closes the dialog, and the game keeps running.
                        NFreeDialog.ShowSelectDialog(GlobalData.Instance.ProjectName, "Do you want to close the game?", true, (bResult) =>
                        {
                            if (bResult == true)
                            {
                                NFreeSDKManager.Instance.DoLogout(true);
                            }
                        });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the slang list, the full string table and the base tables, then waits one frame before
    /// starting the logo effect. The loads run inside the coroutine body before its first yield, so
    /// Update can only draw dots during the one-frame wait.
    /// </summary>
    IEnumerator StartLogoEffectAfterTableLoad()
    {
        GlobalData.Instance.LoadSlangCSV();

        IsInsideCoroutine = true;
        fDotTime = 0.2f;
        // The second assignment overwrites the first, so the label stays blank until Update writes
        // the first dotted text.
        Label_Patch.text = "Loading Data";
        Label_Patch.text = string.Empty;

        TableManager.LoadStringTable(false);
        TableManager.LoadBaseTable(); // 이곳에서 Base테이블 을 모두 불러옴.//

        // Resumes after the current frame has rendered, so the screen updates once before
        // StartLogoEffect continues.
        yield return new WaitForEndOfFrame();

        StartLogoEffect();

        IsInsideCoroutine = false;
    }

    /// <summary>
    /// Shows the warning box with the given text. It leaves eWarningState unchanged, so callers set
    /// that first to choose what closing the box will do.
    /// </summary>
    private void ShowWarnning(string szMessage)
    {
        if (Obj_Warnning.gameObject != null)
        {
            Obj_Warnning.gameObject.SetActive(true);
        }
        if (Label_Warnning != null)
        {
            Label_Warnning.text = szMessage;
        }
    }

    /// <summary>
    /// Warning entry point for the SDK. It stores eState unless that is Max, hides the processing
    /// overlay and shows the message.
    /// </summary>
    private void ShowFenretoManagerWarnning(string szMessage, WarningState eState)
    {
        if (eState != WarningState.Max)
        {
            eWarningState = eState;
        }
        ShowProcessing(false, string.Empty);
        Obj_Warnning.gameObject.SetActive(true);
        Label_Warnning.text = szMessage;
    }

    /// <summary>
    /// Shows or hides the processing overlay and its label together; each one is skipped when it is
    /// unassigned.
    /// </summary>
    public void ShowProcessing(bool bFlag, string szMessage)
    {
        if (Obj_Processing != null)
        {
            Obj_Processing.gameObject.SetActive(bFlag);
        }
        if (Label_Processing != null)
        {
            Label_Processing.gameObject.SetActive(bFlag);
        }
    }

    private void CloseApplication()
    {
        NFreeSDKManager.Instance.DoLogout(true);
    }

    /// <summary>
    /// Hides the warning and runs the follow-up chosen by eWarningState. FromWrongVersion,
    /// FromMakeUserData and FromServerChecking log out and quit. FromSDKLogin, FromLogin and
    /// FromLoginNAK start another login, FromCheckVersion and FromGetAddress reopen the patch
    /// panel, and the two patch states retry the patch. FromGetVersion, FromMakeID and
    /// FromCheckNick only hide the box.
    /// </summary>
    private void CloseWarnning()
    {
        Obj_Warnning.gameObject.SetActive(false);

        if (eWarningState == WarningState.FromSDKLogin)
        {
            // The SDK URL is reapplied from config before the login restarts, while the first
            // attempt in _CheckPatchForStart sets the zone instead.
            NFreeSDKManager.Instance.SetSDKURL(NFreeSDKManager.Instance.Conf.sdk_url);
            NFreeSDKManager.Instance.StartLogin(CompleteFenretoLogin, false);
            NFreeSDKManager.Instance.showFenretoManagerWarnning = ShowFenretoManagerWarnning;

            if (GlobalData.Instance.PhoneAutoLogin)
            {
                ShowProcessing(true, TableManager.GetETCString(350001528));     // Logging In...
            }
        }
        else if (eWarningState == WarningState.FromGetVersion)
        {
        }
        else if (eWarningState == WarningState.FromWrongVersion)
        {
            if (NFreeSDKManager.Instance != null)
            {
                NFreeSDKManager.Instance.DoProcessLogout();
            }
            NFreeUtils.QuitApp();
        }
        else if (eWarningState == WarningState.FromLogin)
        {
            // The guard must be cleared first; otherwise _OnClickReqLogin would return without
            // sending anything.
            DidClickReqLogin = false;
            OnClickReqLogin();
        }
        else if (eWarningState == WarningState.FromMakeID)
        {
        }
        else if (eWarningState == WarningState.FromCheckNick)
        {
        }
        else if (eWarningState == WarningState.FromMakeUserData)
        {
            if (NFreeSDKManager.Instance != null)
            {
                NFreeSDKManager.Instance.DoProcessLogout();
            }
            NFreeUtils.QuitApp();
        }
        else if (eWarningState == WarningState.FromCheckVersion)
        {
            ChangePanelType(PanelType.Panel_Patch);
        }
        else if (eWarningState == WarningState.FromDoingPatch)
        {
            // FromDoingPatch starts the whole patch again from the version check.
            // FromDoingPatchForRestart, chosen for network errors, resumes through RestartDoPatch
            // instead.
            StartPatch();
        }
        else if (eWarningState == WarningState.FromDoingPatchForRestart)
        {
            PatchManager.Instance.RestartDoPatch();
        }
        else if (eWarningState == WarningState.FromServerChecking)
        {
            if (NFreeSDKManager.Instance != null)
            {
                NFreeSDKManager.Instance.DoProcessLogout();
            }
            NFreeUtils.QuitApp();
        }
        else if (eWarningState == WarningState.FromGetAddress)
        {
			ChangePanelType(PanelType.Panel_Patch);
        }
        else if (eWarningState == WarningState.FromLoginNAK)
        {
            // Clears the sockets and re-registers Disconnected before a fresh SDK login. The
            // warning object is switched back on right after being hidden, so it stays visible
            // behind the processing overlay until ReqUserLogin hides it.
            AsyncSocket.Instance.ClearConnections(true);
            AsyncSocket.Instance.disconnected = Disconnected;
            Obj_Warnning.gameObject.SetActive(true);
            NFreeSDKManager.Instance.StartLogin(CompleteFenretoLogin2, false);
            ShowProcessing(true, TableManager.GetETCString(350001528));     // Logging In...
        }
    }
    /// <summary>
    /// Handles the already-withdrawn popup: hides it, resigns the SDK session and, on completion,
    /// logs in as a guest through CompleteFenretoLogin2.
    /// </summary>
    public void AlreadyWithDrawalAccountGuestLogin()
    {
        ShowProcessing(false, string.Empty);
        Obj_AlreadyWithDrawalAccountPopup.SetActive(false);
        NFreeSDKManager.Instance.ResignSession(CompleteFenretoLogin2);
    }

    // 탈퇴 후 복귀하기 등에서 재로그인을 위해 사용하는 함수
    private void CompleteFenretoLogin2(bool bResult)
    {
        ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
    }

    /// <summary>
    /// Activates at most one panel. Entering the patch panel either starts a patch (field
    /// bHaveToCheckPatch true and patching on) or marks the patch check done and starts table
    /// loading. Entering the login panel initializes ObjectManager.
    /// </summary>
    public void ChangePanelType(PanelType eType)
    {
        Obj_Login.gameObject.SetActive(eType == PanelType.Panel_Login);
        Obj_TouchToStart.gameObject.SetActive(eType == PanelType.Panel_TouchToStart);
        Obj_Patch.gameObject.SetActive(eType == PanelType.Panel_Patch);

        if (eType == PanelType.Panel_Patch)
        {
            if (bHaveToCheckPatch && PatchManager.Instance.UsePatch)
            {
                StartPatch();
            }
            else
            {
                GlobalData.Instance.DidCheckPatch = true;
                if (this != null)
                {
                    StartCoroutine("StartLogoEffectAfterTableLoad");
                }
            }
        }
        else if (eType == PanelType.Panel_Login)
        {
            ObjectManager.Instance.Initialize();
        }
    }

    /// <summary>
    /// Resign completion handler; it restarts table loading whatever bResult holds.
    /// </summary>
    private void OnFinishedResigned(bool bResult)
    {
        if (this != null)
        {
            StartCoroutine("StartLogoEffectAfterTableLoad");
        }
    }

    /// <summary>
    /// Loads bundle data and enables every UITweener under the logo chosen by build type. It then
    /// moves on to OnCompleteLogoEffect at once, without waiting for the tweens to finish.
    /// </summary>
    private void StartLogoEffect()
    {
        GlobalData.Instance.LoadBundleData();

        UITweener[] aTweeners = null;
        if (GlobalData.Instance.mBuildType == BuildType.Thailand)
        {
            aTweeners = Obj_Logo.GetComponentsInChildren<UITweener>();
        }
        else
        {
            aTweeners = Obj_LogoForIran.GetComponentsInChildren<UITweener>();
        }

        if (aTweeners == null)
            return;

        for (int i = 0; i < aTweeners.Length; i++)
        {
            aTweeners[i].enabled = true;
        }

        OnCompleteLogoEffect();
    }

    /// <summary>
    /// Auto-login goes through the agreement, notice and promotion chain and then logs in without
    /// user input; otherwise the login panel is shown for manual entry.
    /// </summary>
    private void OnCompleteLogoEffect()
    {
        bool bAutoLogOn = GlobalData.Instance.PhoneAutoLogin;

        if (bAutoLogOn == true)
        {
            CheckShowAgreement();
        }
        else
        {
            ChangePanelType(PanelType.Panel_Login);
        }
    }

    /// <summary>
    /// First of three chained steps (agreement, notice, promotion). Each step shows an SDK view
    /// when its config flag is on and PhoneAutoLogin holds; otherwise it calls its own completion
    /// handler with CLOSED to move on.
    /// </summary>
    private void CheckShowAgreement()
    {
        //for Agreement View            
        bool bEnableAgreement = NFreeSDKManager.Instance.Conf.agreement_yn;
        if (!GlobalData.Instance.PhoneAutoLogin)
            bEnableAgreement = false;

        if (bEnableAgreement == true)
        {
            NFreeUIView.ShowAgreementView(CDNString.Instance.GetAgreementTitle(), CDNString.Instance.GetTermsOfService(), CDNString.Instance.GetPrivacyPolicy(), OnFinishedAgreementView);
        }
        else
        {
            OnFinishedAgreementView(NFreeUIView.NFreeUIViewState.CLOSED);
        }

    }

    /// <summary>
    /// OPENED callbacks are ignored and only CLOSED continues, so the chain waits for the user to
    /// dismiss each view.
    /// </summary>
    private void OnFinishedAgreementView(NFreeUIView.NFreeUIViewState kViewState)
    {
        if (kViewState == NFreeUIView.NFreeUIViewState.OPENED)
            return;
        CheckShowNotice();
    }

    private void CheckShowNotice()
    {
        bool bNoticeShow = NFreeSDKManager.Instance.Conf.notice_yn;
        if (!GlobalData.Instance.PhoneAutoLogin)
            bNoticeShow = false;

        if (bNoticeShow == true)
        {
            NFreeUIView.ShowNoticeView(false, CDNString.Instance.GetNoticeTitle(), OnShowNotice);
        }
        else
        {
            OnShowNotice(NFreeUIView.NFreeUIViewState.CLOSED);
        }
    }

    private void OnShowNotice(NFreeUIView.NFreeUIViewState kViewState)
    {
        if (kViewState == NFreeUIView.NFreeUIViewState.OPENED)
            return;
        // Cleared after the notice has been closed, so a later pass through this chain in the same
        // run skips the notice.
        NFreeSDKManager.Instance.Conf.notice_yn = false;
        CheckShowPromotion();
    }

    private void CheckShowPromotion()
    {
        bool bEventOfQuavovo = NFreeSDKManager.Instance.Conf.promotion_yn;
        if (!GlobalData.Instance.PhoneAutoLogin)
            bEventOfQuavovo = false;

        if (bEventOfQuavovo == true)
        {
            NFreeUIView.ShowPromotionView(false, (kViewState) =>
            {
                OnShowPromotion(kViewState);
            });
        }
        else
        {
            OnShowPromotion(NFreeUIView.NFreeUIViewState.CLOSED);
        }
    }

    private void OnShowPromotion(NFreeUIView.NFreeUIViewState kViewState)
    {
        if (kViewState == NFreeUIView.NFreeUIViewState.OPENED)
            return;
        // The promotion flag is cleared the same way, and the login request follows directly.
        NFreeSDKManager.Instance.Conf.promotion_yn = false;
        OnClickReqLogin();
    }

    /// <summary>
    /// Shows the shared processing view and asks PatchManager to start. Its callbacks arrive in
    /// OnStartPatch, OnPatching, OnCompletePatch or OnFailedPatch; every one of these except
    /// OnPatching hides the processing view again.
    /// </summary>
    private void StartPatch()
    {
        CommonProcessingView.Instance.ShowProcessingView(true);

        Label_Patch.text = "Check Version...";
        Slider_Patch.gameObject.SetActive(false);
        PatchManager.Instance.StartPatch(new PatchManager.OnStartPatch(OnStartPatch), new PatchManager.OnPatching(OnPatching), new PatchManager.OnCompletePatch(OnCompletePatch), new PatchManager.OnFailedPatch(OnFailedPatch));
    }

    /// <summary>
    /// Asks the user to confirm a download. For example, 12 files and a size of 3.456 put "12" in
    /// place of {1} and "3.46" in place of {2}. OK calls RestartDoPatch and Cancel reloads scene 0;
    /// without the shared popup the download starts with no prompt.
    /// </summary>
    private void OnStartPatch(int iPatchCount, float fTotalSize)
    {
        CommonProcessingView.Instance.ShowProcessingView(false);

        if (CommonPopupView.Instance != null)
        {
            CommonPopupView.Instance.onOKMethod = OnRealStartPatch;
            CommonPopupView.Instance.onCloseMethod = OnStopPatch;
            string szText = CDNString.Instance.GetPatchMsg();
            szText = szText.Replace("{1}", iPatchCount.ToString());
            szText = szText.Replace("{2}", string.Format("{0:#0.00}", fTotalSize).ToString());

            CommonPopupView.Instance.ShowWindow(string.Empty, szText, CDNString.Instance.GetPatchOK(), CDNString.Instance.GetPatchCancel(), true);

            // Ads Reward Load
            AdsRewardManager.Instance.IsReadyRewardMovie();
        }
        else
        {
            PatchManager.Instance.RestartDoPatch();
        }
    }

    private void OnRealStartPatch()
    {
        PatchManager.Instance.RestartDoPatch();
    }

    /// <summary>
    /// Application.LoadLevel(0) loads the first scene in the build list, which restarts the startup
    /// flow.
    /// </summary>
    private void OnStopPatch()
    {
        CommonProcessingView.Instance.ShowProcessingView(false);

        Application.LoadLevel(0);
    }

    /// <summary>
    /// fProgress is a 0–100 percentage. For example, 45.5 shows "45.50%" and sets the slider to
    /// 0.455. The "#0.00" format always keeps at least one integer digit and two decimals.
    /// </summary>
    private void OnPatching(float fProgress, int iCurCount, int iMaxCount)
    {
        Label_Patch.text = "File Updating..( " + iCurCount.ToString() + "/" + iMaxCount.ToString() + " )";
        Label_PatchProgress.text = string.Format("{0:#0.00}", fProgress).ToString() + "%";
        Slider_Patch.gameObject.SetActive(true);
        Slider_Patch.sliderValue = (fProgress) * 0.01f;

    }

    /// <summary>
    /// Updates the labels only when files were actually patched. It then records the version and
    /// DidCheckPatch and continues exactly like a successful SDK login.
    /// </summary>
    private void OnCompletePatch(int iPatchedCount, int iSubVersion)
    {
        CommonProcessingView.Instance.ShowProcessingView(false);

        eWarningState = WarningState.FromNormal;
        if (iPatchedCount > 0)
        {
            Label_Patch.text = iPatchedCount.ToString() + " File Updated";
            Label_PatchProgress.text = "100%";
            Slider_Patch.sliderValue = 1.0f;
        }

        Label_Version.text = PatchManager.Instance.GetVersionString();

        GlobalData.Instance.DidCheckPatch = true;

        Label_PatchProgress.gameObject.SetActive(false);
        Slider_Patch.gameObject.SetActive(false);

        OnFinishedNFreeSDKLogin(true);
    }

	/// <summary>
	/// Cancels the reconnect push, then either blocks entry during server maintenance or starts
	/// table loading. A false bResult does nothing beyond the push cancel.
	/// </summary>
	private void OnFinishedNFreeSDKLogin(bool bResult)
    {
        NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.ReconnectPush);

		if (bResult)
		{
            // During maintenance only whitelisted player IDs get through. Everyone else gets a
            // submit dialog whose callback logs out and quits whatever the answer.
            if (PatchManager.Instance.IsServerChecking() && CheckWhiteList() == false)
			{
                NFreeDialog.SetLabel(CDNString.Instance.GetServerCheckOK(), CDNString.Instance.GetServerCheckOK(), "Close");
                NFreeDialog.ShowSubmitDialog(GlobalData.Instance.ProjectName, CDNString.Instance.GetServerCheckMsg(), false, (bResult2) =>
                {
                    if (NFreeSDKManager.Instance != null)
                    {
                        NFreeSDKManager.Instance.DoProcessLogout();
                    }
                    NFreeUtils.QuitApp();
                });
				return;
			}

			if (this != null)
			{
				StartCoroutine("StartLogoEffectAfterTableLoad");
			}
		}
    }

    /// <summary>
    /// Returns true only on Android or iPhone when the session's player ID is in
    /// PatchManager.WhiteList, so editor and desktop runs are never whitelisted.
    /// </summary>
    private bool CheckWhiteList()
    {
		if ((UnityEngine.Application.platform == RuntimePlatform.Android 
             || UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer))
        {
            if (NFreeSession.GetInstance() != null &&
                PatchManager.Instance.WhiteList.Contains(NFreeSession.GetInstance().GetPlayerID()) == true)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Maintenance failures end in a quit dialog. For other failures, a retry warning is shown:
    /// closing it resumes through RestartDoPatch when szError is exactly "NETWORK" and restarts the
    /// full patch otherwise. IsOpenPopUp is set so Escape quits while the warning is up.
    /// </summary>
    private void OnFailedPatch(bool bMaintenance, string szError)
    {
        CommonProcessingView.Instance.ShowProcessingView(false);

		if (bMaintenance)
		{            
			NFreeDialog.SetLabel(CDNString.Instance.GetServerCheckOK(), CDNString.Instance.GetServerCheckOK(), "Close");
			NFreeDialog.ShowSubmitDialog(GlobalData.Instance.ProjectName, CDNString.Instance.GetServerCheckMsg(), false, (bResult) =>
			{
				if (NFreeSDKManager.Instance != null)
				{
					NFreeSDKManager.Instance.DoProcessLogout();
				}
				NFreeUtils.QuitApp();
			});
		}
		else
		{
			if (szError == "NETWORK")
			{
				eWarningState = WarningState.FromDoingPatchForRestart;
			}
			else
			{
				eWarningState = WarningState.FromDoingPatch;
			}
            IsOpenPopUp = true;
            ShowWarnning(TableManager.GetLoginString(100000010));
		}

    }

    /// <summary>
    /// Called from Start. It re-enables the camera that Awake disabled, along with its
    /// AudioListener, which must be on the same object or GetComponent yields null.
    /// </summary>
    public void OnCompleteBackgroundLoading()
    {
        MyCamera.enabled = true;
        MyCamera.GetComponent<AudioListener>().enabled = true;
    }

    private void OnProgress(float fProgress)
    {
    }

    public void OnClickReqLogin()
    {
        _OnClickReqLogin();
    }

    /// <summary>
    /// True when the player is not signed in to GPGS but a previous channel ID is stored under the
    /// PlayerPrefs key "PrevChannelID". A missing or empty entry gives false.
    /// </summary>
    private bool IsNeedToOpenAccount()
    {
        bool bResult = false;

        string prevChannelID = PlayerPrefs.GetString("PrevChannelID", string.Empty);

        if (SecurityManager.Instance.IsGPGSSignIn() == false && prevChannelID.Length > 0)
        {
            bResult = true;
        }

        return bResult;
    }

    /// <summary>
    /// Starts at most one login per attempt. It saves or clears the remembered ID. With phone
    /// auto-login it hands off to platform account selection; otherwise it sends a standalone login
    /// that uses the typed ID as both user ID and channel ID.
    /// </summary>
    void _OnClickReqLogin()
    {
        // Set before the guard, so even an ignored repeat click makes a later warning close retry
        // the login.
        eWarningState = WarningState.FromLogin;

        //이미 Click 한번 했으면 더이상 입력받지 않는다.
        if (DidClickReqLogin == true)
            return;

        DidClickReqLogin = true;

        // Pending connections are cleared and Disconnected is registered before any request goes
        // out, so a dropped connection shows the retry warning.
        AsyncSocket.Instance.ClearConnections(true);
        AsyncSocket.Instance.disconnected = Disconnected;

        // When the box is checked, the flag 1 and the typed ID are stored under "MemoryCheckID"
        // and "MemoryID". When unchecked, 0 and an empty ID are stored, so the next Start leaves
        // the label empty.
        if (Check_Remember != null)
        {
            if (Check_Remember.isChecked == true)
            {
                GlobalData.Instance.m_PlayerPrefs_MemoryCheck_ID = 1;
                GlobalData.Instance.m_PlayerPrefs_ID = Label_UserID.text;
                PlayerPrefs.SetInt("MemoryCheckID", GlobalData.Instance.m_PlayerPrefs_MemoryCheck_ID);
                PlayerPrefs.SetString("MemoryID", GlobalData.Instance.m_PlayerPrefs_ID);
            }
            else
            {
                GlobalData.Instance.m_PlayerPrefs_MemoryCheck_ID = 0;
                GlobalData.Instance.m_PlayerPrefs_ID = string.Empty;
                PlayerPrefs.SetInt("MemoryCheckID", GlobalData.Instance.m_PlayerPrefs_MemoryCheck_ID);
                PlayerPrefs.SetString("MemoryID", GlobalData.Instance.m_PlayerPrefs_ID);
            }
        }
        // On platforms other than Android and iPhone, auto-login only hides the panels here and
        // sends no request.
        if (GlobalData.Instance.PhoneAutoLogin)
        {
            // 플랫폼별 선연동 처리
            if (Application.platform == RuntimePlatform.Android)
            {
                NFreeUtils.RequestPermissionGetAccount(TableManager.GetETCString(350002495), OnAccountPermissionGrantResult);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                OnIPhoneConnect();
            }
            ChangePanelType(PanelType.Panel_None);
        }
        else
        {
            ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_STANDALONE, Label_UserID.text, Label_UserID.text, string.Empty);
        }
    }

    /// <summary>
    /// Opens the account choice window with Facebook plus either the Google or the Game Center
    /// button, matching the platform.
    /// </summary>
    void MakeWindowSelectAccount()
    {
        _SelectAccountWindow.OpenSelectAccountWindow();

		if (Application.platform == RuntimePlatform.Android)
        {
            _SelectAccountWindow.SetFacebookAndGoogleAccount();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _SelectAccountWindow.SetFacebookAndIOSAccount();
        }
    }
    #region 권한 획득 후 선연동
    /// <summary>
    /// With the account permission granted, a guest session opens the account chooser, and a linked
    /// session logs in with its channel (Facebook checked before Google). A refusal, or a session
    /// with neither channel linked, falls back to a guest login.
    /// </summary>
    private void OnAccountPermissionGrantResult(bool bGrant)
    {
        if (bGrant == true)
        {
            if (NFreeSDKManager.Instance.IsGuestMode() == true)
            {
                MakeWindowSelectAccount();
            }
            else
            {
                if (NFreeSDKManager.Instance.IsConnectFaceBook() == true)
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_FACEBOOK, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                else if (NFreeSDKManager.Instance.IsConnectGooglePlay() == true)
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GOOGLE, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                else
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
            }
        }
        else
        {
            ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
        }
    }
    #endregion

    /// <summary>
    /// iPhone counterpart of OnAccountPermissionGrantResult, with no permission step; Facebook is
    /// checked before Game Center.
    /// </summary>
    void OnIPhoneConnect()
    {
        if (NFreeSDKManager.Instance.IsGuestMode() == true)
        {
            MakeWindowSelectAccount();
        }
        else
        {
            if (NFreeSDKManager.Instance.IsConnectFaceBook() == true)
            {
                ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_FACEBOOK, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
            }
            else if (NFreeSDKManager.Instance.IsConnectGameCenter() == true)
            {
                ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_IOS, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
            }
            else
            {
                ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
            }
        }
        return;
    }

    /// <summary>
    /// 페이스북 계정 연동을 시도한다.
    /// </summary>
    public void ClickFacebookAccount()
    {
        // All four SDK callbacks are registered before connecting, so the link result arrives in
        // PostAuthProcessDelegate and the option choice in the two connect-option handlers.
        _SelectAccountWindow.HideButtons();
        CommonProcessingView.Instance.ShowProcessingView(true);
        NFreeSDKManager.Instance.onPostAuthProcessDelegate = PostAuthProcessDelegate;
        NFreeSDKManager.Instance.onDisconnectChannelDelegate = PostDisconnectChannelDelegate;
        NFreeSDKManager.Instance.onSelectCancelConnectOptionDelegate = PostSelectCancelConnectOptionDelegate;
        NFreeSDKManager.Instance.onSelectChannelConnectOptionDelegate = PostSelectChannelConnectOptionDelegate;
        NFreeSDKManager.Instance.ConnectFaceBook();
    }
    /// <summary>
    /// 구글플러스 계정 연동을 시도한다.
    /// </summary>
    public void ClickGoogleAccount()
    {
        // Same sequence as the Facebook button, but linking a Google Play account.
        _SelectAccountWindow.HideButtons();
        CommonProcessingView.Instance.ShowProcessingView(true);
        NFreeSDKManager.Instance.onPostAuthProcessDelegate = PostAuthProcessDelegate;
        NFreeSDKManager.Instance.onDisconnectChannelDelegate = PostDisconnectChannelDelegate;
        NFreeSDKManager.Instance.onSelectCancelConnectOptionDelegate = PostSelectCancelConnectOptionDelegate;
        NFreeSDKManager.Instance.onSelectChannelConnectOptionDelegate = PostSelectChannelConnectOptionDelegate;
        NFreeSDKManager.Instance.ConnectGooglePlay();
    }
    /// <summary>
    /// 게임센터 계정 연동을 시도한다
    /// </summary>
    public void ClickIOSAccount()
    {
        // Checks Game Center authentication first; only on success are the buttons hidden and the
        // link attempted. A timeout shows a message popup. Other failures just hide the processing
        // view and leave the buttons usable.
        CommonProcessingView.Instance.ShowProcessingView(true);
        NFreeSDKManager.Instance.CheckGameCenterAuthenticated((eResult) =>
        {
            if (eResult == NFreeResult.SUCCESS)
            {
                _SelectAccountWindow.HideButtons();
                NFreeSDKManager.Instance.onPostAuthProcessDelegate = PostAuthProcessDelegate;
                NFreeSDKManager.Instance.onDisconnectChannelDelegate = PostDisconnectChannelDelegate;
                NFreeSDKManager.Instance.onSelectCancelConnectOptionDelegate = PostSelectCancelConnectOptionDelegate;
                NFreeSDKManager.Instance.onSelectChannelConnectOptionDelegate = PostSelectChannelConnectOptionDelegate;
                NFreeSDKManager.Instance.ConnectGameCenter();
            }
            else if (eResult == NFreeResult.TIMEOUT)
            {
                CommonProcessingView.Instance.ShowProcessingView(false);
                CommonPopupView.Instance.onOKMethod = null;
                CommonPopupView.Instance.ShowWindow(string.Empty, TableManager.GetETCString(350003468), false);
            }
            else
            {
                CommonProcessingView.Instance.ShowProcessingView(false);
            }
        });
    }
    /// <summary>
    /// 게스트 계정으로 접속 후 추가 설정을 할 수 있다.
    /// </summary>
    public void ClickGuestAccount()
    {
        // Guest choice from the account window; logs in with the current session's player ID and
        // token.
        _SelectAccountWindow.HideButtons();
        ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
    }
    /// <summary>
    /// 닉네임 중복 체크
    /// </summary>
    void OnClickReqCheckNick()
    {
        // Sends the nickname in Label_UserNick for a duplicate check. The ACK and the NAK each
        // show their own message in the warning box, and nothing else changes.
        AsyncSocket.Instance.disconnected = Disconnected;

        if (!AsyncSocket.Instance.IsConnected())
        {
            ShowProcessing(true, TableManager.GetETCString(350001087));     // Connecting...//
        }

        // The three callbacks are declared first and filled below. send_proc receives a receive
        // callback and hands it to Send together with the request.
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolAuth.CGS_CHECK_NICK_REQ send_protocol = WD_ProtocolAuth.CGS_CHECK_NICK_REQ.CreateInstance();
            send_protocol.m_szUserNick = Label_UserNick.text;
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;
            AsyncSocket.Instance.disconnected = null;
            ShowProcessing(false, string.Empty);

            // Replies are matched by their repository_id string, so a reply whose type name
            // differs from these literals reaches neither branch.
            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_CHECK_NICK_ACK")
            {
                WD_ProtocolAuth.GSC_CHECK_NICK_ACK send_protocol = result_protocol as WD_ProtocolAuth.GSC_CHECK_NICK_ACK;

                ShowWarnning(TableManager.GetETCString(350002879));

            }
            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_CHECK_NICK_NAK")
            {
                WD_ProtocolAuth.GSC_CHECK_NICK_NAK send_protocol = result_protocol as WD_ProtocolAuth.GSC_CHECK_NICK_NAK;
                ShowWarnning(TableManager.GetETCString(350002880));
            }


        };

        error_proc = (error) =>
        {
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
    /// <summary>
    /// 실제 유저 등록
    /// </summary>
    void OnClickReqMakeNick()
    {
        // Registers the account: with auto-login as a guest keyed by the session player ID,
        // otherwise as a standalone account keyed by the typed ID.
        if (GlobalData.Instance.PhoneAutoLogin)
        {
            ReqMakeUserNick(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), Label_UserNick.text);
        }
        else
        {
            ReqMakeUserNick(WD_Define.ACCOUNT_TYPE.AT_STANDALONE, Label_UserID.text, Label_UserNick.text);
        }


    }

    /// <summary>
    /// Returns the text of configure.conf under the bundle path, or null when the file does not
    /// exist.
    /// </summary>
    private string LoadConfigurationDataLocal()
    {
        string szPath = PatchManager.GetBundleTargetPath() + "/configure.conf";

        if (File.Exists(szPath) == true)
        {
            return File.ReadAllText(szPath);
        }

        return null;
    }


    private void WriteConfigurationData()
    {
    }

    /// <summary>
    /// Disconnect handler. It re-enables the login button, flags a popup so Escape quits, and shows
    /// a warning. eWarningState is left as it is, so closing the warning follows whichever step set
    /// it last; for example, FromLogin retries the login.
    /// </summary>
    private void Disconnected(AsyncNetwork.DisconnectReason eReason)
    {
        DidClickReqLogin = false;
        IsOpenPopUp = true;
        ShowWarnning(TableManager.GetLoginString(100000010));
        ShowProcessing(false, string.Empty);
    }

    /// <summary>
    /// Copies login payloads into UserDataManager. A null EventInfo is replaced by a new entry with
    /// m_byUseBeginnerPackage 0. A non-null CommunityInfo also restarts four timers at the current
    /// realtimeSinceStartup. A null RecordInfo or HeroTeamInfo keeps whatever was stored before.
    /// </summary>
    public void SettingUserData(WD_Struct.UserBaseInfo BaseInfo,
                                WD_Struct.UserDataInfo DataInfo,
                                WD_Struct.UserEventInfo EventTutorialInfo,
                                WD_Struct.UserRecordInfo RecordInfo,
                                WD_Struct.UserCommunityInfo CommunityInfo,
                                WD_Struct.UserHeroTeamInfo HeroTeamInfo,
                                WD_Struct.UserEventInfo EventInfo = null)
    {
        UserDataManager.Instance.MyBaseInfo = BaseInfo;
        if (EventInfo != null)
        {
            UserDataManager.Instance.MyEventInfo = EventInfo;
        }
        else
        {
            WD_Struct.UserEventInfo kEventInfo = new WD_Struct.UserEventInfo();
            kEventInfo.m_byUseBeginnerPackage = 0;
            UserDataManager.Instance.MyEventInfo = kEventInfo;
        }

        if (CommunityInfo != null)
        {
            UserDataManager.Instance.MyCommunityInfo = CommunityInfo;
            GlobalData.Instance.StageKeyStartTime = Time.realtimeSinceStartup;
            GlobalData.Instance.MinigameMine_StartTime = Time.realtimeSinceStartup;
            GlobalData.Instance.MinigameThief_StartTime = Time.realtimeSinceStartup;
            GlobalData.Instance.GameStartTime = Time.realtimeSinceStartup;
        }

        WD_Struct.UserDataInfo preDataInfo = UserDataManager.Instance.GetUserData();
        UserDataManager.Instance.SetMyData(DataInfo, true);

        // Must come after SetMyData, because the booster end date is read from the data just
        // stored.
        UserDataManager.Instance.SetBoosterEndDate(UserDataManager.Instance.MyDataInfo.m_nBuffRemainSec_1);

        if (RecordInfo != null)
            UserDataManager.Instance.MyRecordInfo = RecordInfo;

        if (HeroTeamInfo != null)
            UserDataManager.Instance.MyHeroTeam = HeroTeamInfo;
    }

    /// <summary>
    /// Loads the next scene. A tutorial step of 0 with a non-zero MaxTutorialStep starts the
    /// tutorial in VideoScene or Town, depending on isPlayTutorialMovie. Every other case stops
    /// UICamera updates and enters Town directly.
    /// </summary>
    private void EnterTheTown(long nDBKey, byte Existed, int TickTime)
    {
        PjwdLogUtility.GameStart();
        GlobalData.Instance.IsTutorialPlaying = false;

        if (UserDataManager.Instance.GetUserData().m_byTutorialStep == 0 && GlobalData.Instance.MaxTutorialStep != 0)  // Tutorial//
        {
            GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_NORMAL);

            if (GlobalData.Instance.isPlayTutorialMovie)
            {
                LevelLoadManager.LoadLevel("VideoScene");
            }
            else
            {
                LevelLoadManager.LoadLevel("Town");
            }

            // From here on, socket disconnects go to ObjectManager rather than to this
            // controller's Disconnected.
            AsyncSocket.Instance.disconnected = ObjectManager.Instance.Disconnected;
        }
        else
        {
            if (RebuildUIViewController.Instance != null)
            {
                RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
            }
            GlobalData.Instance.IsBattleTutorial = false;

            UICamera.doUpdate = false;
            GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_NORMAL);
            GlobalData.Instance.IsTownScene = true;
            LevelLoadManager.LoadLevel("Town");
            AsyncSocket.Instance.disconnected = ObjectManager.Instance.Disconnected;
        }
    }

    /// <summary>
    /// Falls back to loading Town when battle loading fails.
    /// </summary>
    public void OnBattleLoadCompleteNAK()
    {
        LevelLoadManager.LoadLevel("Town");
    }

    public void ReqLoadComplete()
    {
    }

    /// <summary>
    /// Opened for login NAK code 24: shows the withdrawal-cancel window and hides the processing
    /// overlay.
    /// </summary>
    public void OpenWithDrawalCancelWindow()
    {
        if (Obj_WithDrawalCancelWindow != null)
            Obj_WithDrawalCancelWindow.SetActive(true);
        if (Obj_Processing != null)
            Obj_Processing.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the cancel window and shows the login panel again. A non-null kObject also logs out;
    /// the calls in this class pass null to skip that.
    /// </summary>
    public void CloseWithDrawalCancelWindow(GameObject kObject)
    {
        if (Obj_WithDrawalCancelWindow != null)
            Obj_WithDrawalCancelWindow.SetActive(false);

        if (Obj_Login != null)
            Obj_Login.gameObject.SetActive(true);

        if (kObject != null)
        {
            // back 버튼에 의해서만 종료
            NFreeSDKManager.Instance.DoLogout(true);
        }
    }

    /// <summary>
    /// On Android or iPhone the session player ID is sent; elsewhere the typed ID in Label_UserID
    /// is sent.
    /// </summary>
    public void DoWithDrawal()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ReqCancelWithDrawal(NFreeSession.GetInstance().GetPlayerID());
        }
        else
        {
            ReqCancelWithDrawal(Label_UserID.text);
        }
    }

    public void OnLoginPanel()
    {
        if (Obj_Login != null)
            Obj_Login.SetActive(true);
    }

    public void OffLoginPanel()
    {
        if (Obj_Login != null)
            Obj_Login.SetActive(false);
    }

    /// <summary>
    /// CloseWithDrawalCancelWindow turns the login panel back on, so OffLoginPanel must come after
    /// it to leave the panel hidden.
    /// </summary>
    public void OpenWithDrawalCancelNotice()
    {
        if (Obj_WithDrawalCancelNotice != null)
            Obj_WithDrawalCancelNotice.SetActive(true);

        CloseWithDrawalCancelWindow(null);
        OffLoginPanel();
    }

    public void CloseWithDrawalCancelNotice()
    {
        if (Obj_WithDrawalCancelNotice != null)
            Obj_WithDrawalCancelNotice.SetActive(false);
    }

    /// <summary>
    /// Clears the click guard so that OnClickReqLogin is not ignored, then runs the login again
    /// behind the notice.
    /// </summary>
    public void DoLoginAfterWithDrawalCancel()
    {
        OffLoginPanel();
        if (Obj_WithDrawalCancelNotice != null)
            Obj_WithDrawalCancelNotice.SetActive(true);

        DidClickReqLogin = false;
        OnClickReqLogin();
    }

    public void DoConnectChannelGooglePlus()
    {
        NFreeSDKManager.Instance.ConnectGooglePlay();
    }

    public void DoGuestLogin()
    {
        ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
    }

    /// <summary>
    /// Result handler for Google, Game Center and Facebook link attempts. Success logs in with that
    /// account type. A new or modified channel ID opens an AuthPopupView asking whether to update
    /// or create the link, and an already-used ID fetches the old account first. A user cancel
    /// restores the account buttons, and any other result falls back to a guest login.
    /// </summary>
    public void PostAuthProcessDelegate(NFreeResult result, AccountKind kind)
    {
        CommonProcessingView.Instance.ShowProcessingView(false);
        switch (kind)
        {
            // 구글 인증이 성공한 경우
            // 채널에 이미 등록된 ID인 경우
            // 기존 서버의 계정을 가져 오도록 구현
            case AccountKind.Google:
                if (result == NFreeResult.SUCCESS)
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GOOGLE, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002818), TableManager.GetETCString(350002828), 0, string.Empty, 350002831, "Button00", 350002832, "Button02", true);
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    // The used-channel delegate is set before ReqPreviousAccountInfo, so the popup
                    // comparing the old and the current account can be built when the SDK answers.
                    NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthGoogleUsedChannelDelegate;
                    NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002818), TableManager.GetETCString(350002934), 0, string.Empty, 350000008, "Button00", 350002832, "Button02", true);
                }
                else if (result == NFreeResult.PERMISSION)
                {
                    // Only the Google branch handles PERMISSION: Yes retries the Google connection
                    // and No logs in as a guest. In the Game Center and Facebook branches,
                    // PERMISSION falls into the final else branch.
                    NFreeDialog.SetLabel(TableManager.GetETCString(350002926), TableManager.GetETCString(350002927), string.Empty);
                    NFreeDialog.ShowSelectDialog(GlobalData.Instance.ProjectName, TableManager.GetETCString(350002495), true, (bResult) =>
                    {
                        if (bResult == true)
                        {
                            NFreeSDKManager.Instance.ConnectGooglePlay();
                        }
                        else
                        {
                            ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                        }
                    });
                }
                else if (result == NFreeResult.USER_CANCELED)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _SelectAccountWindow.SetFacebookAndGoogleAccount();
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        _SelectAccountWindow.SetFacebookAndIOSAccount();
                    }
                }
                else
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                break;
            // 게임센터 인증이 성공한 경우
            // 채널에 이미 등록된 ID인 경우
            // 기존 서버의 계정을 가져 오도록 구현
            case AccountKind.GameCenter:
                if (result == NFreeResult.SUCCESS)
                {
                    // In the Game Center branch, the user-cancel counter is reset on success and
                    // on the channel-ID prompts, and the cancel branch increments it.
                    GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count = 0;
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_IOS, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)
                {
                    GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count = 0;
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819), TableManager.GetETCString(350002829), 0, string.Empty, 350002831, "Button00", 350002832, "Button02", true);
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                {
                    GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count = 0;
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthGameCenterUsedChannelDelegate;
                    NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819), TableManager.GetETCString(350002934), 0, string.Empty, 350000008, "Button00", 350002832, "Button02", true);
                }
                else if (result == NFreeResult.USER_CANCELED)
                {
                    GlobalData.Instance.m_PlayerPrefs_IOS_UserCancel_count++;
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _SelectAccountWindow.SetFacebookAndGoogleAccount();
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        _SelectAccountWindow.SetFacebookAndIOSAccount();
                    }
                }
                else
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                break;
            // 페이스북 인증이 성공한 경우
            // 채널에 이미 등록된 ID인 경우
            // 기존 서버의 계정을 가져 오도록 구현
            case AccountKind.Facebook:
                if (result == NFreeResult.SUCCESS)
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_FACEBOOK, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_NEW_CHANNELID)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.UpdateChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002817), TableManager.GetETCString(350002830), 0, string.Empty, 350002831, "Button00", 350002832, "Button02", true);
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_USED_CHANNELID)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.LoadChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    NFreeSDKManager.Instance.onAuthUsedChannelDelegate = AuthFacebookUsedChannelDelegate;
                    NFreeSDKManager.Instance.ReqPreviousAccountInfo();
                }
                else if (result == NFreeResult.CONNECT_CHANNEL_INFORMATION_MODIFIED)
                {
                    AuthPopupView.Instance.onOKMethod = NFreeSDKManager.Instance.CreateChannelConnectOption;
                    AuthPopupView.Instance.onCloseMethod = NFreeSDKManager.Instance.CancleChannelConnectOption;
                    AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002817), TableManager.GetETCString(350002934), 0, string.Empty, 350000008, "Button00", 350002832, "Button02", true);
                }
                else if (result == NFreeResult.USER_CANCELED)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        _SelectAccountWindow.SetFacebookAndGoogleAccount();
                    }
                    else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    {
                        _SelectAccountWindow.SetFacebookAndIOSAccount();
                    }
                }
                else
                {
                    ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
                }
                break;
        }
    }

    /// <summary>
    /// Builds the used-channel message in three parts. First the title; then a line with the
    /// existing account's nick and level in place of %1 and %2; then a red line, using the NGUI
    /// [ff0000]…[-] markup, with the current user's nick and level. For example, szNick "abc" with
    /// level 12 fills the first line with "abc" and "12".
    /// </summary>
    private void AuthGoogleUsedChannelDelegate(string szNick, int iLevel)
    {
        string szTitle = TableManager.GetETCString(350002833);
        string szDesc = TableManager.GetETCString(350002836);
        szDesc = "\n" + szDesc;
        szDesc = szDesc.Replace("%1", szNick);
        szDesc = szDesc.Replace("%2", iLevel.ToString());
        string szDesc2 = TableManager.GetETCString(350002837);
        szDesc2 = "\n[ff0000]" + szDesc2 + "[-]";
        szDesc2 = szDesc2.Replace("%1", UserDataManager.Instance.GetMyNick());
        szDesc2 = szDesc2.Replace("%2", UserDataManager.Instance.GetLevel().ToString());

        szDesc = szTitle + szDesc + szDesc2;
        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002818), szDesc, 0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }

    /// <summary>
    /// Same message layout as AuthGoogleUsedChannelDelegate, using the Game Center title and popup
    /// heading strings.
    /// </summary>
    private void AuthGameCenterUsedChannelDelegate(string szNick, int iLevel)
    {
        string szTitle = TableManager.GetETCString(350002834);
        string szDesc = TableManager.GetETCString(350002836);
        szDesc = "\n" + szDesc;
        szDesc = szDesc.Replace("%1", szNick);
        szDesc = szDesc.Replace("%2", iLevel.ToString());
        string szDesc2 = TableManager.GetETCString(350002837);
        szDesc2 = "\n[ff0000]" + szDesc2 + "[-]";
        szDesc2 = szDesc2.Replace("%1", UserDataManager.Instance.GetMyNick());
        szDesc2 = szDesc2.Replace("%2", UserDataManager.Instance.GetLevel().ToString());
        szDesc = szTitle + szDesc + szDesc2;
        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002819), szDesc, 0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }

    /// <summary>
    /// Same message layout as AuthGoogleUsedChannelDelegate, using the Facebook title and popup
    /// heading strings.
    /// </summary>
    private void AuthFacebookUsedChannelDelegate(string szNick, int iLevel)
    {
        string szTitle = TableManager.GetETCString(350002835);
        string szDesc = TableManager.GetETCString(350002836);
        szDesc = "\n" + szDesc;
        szDesc = szDesc.Replace("%1", szNick);
        szDesc = szDesc.Replace("%2", iLevel.ToString());
        string szDesc2 = TableManager.GetETCString(350002837);
        szDesc2 = "\n[ff0000]" + szDesc2 + "[-]";
        szDesc2 = szDesc2.Replace("%1", UserDataManager.Instance.GetMyNick());
        szDesc2 = szDesc2.Replace("%2", UserDataManager.Instance.GetLevel().ToString());
        szDesc = szTitle + szDesc + szDesc2;
        AuthPopupView.Instance.ShowAuthPopupWindow(TableManager.GetETCString(350002817), szDesc, 0, string.Empty, 350002838, "Button00", 350002839, "Button02", true);
    }

    /// <summary>
    /// Only clears the SDK processing flag; no login follows.
    /// </summary>
    private void PostDisconnectChannelDelegate(NFreeResult result, AccountKind kind)
    {
        NFreeSDKManager.Instance.SetProcessingFlag(false);
    }
    /// <summary>
    /// A cancelled link is remembered in m_PlayerPrefs_ConnectCancel, and the flow continues with a
    /// guest login.
    /// </summary>
    private void PostSelectCancelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType)
    {
        NFreeSDKManager.Instance.SetProcessingFlag(false);
        GlobalData.Instance.m_PlayerPrefs_ConnectCancel = 1;
        ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GUEST, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
    }
    /// <summary>
    /// Logs in with the account type that matches the chosen channel. Any other channel only clears
    /// the processing flag and sends nothing.
    /// </summary>
    private void PostSelectChannelConnectOptionDelegate(NFreeResult result, NFreeChannel channelType)
    {
        NFreeSDKManager.Instance.SetProcessingFlag(false);
        if (channelType == NFreeChannel.GooglePlus)
        {
            ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_GOOGLE, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
        }
        else if (channelType == NFreeChannel.AppleGameCenter)
        {
            ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_IOS, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
        }
        else if (channelType == NFreeChannel.Facebook)
        {
            ReqUserLogin(WD_Define.ACCOUNT_TYPE.AT_FACEBOOK, NFreeSession.GetInstance().GetPlayerID(), string.Empty, NFreeSession.GetInstance().GetGameToken());
        }
    }

    /// <summary>
    /// Keeps at most the first five inviter IDs (indexes 0 to 4); with eight inviters, the last
    /// three are skipped. A null list returns before the old list is cleared, and a failed result
    /// changes nothing.
    /// </summary>
    void OnRequestInviters(NFreeResult result, List<NFreeFacebookProfile> kFriendsList)
    {
        if (result == NFreeResult.SUCCESS)
        {
            if (kFriendsList == null)
                return;

            UserDataManager.Instance.InvitersPIDList.Clear();
            for (int i = 0; i < kFriendsList.Count; i++)
            {
                if (i > 4)
                    continue;
                UserDataManager.Instance.InvitersPIDList.Add(kFriendsList[i].PlayerID);
            }
            // The player's own Facebook profile is fetched next, because the reward request needs
            // its Facebook ID.
            NFreeFacebook.RequestMyProfile(OnReqMyFaceProfile);
        }
        else
        {
            // Error
        }
    }
    /// <summary>
    /// Requests the invite reward only when at least one inviter ID was stored.
    /// </summary>
    void OnReqMyFaceProfile(NFreeResult result, NFreeFacebookProfile kProfile)
    {

        if (result == NFreeResult.SUCCESS)
        {
            if (UserDataManager.Instance.InvitersPIDList.Count > 0)
            {
                ReqFaceInviteReward(kProfile.FacebookID, UserDataManager.Instance.InvitersPIDList);
            }
        }
        else
        {
            // Error
        }
    }

    /// <summary>
    /// Packs up to five player IDs into the fixed slots m_szPID_1 to m_szPID_5, blanking all five
    /// first so unused slots are empty. List entries past index 4 match no case and are dropped.
    /// </summary>
    public void ReqFaceInviteReward(string FaceBookID, List<string> PIDList)
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ send_protocol = WD_ProtocolCommunity.CGS_FACEBOOK_REWARD_REQ.CreateInstance();
            if (Debug.isDebugBuild == true)
            {
                Debug.Log("[CGS_FACEBOOK_REWARD_REQ] m_Code is  " + send_protocol.m_Code.ToString());
            }
            send_protocol.m_szFacebookID = FaceBookID;
            send_protocol.m_szPID_1 = string.Empty;
            send_protocol.m_szPID_2 = string.Empty;
            send_protocol.m_szPID_3 = string.Empty;
            send_protocol.m_szPID_4 = string.Empty;
            send_protocol.m_szPID_5 = string.Empty;
            for (int i = 0; i < PIDList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        send_protocol.m_szPID_1 = PIDList[i];
                        break;
                    case 1:
                        send_protocol.m_szPID_2 = PIDList[i];
                        break;
                    case 2:
                        send_protocol.m_szPID_3 = PIDList[i];
                        break;
                    case 3:
                        send_protocol.m_szPID_4 = PIDList[i];
                        break;
                    case 4:
                        send_protocol.m_szPID_5 = PIDList[i];
                        break;
                }
            }
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;

            if (result_protocol.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK recv_protocol = result_protocol as WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_ACK;
                if (Debug.isDebugBuild == true)
                {
                    Debug.Log("[GSC_FACEBOOK_REWARD_ACK] m_Code is  " + recv_protocol.m_Code.ToString());
                }
                for (int i = 0; i < recv_protocol.m_GiftList.elementVector.Count; ++i)
                {
                    if (Debug.isDebugBuild == true)
                    {
                        Debug.Log("[GSC_FACEBOOK_REWARD_ACK]  type is   " + recv_protocol.m_GiftList.elementVector[i].m_eGiftType.ToString());
                    }
                    UserDataManager.Instance.AddMyGiftList(recv_protocol.m_GiftList.elementVector[i]);
                }
                // The reward flag is saved after the gifts are added, so the Facebook login check
                // does not request inviters again.
                GlobalData.Instance.m_PlayerPrefs_ReceiveFaceBookInvite = 1;
            }
            if (result_protocol.repository_id() == "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK")
            {
                WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK recv_protocol = result_protocol as WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK;
                // A NAK with code 35 is dropped silently; every other code is reported to
                // TownMaster when a town exists.
                if (recv_protocol.m_wErrorCode != 35)	// TIME_LIMIT
                {
                    if (TownMaster.Instance != null)
                    {
                        TownMaster.Instance.DetectTownError(recv_protocol.m_wErrorCode, "WD_ProtocolCommunity");
                    }
                }
            }
        };

        error_proc = (error) =>
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);

    }

    /// <summary>
    /// 유저 인증방식별 ID 체크 및 데이터 row 생성
    /// </summary>
    /// <param name="eType"></param>
    public void ReqUserLogin(WD_Define.ACCOUNT_TYPE eType, string UserID, string ChannelID, string GameToken)
    {
        // Sends the login request for any account type. Before sending, it closes the account
        // window, shows the processing overlay, hides any warning, sets FromLogin and registers
        // Disconnected.
        AdsRewardManager.Instance.IsReadyRewardMovie();

        ObjectManager.Instance.SetServerWarnning(false);
        ShowProcessing(true, TableManager.GetETCString(350001528));     // Logging In...
        Obj_Warnning.gameObject.SetActive(false);

        eWarningState = WarningState.FromLogin;

        AsyncSocket.Instance.disconnected = Disconnected;
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        if (_SelectAccountWindow != null)
        {
            _SelectAccountWindow.CloseSelectAccountWindow();
        }

        // protocol 에서 사용할 수 있도록 글로벌에 보관해놓습니다.
        GlobalData.Instance.LoginID = UserID;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolAuth.CGS_USER_LOGIN_REQ send_protocol = WD_ProtocolAuth.CGS_USER_LOGIN_REQ.CreateInstance();
            send_protocol.eAccountType = eType;
            send_protocol.m_szPID = UserID;
            GlobalData.Instance.mMyID = UserID;
            // A null GameToken leaves the request's token field at its default; the callers in
            // this class pass either a token or string.Empty.
            if (GameToken != null)
            {
                send_protocol.m_szGameToken = GameToken;
            }
            CloseWithDrawalCancelNotice();
            GlobalData.Instance.ChangeLoginArea(LoginArea.Login);
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;
            // The disconnect handler is cleared as soon as any reply arrives, so a later drop no
            // longer shows the login warning.
            AsyncSocket.Instance.disconnected = null;

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_USER_LOGIN_ACK")
            {
                WD_ProtocolAuth.GSC_USER_LOGIN_ACK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_USER_LOGIN_ACK;
				CloseWithDrawalCancelNotice();
                ShowProcessing(false, string.Empty);
                if (GlobalData.Instance != null)
                {
                    GlobalData.Instance.m_PlayerPrefs_NewUserReward = 1;
                }
                IsLogined = true;
                SettingUserData(recv_protocol.m_UserBase, recv_protocol.m_UserData, null, null, recv_protocol.m_UserCommunity, recv_protocol.m_UserHeroTeam, recv_protocol.m_UserEventInfo);
                UserDataManager.Instance.MyBuffList.elementVector.Clear();
                // Any positive m_IsCreatedNickName counts as true.
                GameData.Instance.IsCreatedNickName = recv_protocol.m_IsCreatedNickName > 0 ? true : false;
                UserDataManager.Instance.MyBuffList.elementVector.Clear();

                // An existing shield is reset to zero before buff slot 2 is checked, so a shield
                // from earlier data does not survive a login that carries none.
                if (UserDataManager.Instance.MyShield != null)
                {
                    UserDataManager.Instance.SetMyShild(0, 0);
                }

                // Buff slot 2 becomes the shield when it has an index and time left. Both shield
                // pushes are cancelled, then one is scheduled with the full remaining seconds:
                // 2000 s picks the 30-minute push, 900 s the 1-minute push, and 45 s neither.
                if (recv_protocol.m_UserData.m_nBuffIndex_2 > 0 && recv_protocol.m_UserData.m_nBuffRemainSec_2 > 0)
                {
                    WD_Struct.BuffInfo buff_info = new WD_Struct.BuffInfo();
                    buff_info.m_nBuffIndex = recv_protocol.m_UserData.m_nBuffIndex_2;
                    buff_info.m_fRemainSec = recv_protocol.m_UserData.m_nBuffRemainSec_2;

                    NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_30Minute);
                    NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_1Minute);

                    if (buff_info.m_fRemainSec > 1800)
                    {
                        NFreeSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_30Minute, TableManager.GetETCString(350001702), 0, (int)buff_info.m_fRemainSec);
                    }
                    else if (buff_info.m_fRemainSec > 60)
                    {
                        NFreeSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_1Minute, TableManager.GetETCString(350001703), 0, (int)buff_info.m_fRemainSec);
                    }

                    UserDataManager.Instance.MyShield = buff_info;
                }

                // mMyID, which was set to UserID when sending, is now overwritten with ChannelID;
                // that is empty for every caller except the standalone login.
                GlobalData.Instance.mMyID = ChannelID;
                GlobalData.Instance.m_MyDBKey = UserDataManager.Instance.MyBaseInfo.m_nUserDBKey;
                GlobalData.Instance.IsReceiveCommunityPacket = false;
                GlobalData.Instance.IsBoobooCalculateStart = false;

                // An m_byAttendanceView of 1 keeps the attendance window closed; any other value
                // opens it.
                if (recv_protocol.m_UserCommunity.m_byAttendanceView == 1)
                {
                    GlobalData.Instance.IsAttendanceOpen = false;
                }
                else
                {
                    GlobalData.Instance.IsAttendanceOpen = true;
                }

                eWarningState = WarningState.FromLogin;

                // 페이스북 로그인 이면서 초대보상을 받지 않았다면 다시 친구 체크
                if (eType == WD_Define.ACCOUNT_TYPE.AT_FACEBOOK)
                {
                    if (GlobalData.Instance.m_PlayerPrefs_ReceiveFaceBookInvite == 0)
                    {
                        NFreeFacebook.RequestInviters(OnRequestInviters);
                    }
                }

                // Every event tutorial entry in the reply is added to ResidentShilia.
                for (int i = 0; i < recv_protocol.m_UserEventTutorial.m_kEventTutorialList.elementVector.Count; ++i)
                {
                    ResidentShilia.AddEventTutorial(recv_protocol.m_UserEventTutorial.m_kEventTutorialList.elementVector[i]);
                }

                PjwdLogUtility.Login();
            }

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_USER_LOGIN_NAK")
            {
                DidClickReqLogin = false;
                WD_ProtocolAuth.GSC_USER_LOGIN_NAK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_USER_LOGIN_NAK;

                // NAK codes 6, 17, 24, 23 and 25 each have their own path: register a nickname,
                // create the user, offer the withdrawal cancel, show the already-withdrawn popup,
                // or show a fixed message.
                if (recv_protocol.m_wErrorCode == 6) // 등록된 캐릭터 없음
                {
                    ShowProcessing(false, string.Empty);
                    OnClickReqMakeNick();
                }
                else if (recv_protocol.m_wErrorCode == 17) // DB_ERROR_AUTH_6 - 계정 등록 안됨
                {
                    ReqCreateUser();
                }
                else if (recv_protocol.m_wErrorCode == 24)  //탈퇴 신청자 입장
                {
                    Obj_Warnning.gameObject.SetActive(false);
                    Obj_Processing.SetActive(false);
                    OpenWithDrawalCancelWindow();
                }
                else if (recv_protocol.m_wErrorCode == 23)  //탈퇴 신청 완료자 입장
                {
                    Obj_AlreadyWithDrawalAccountPopup.SetActive(true);
                    Obj_Processing.SetActive(false);
                }
                else if (recv_protocol.m_wErrorCode == 25)
                {
                    ShowWarnning(TableManager.GetETCString(350002143));
                    Obj_Processing.SetActive(false);
                }
                else
                {
                    // Any other code marks the SDK as signed out and sets FromLoginNAK, so closing
                    // the warning clears the sockets and runs a full SDK login again through
                    // CompleteFenretoLogin2.
                    NFreeSDKManager.Instance.mSignIn = false;
                    eWarningState = WarningState.FromLoginNAK;
                    ShowWarnning(TableManager.GetErrorMessage(recv_protocol.m_wErrorCode, "WD_ProtocolAuth", GlobalData.Instance.mRegionCode));
                    ChangePanelType(PanelType.Panel_None);
                    ShowProcessing(false, string.Empty);
                }
            }
        };

        error_proc = (error) =>
        {
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Sends an empty create-user request. On ACK the user data is filled without event info, so
    /// SettingUserData installs a default event entry, and the shield setup matches the login
    /// handler. A NAK shows the server's error text.
    /// </summary>
    void ReqCreateUser()
    {
        if (!AsyncSocket.Instance.IsConnected())
        {
            ShowProcessing(true, TableManager.GetETCString(350001087));     // Connecting...//
        }

        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        AsyncSocket.Instance.disconnected = Disconnected;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolAuth.CGS_CREATE_USER_REQ send_protocol = WD_ProtocolAuth.CGS_CREATE_USER_REQ.CreateInstance();
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;
            AsyncSocket.Instance.disconnected = null;
            ShowProcessing(false, string.Empty);

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_CREATE_USER_ACK")
            {
                WD_ProtocolAuth.GSC_CREATE_USER_ACK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_CREATE_USER_ACK;

                SettingUserData(recv_protocol.m_UserBase, recv_protocol.m_UserData, null, null, recv_protocol.m_UserCommunityInfo, recv_protocol.m_UserHeroTeam);
                UserDataManager.Instance.MyBuffList.elementVector.Clear();
                if (recv_protocol.m_UserData.m_nBuffIndex_2 > 0 && recv_protocol.m_UserData.m_nBuffRemainSec_2 > 0)
                {
                    WD_Struct.BuffInfo buff_info = new WD_Struct.BuffInfo();
                    buff_info.m_nBuffIndex = recv_protocol.m_UserData.m_nBuffIndex_2;
                    buff_info.m_fRemainSec = recv_protocol.m_UserData.m_nBuffRemainSec_2;

                    NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_30Minute);
                    NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_1Minute);

                    if (buff_info.m_fRemainSec > 1800)
                    {
                        NFreeSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_30Minute, TableManager.GetETCString(350001702), 0, (int)buff_info.m_fRemainSec);
                    }
                    else if (buff_info.m_fRemainSec > 60)
                    {
                        NFreeSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_1Minute, TableManager.GetETCString(350001703), 0, (int)buff_info.m_fRemainSec);
                    }
                    UserDataManager.Instance.MyShield = buff_info;
                }
            }

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_CREATE_USER_NAK")
            {
                WD_ProtocolAuth.GSC_CREATE_USER_NAK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_CREATE_USER_NAK;
                ShowWarnning(TableManager.GetErrorMessage(recv_protocol.m_wErrorCode, "WD_ProtocolAuth", GlobalData.Instance.mRegionCode));
            }
        };

        error_proc = (error) =>
        {
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Registers the user. The PID is szChannelID for auto-login and the typed ID otherwise, and
    /// the saved language is cast to short. The ACK stores the DB key, fills the user data, and
    /// logs register, login and the asset change measured against the data held before the update.
    /// </summary>
    public void ReqMakeUserNick(WD_Define.ACCOUNT_TYPE eType, string szChannelID, string UserNick)
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        if (!AsyncSocket.Instance.IsConnected())
        {
            ShowProcessing(true, TableManager.GetETCString(350001087));     // Connecting...//
        }

        AsyncSocket.Instance.disconnected = Disconnected;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolAuth.CGS_USER_REGISTER_REQ send_protocol = WD_ProtocolAuth.CGS_USER_REGISTER_REQ.CreateInstance();

            if (GlobalData.Instance.PhoneAutoLogin)
            {
                send_protocol.m_szPID = szChannelID;
            }
            else
            {
                send_protocol.m_szPID = Label_UserID.text;
            }

            send_protocol.eAccountType = eType;

            // Language
            send_protocol.m_nLanguageType = (short)GlobalData.Instance.m_PlayerPrefs_Language;
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;
            AsyncSocket.Instance.disconnected = null;
            ShowProcessing(false, string.Empty);

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_USER_REGISTER_ACK")
            {
                WD_ProtocolAuth.GSC_USER_REGISTER_ACK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_USER_REGISTER_ACK;

                WD_Struct.UserDataInfo preDataInfo = UserDataManager.Instance.GetUserData();
                GlobalData.Instance.m_MyDBKey = recv_protocol.m_UserBase.m_nUserDBKey;

                WD_Struct.UserDataInfo befor_userdata_info = new WD_Struct.UserDataInfo();

                if (UserDataManager.Instance.GetUserData() != null)
                {
                    befor_userdata_info.CopyFrom(UserDataManager.Instance.GetUserData());
                }

                GameData.Instance.IsCreatedNickName = false;

                SettingUserData(recv_protocol.m_UserBase, recv_protocol.m_UserData, null, null, recv_protocol.m_UserCommunity, recv_protocol.m_UserHeroTeam);
                if (recv_protocol.m_UserData.m_nBuffIndex_2 > 0 && recv_protocol.m_UserData.m_nBuffRemainSec_2 > 0)
                {
                    WD_Struct.BuffInfo buff_info = new WD_Struct.BuffInfo();
                    buff_info.m_nBuffIndex = recv_protocol.m_UserData.m_nBuffIndex_2;
                    buff_info.m_fRemainSec = recv_protocol.m_UserData.m_nBuffRemainSec_2;

                    NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_30Minute);
                    NFreeSDKManager.Instance.CancelPNSOfMine(PushManager.PushType.Shield_Remain_1Minute);

                    // Here the thresholds are inclusive, and the value sent is the time remaining
                    // past the threshold. For example, 2000 s schedules the 30-minute push with
                    // 200, 1800 s with 0, and 100 s schedules the 1-minute push with 40.
                    if (buff_info.m_fRemainSec >= 1800)
                    {
                        NFreeSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_30Minute, TableManager.GetETCString(350001702), 0, (int)(buff_info.m_fRemainSec - 1800));
                    }
                    else if (buff_info.m_fRemainSec >= 60)
                    {
                        NFreeSDKManager.Instance.SendPNSToMine(PushManager.PushType.Shield_Remain_1Minute, TableManager.GetETCString(350001703), 0, (int)(buff_info.m_fRemainSec - 60));
                    }
                    UserDataManager.Instance.MyShield = buff_info;
                }

                //가입하기//
                PjwdLogUtility.Register();

                //로그인//
                PjwdLogUtility.Login();

                PjwdLogUtility.AssetVariance(preDataInfo,
                                         NFreeLogAsset.AssetVarianceType.Register, string.Empty);
            }

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_USER_REGISTER_NAK")
            {
                WD_ProtocolAuth.GSC_USER_REGISTER_NAK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_USER_REGISTER_NAK;

                // Code 17 starts ReqCreateUser, and the warning below is still shown, as for any
                // other code.
                if (recv_protocol.m_wErrorCode == 17) // DB_ERROR_AUTH_6 - 계정 등록 안됨
                {
                    ReqCreateUser();
                }

                ShowWarnning(TableManager.GetErrorMessage(recv_protocol.m_wErrorCode, "WD_ProtocolAuth", GlobalData.Instance.mRegionCode));
            }
        };

        error_proc = (error) =>
        {
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Merges buildings by m_nBuildingDBKey: known entries are updated in place and new ones
    /// appended. A building in BS_DELETE with zero remaining build seconds is also merged into
    /// MyBuildObstacleList in the same way.
    /// </summary>
    public void GSC_BUILDING_LIST_NTF(WD_ProtocolTown.GSC_BUILDING_LIST_NTF kProtocol)
    {
        if (UserDataManager.Instance.MyBuildingList == null)
        {
            UserDataManager.Instance.MyBuildingList = new WD_Struct.UserBuildingList();
        }

        foreach (WD_Struct.BuildingInfo kBuildingInfo in kProtocol.m_UserBuildingList.elementVector)
        {
            WD_Struct.BuildingInfo Find = UserDataManager.Instance.MyBuildingList.elementVector.Find(x => x.m_nBuildingDBKey == kBuildingInfo.m_nBuildingDBKey);

            if (Find != null)
            {
                Find.CopyFrom(kBuildingInfo);
            }
            else
            {
                UserDataManager.Instance.MyBuildingList.elementVector.Add(kBuildingInfo);
            }

            // 청소 중인 건물 장애물 리스트에 추가//
            if (kBuildingInfo.m_eBuildingState == WD_Define.BUILDING_STATE.BS_DELETE && kBuildingInfo.m_nRemainBuildSec == 0)
            {
                Find = UserDataManager.Instance.MyBuildObstacleList.elementVector.Find(x => x.m_nBuildingDBKey == kBuildingInfo.m_nBuildingDBKey);

                if (Find == null)
                {
                    UserDataManager.Instance.MyBuildObstacleList.elementVector.Add(kBuildingInfo);
                }
                else
                {
                    Find.CopyFrom(kBuildingInfo);
                }
            }
        }
    }

    /// <summary>
    /// Replaces both soldier lists with the lists from the notification.
    /// </summary>
    public void GSC_SOLDIER_LIST_NTF(WD_ProtocolTown.GSC_SOLDIER_LIST_NTF kProtocol)
    {
        UserDataManager.Instance.MySoldierList = kProtocol.m_kSoldierList;
        UserDataManager.Instance.MyGuildSoldierList = kProtocol.m_kGuildSoldierList;
    }

    /// <summary>
    /// Rebuilds the quest lists. All four are cleared, then quests and missions are added only when
    /// their QuestBase entry exists in the table; the third AddQuest argument marks missions.
    /// IsLoadedMyQuestList is set after the quests and before the missions, and the bonus info and
    /// today's UTC month, day and weekday are stored last.
    /// </summary>
    public void GSC_QUEST_LIST_NTF(WD_ProtocolTown.GSC_QUEST_LIST_NTF kProtocol)
    {
        QuestManager.Instance.MyQuestList.Clear();
        QuestManager.Instance.MyQuestList_Normal.Clear();
        QuestManager.Instance.MyQuestList_Challenge.Clear();
        QuestManager.Instance.MyQuestList_Mission.Clear();

        for (int i = 0; i < kProtocol.m_UserQuests.elementVector.Count; i++)
        {
            TBL.WD_Quest.QuestBase.Values quest_value = TableManager.GetQuestBase(kProtocol.m_UserQuests.elementVector[i].m_QuestIndex);
            if (quest_value != null)
            {
                QuestManager.Instance.AddQuest(kProtocol.m_UserQuests.elementVector[i], false, false);
            }
        }

        QuestManager.Instance.IsLoadedMyQuestList = true;

        for (int i = 0; i < kProtocol.m_kMissionList.elementVector.Count; i++)
        {
            TBL.WD_Quest.QuestBase.Values mission_value = TableManager.GetQuestBase(kProtocol.m_kMissionList.elementVector[i].m_QuestIndex);
            if (mission_value != null)
            {
                QuestManager.Instance.AddQuest(kProtocol.m_kMissionList.elementVector[i], false, true);
            }
        }

        QuestManager.Instance.MyQuestDayBonus = kProtocol.kAddDailyInfo;
        QuestManager.Instance.MyQuestWeekBonus = kProtocol.kAddWeekInfo;
        QuestManager.Instance.MyQuestMonthBonus = kProtocol.kAddMonthInfo;

        GlobalData.Instance.Date_Month = System.DateTime.UtcNow.Month;
        GlobalData.Instance.Date_Day = System.DateTime.UtcNow.Day;
        GlobalData.Instance.Date_DayOfWeek = System.DateTime.UtcNow.DayOfWeek.ToString();
    }

    /// <summary>
    /// Empties the current list's elements before swapping in the new list, so any other holder of
    /// the old list object also sees it empty. The view cache is cleared as well.
    /// </summary>
    public void GSC_STOREHOUSE_ITEM_LIST_NTF(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF kProtocol)
    {
        UserDataManager.Instance.MyStoreHouseItemList.elementVector.Clear();
        UserDataManager.Instance.MyStoreHouseItemList = kProtocol.m_kList;
        UserDataManager.Instance._StoreHouseItemViewList.Clear();
    }

    public void CSC_FRIEND_LIST_NTF(WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF kProtocol)
    {
        UserDataManager.Instance.MyFriendList = kProtocol.m_FriendList;
    }

    /// <summary>
    /// Copies the guild info, members and messages and requests the war log when m_bResultFlag is
    /// 1. It then stores the event server address on GuildSocket and connects only when the player
    /// has joined a guild. The port is narrowed to short, so values above 32767 wrap to negative
    /// numbers (40000 becomes -25536).
    /// </summary>
    public void GSC_MY_GUILD_DETAIL_INFO_NTF(WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF kProtocol)
    {
        GuildManager.Instance.MyGuildDetailInfo.CopyFrom(kProtocol.m_GuildInfo);
        GuildManager.Instance.MyGuildUserList.CopyFrom(kProtocol.m_kUserList);
        GuildManager.Instance.MyGuildMsgList.CopyFrom(kProtocol.m_kMsgList);

        GuildManager.Instance.IsGetTopGuildReward = kProtocol.m_bRewardFlag;
        GuildManager.Instance.IsGetGuildWarResult = kProtocol.m_bResultFlag;

        if (kProtocol.m_bResultFlag == 1)
        {
            ReqGuildWarLogList();
        }
        if (GuildSocket.Instance != null)
        {
            GuildSocket.Instance.mServerIP = kProtocol.m_GuildInfo.m_szEventServerIP;
            GuildSocket.Instance.mServerPort = kProtocol.m_GuildInfo.m_nEventServerPort;
        }
        if (GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED)
        {
            // 소속된 길드이면 소캣 연결 체크하여 접속
            if (GuildSocket.Instance != null)
            {
                GuildSocket.Instance.ConnectToGuildServer(GuildSocket.Instance.mServerIP, (short)GuildSocket.Instance.mServerPort, UserDataManager.Instance.GetUserDBKey(), GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
            }
        }
    }

    /// <summary>
    /// Requests the guild war results. The ACK replaces GuildWarResultList; a NAK is reported to
    /// TownMaster as a warning when a town exists.
    /// </summary>
    public void ReqGuildWarLogList()
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ send_protocol = WD_ProtocolGuild.CGS_GUILD_BATTLEINFO_LIST_REQ.CreateInstance();
            if (Debug.isDebugBuild == true)
            {
                Debug.Log("[CGS_GUILD_BATTLEINFO_LIST_REQ] m_Code is  " + send_protocol.m_Code.ToString());
            }

            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;

            if (result_protocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK recv_protocol = result_protocol as WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_ACK;
                if (Debug.isDebugBuild == true)
                {
                    Debug.Log("[GSC_GUILD_BATTLEINFO_LIST_ACK] m_Code is  " + recv_protocol.m_Code.ToString());
                }
                if (GuildManager.Instance != null)
                {
                    GuildManager.Instance.GuildWarResultList = recv_protocol.kList;
                }
            }
            if (result_protocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK recv_protocol = result_protocol as WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_LIST_NAK;
                if (Debug.isDebugBuild == true)
                {
                    Debug.Log("[GSC_GUILD_BATTLEINFO_LIST_NAK] m_Code is  " + recv_protocol.m_Code.ToString());
                }

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownWarnning(recv_protocol.m_wErrorCode, "WD_ProtocolGuild");
                }
            }
        };

        error_proc = (error) =>
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);


    }

    /// <summary>
    /// Replaces the gift list and the new-gift count with the values from the notification.
    /// </summary>
    public void GSC_GIFT_LIST_NTF(WD_ProtocolCommunity.GSC_GIFT_LIST_NTF kProtocol)
    {
        UserDataManager.Instance.NewGiftCount = kProtocol.m_nNewCount;
        UserDataManager.Instance.MyGiftList = kProtocol.m_GiftList;
    }

    #region 변경된 획득 보상 내역
    /// <summary>
    /// Stores the battle history, the battle count and the plunderable amounts from the
    /// notification.
    /// </summary>
    public void SCA_BATTLE_HISTORY_NTF(WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF kProtocol)
    {
        UserDataManager.Instance.MyBattleHistoryList = kProtocol.m_kBattleHistoryList;
        UserDataManager.Instance.myBattleCount = kProtocol.m_byBattleCount;
        UserDataManager.Instance.PlunderableGold = kProtocol.m_nPlunderableGold;
        UserDataManager.Instance.PlunderableManaStone = kProtocol.m_nPlunderableManaStone;
        UserDataManager.Instance.PlunderableSoul = kProtocol.m_nPlunderableSoul;
        UserDataManager.Instance.PlunderableItem = kProtocol.m_nPlunderItemCount;
    }
    #endregion

    /// <summary>
    /// Asks the battle server whether a game is in progress. The ACK stores the existing-game flag,
    /// the tick time and the PvP values, and marks the client as logged in. It sends the current
    /// turn when the server reports that the tick time is needed, then requests the ranking reward,
    /// which leads to EnterTheTown. Only the ACK is handled.
    /// </summary>
    public void RequestCheckPlayingField(long UserDBKey)
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null; 

        AsyncSocket.Instance.disconnected = Disconnected;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ send_protocol = WD_ProtocolBattle.CBS_CHECK_EXIST_PLAYING_GAME_REQ.CreateInstance();
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;
            if (result_protocol.repository_id() == "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK")
            {
                WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK recv_protocol = result_protocol as WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK;
                UserDataManager.Instance.Existed = recv_protocol.m_bExisted;
                UserDataManager.Instance.TickTime = recv_protocol.m_nTickTime;

                UserDataManager.Instance.PvPUnusableGold = recv_protocol.m_nPlunderableGold;
                UserDataManager.Instance.PvPUnusableMana = recv_protocol.m_nPlunderableManaStone;
                UserDataManager.Instance.PvPUnusableSoul = recv_protocol.m_nPlunderableSoul;
                UserDataManager.Instance.PvPUserNick = recv_protocol.m_szAttackerNick;
                UserDataManager.Instance.PVPUserLevel = recv_protocol.m_nAttackerLevel;

                GlobalData.Instance.IsLogin = true;
                GlobalData.Instance.FromLogin = true;
                GlobalData.Instance.CheckElapsedTime = Time.realtimeSinceStartup;

                if (recv_protocol.m_nNeedToCurrentTicktime > 0)
                {
                    AdvancePvPData.Instance.SendCurrentTurn();
                }

                ReqSingleRankingReward();
            }
        };

        error_proc = (error) =>
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Both results enter the town. A non-zero m_nResult records the battle point change and adds
    /// only GIFT_SINGLE_RANKING gifts.
    /// </summary>
    void ReqSingleRankingReward()
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ send_protocol = WD_ProtocolCommunity.CGS_RANKING_REWARD_REQ.CreateInstance();
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;
            if (result_protocol.repository_id() == "WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK")
            {
                WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK recv_protocol = result_protocol as WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK;

                GlobalData.Instance.isNeedBPRenewWindow = false;
                GlobalData.Instance.isExgistRankingReward = false;

                if (recv_protocol.m_nResult == 0)
                {
                    EnterTheTown(UserDataManager.Instance.GetUserDBKey(), UserDataManager.Instance.Existed, UserDataManager.Instance.TickTime);
                }
                else
                {
                    GlobalData.Instance.isNeedBPRenewWindow = true;
                    GlobalData.Instance.RankingRewardPreBattlePoint = recv_protocol.m_nPreBattlePoint;
                    GlobalData.Instance.RankingRewardCurBattlePoint = recv_protocol.m_nCurBattlePoint;
                    for (int i = 0; i < recv_protocol.m_GiftList.elementVector.Count; i++)
                    {
                        if (recv_protocol.m_GiftList.elementVector[i].m_eGiftType == WD_Define.GIFT_TYPE.GIFT_SINGLE_RANKING)
                        {
                            UserDataManager.Instance.AddMyGiftList(recv_protocol.m_GiftList.elementVector[i]);
                            // With several ranking gifts, each match overwrites this value, so the
                            // last gift's mailbox index is kept.
                            GlobalData.Instance.RankingRewardMailBoxIndex = recv_protocol.m_GiftList.elementVector[i].m_nMailBoxIndex;
                            GlobalData.Instance.isExgistRankingReward = true;
                        }
                    }
                    GlobalData.Instance.IsAlreadyGetSingleRankingReward = true;

                    EnterTheTown(UserDataManager.Instance.GetUserDBKey(), UserDataManager.Instance.Existed, UserDataManager.Instance.TickTime);
                }
            }
        };

        error_proc = (error) =>
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Another route into the town: the ACK stores the gift list and calls EnterTheTown. A NAK is
    /// reported to TownMaster when a town exists, and the scene stays as it is.
    /// </summary>
    public void ReqGiftList()
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolCommunity.CGS_GIFT_LIST_REQ send_protocol = WD_ProtocolCommunity.CGS_GIFT_LIST_REQ.CreateInstance();
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;

            if (result_protocol.repository_id() == "WD_ProtocolCommunity.GSC_GIFT_LIST_ACK")
            {
                WD_ProtocolCommunity.GSC_GIFT_LIST_ACK recv_protocol = result_protocol as WD_ProtocolCommunity.GSC_GIFT_LIST_ACK;
                UserDataManager.Instance.NewGiftCount = recv_protocol.m_nNewCount;
                UserDataManager.Instance.MyGiftList = recv_protocol.m_GiftList;

                EnterTheTown(UserDataManager.Instance.GetUserDBKey(), UserDataManager.Instance.Existed, UserDataManager.Instance.TickTime);
            }

            if (result_protocol.repository_id() == "WD_ProtocolCommunity.GSC_GIFT_LIST_NAK")
            {
                WD_ProtocolCommunity.GSC_GIFT_LIST_NAK recv_protocol = result_protocol as WD_ProtocolCommunity.GSC_GIFT_LIST_NAK;
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownWarnning(recv_protocol.m_wErrorCode, "WD_ProtocolCommunity");
                }
            }
        };

        error_proc = (error) =>
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }

    /// <summary>
    /// Asks the server to cancel a pending withdrawal for the given ID. The ACK logs the cancel,
    /// tears down the connection and switches to the cancel notice. A NAK is reported to TownMaster
    /// when a town exists and re-enables the login button.
    /// </summary>
    public void ReqCancelWithDrawal(string UserNick)
    {
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = (AsyncSocket.Recv_Process recv_proc1) =>
        {
            WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ send_protocol = WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ.CreateInstance();
            send_protocol.m_szUserID = UserNick;
            AsyncSocket.Instance.Send(send_protocol, recv_proc1);
        };

        recv_proc = (protocol) =>
        {
            ReaL.Protocol result_protocol = protocol as ReaL.Protocol;

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_ACK")
            {
                WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_ACK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_ACK;
                PjwdLogUtility.WithdrawalCancel();
                AsyncSocket.Instance.disconnected = null;
                // The disconnect handler is detached and mUseInternetAccessable turned off before
                // Shutdown; Start sets the flag back on when the scene starts again.
                AsyncSocket.Instance.mUseInternetAccessable = false;
                AsyncSocket.Instance.Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect, false);
                CloseWithDrawalCancelWindow(null);
                OpenWithDrawalCancelNotice();
            }

            if (result_protocol.repository_id() == "WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_NAK")
            {
                WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_NAK recv_protocol = result_protocol as WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_NAK;
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(recv_protocol.m_wErrorCode, "WD_ProtocolAuth");
                }
                DidClickReqLogin = false;
            }
        };

        error_proc = (error) =>
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
}
