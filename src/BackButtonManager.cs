/*
 * Keeps one persistent stack of back-button messages and turns each release of the Escape key into
 * one back action that depends on the current scene. UI code pushes entries with AddBackMessage,
 * giving a target object, a method name and an optional parameter. In town and friend-town scenes,
 * LateUpdate first delivers the newest entry through Unity's SendMessage and then pops it, so the
 * handler pushed last runs first. When the stack is empty, or during battle, LateUpdate instead
 * walks a fixed priority chain over global singletons (tutorial flags, open popups, battle state,
 * result screen) and acts on the first case that matches. The stack can be emptied with
 * ClearBackMessage or CleanArrayList, or cut back to a saved size with SetDepth.
 */
using UnityEngine;
using System.Collections;

public class BackButtonManager : MonoBehaviour
{

    public static BackButtonManager Instance = null;

    static System.Action<bool> OnSelectAction2 = null;
    static System.Action<bool> OnExitGameAction = null;
    static System.Action<bool> OnCloseAction = null;

    /// <summary>
    /// Works as a stack whose top is the entry at index Count-1. Entries are read back with `as
    /// BackMessage`, so only BackMessage objects are expected here.
    /// </summary>
    public ArrayList backMessages;

    /// <summary>
    /// Holds the id returned by the most recent ShowSelectDialog call made from LateUpdate.
    /// </summary>
    public int DialogID = -1;

    public AudioClip AudioClip_BackBtn;

    /// <summary>
    /// While this is true, LateUpdate ignores Escape completely, and no click sound plays either.
    /// </summary>
    public bool PauseUseBackbutton = false;

    void Awake()
    {
        //기존에 할당된 개수보다 적게 & 확보된 할당개수보다 늘어나지만 않는다면 백버튼매니저 때문에 메모리재할당 일어나지 않는다. 
        backMessages = new ArrayList(); // 메시지 리스트
        backMessages.Capacity = 50;
        // The first instance claims Instance and survives scene loads. Any later copy destroys its
        // own GameObject, along with the list it allocated just above.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Scans every entry and compares only functionName, ignoring the target. It returns true on
    /// the first match and false when the list is empty.
    /// </summary>
    public bool IsSameMessage(string Msg)
    {
        if (backMessages == null)
            return false;

        for (int i = 0; i < backMessages.Count; ++i)
        {
            if ((backMessages[i] as BackMessage).functionName == Msg)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Walks from the end so that each removal leaves the indices of the entries not yet visited
    /// unchanged. Every entry with that name is removed wherever it sits, so names [A, B, A] with
    /// Msg "A" leave [B].
    /// </summary>
    public void DeleteTargetMessage(string Msg)
    {
        if (backMessages == null)
            return;

        for (int i = backMessages.Count - 1; i >= 0; --i)
        {
            if ((backMessages[i] as BackMessage).functionName == Msg)
                backMessages.Remove(backMessages[i]);

        }
    }

    /// <summary>
    /// Pushes a new entry on top with no duplicate check. _param is later passed as the SendMessage
    /// argument, and it may be null.
    /// </summary>
    public void AddBackMessage(GameObject _target, string _function, GameObject _param = null)
    {
        BackMessage bm = new BackMessage();
        bm.target = _target;
        bm.functionName = _function;
        bm.paramObj = _param;

        backMessages.Add(bm);
    }

    /// <summary>
    /// Pops only the top entry and does nothing when the stack is empty.
    /// </summary>
    public void DeleteBackMessage()
    {
        if (backMessages.Count > 0)
        {
            backMessages.RemoveAt(backMessages.Count - 1);
        }
    }

    public void ClearBackMessage()
    {
        backMessages.Clear();
    }

    /// <summary>
    /// Cuts the stack down to at most depth entries by popping from the top. A negative depth, or a
    /// depth at or above Count, changes nothing. For example, with Count 5, SetDepth(2) removes
    /// indices 4, 3 and 2. A value read earlier from GetCurrentFuncNum can be passed here to drop
    /// everything pushed since then.
    /// </summary>
    public void SetDepth(int depth)
    {
        if (depth < 0)
            return;

        while (backMessages.Count > depth)
        {
            backMessages.RemoveAt(backMessages.Count - 1);
        }
    }

    /// <summary>
    /// Returns the stack depth. LateUpdate treats a value above 0 as having a pending back handler
    /// to run.
    /// </summary>
    public int GetCurrentFuncNum()
    {
        return backMessages.Count;
    }

    /// <summary>
    /// Destroys every active GameObject that FindObjectsOfType returns, including the one carrying
    /// this manager. Unity defers Destroy to the end of the frame, so the loop itself finishes
    /// normally.
    /// </summary>
    public void DestroyAllGameObjects()
    {
        GameObject[] gameObjects = FindObjectsOfType<GameObject>();

        for (int i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // GetKeyUp fires once for each release. Running in LateUpdate means this check happens
        // after the Update calls of every other script in the frame.
        if (Input.GetKeyUp(KeyCode.Escape) && PauseUseBackbutton == false)
        {
            if (AudioClip_BackBtn != null)
                SoundEffectModule.PlayEffect(AudioClip_BackBtn, 0f, SoundEffectModule.ePLAYBACK_SLOT.UI_SLOT1);

            // The click sound has already played by this point, so a locked back button still
            // gives audio feedback but does nothing else.
            if(GlobalData.Instance.BackButtonLock)
            {
                return;
            }

            // During a tutorial, Escape never reaches the message stack. The logout dialog appears
            // only in the macOS editor while in the town scene; in every other case the press is
            // swallowed.
            if (NetBattleData.Instance != null)
            {
                if (GlobalData.Instance.IsTutorialPlaying || NetBattleData.Instance.IsTutorial())
                {
                    if (Application.platform == RuntimePlatform.OSXEditor && GlobalData.Instance.IsTownScene)
                    {
                        SolriTroDialog.SetLabel(TableManager.GetETCString(350001634, eRegionCode.NONE), TableManager.GetETCString(350001635, eRegionCode.NONE), "Close");
                        // The labels are set just before the dialog is shown. A true result calls
                        // DoLogout on the SDK manager.
                        DialogID = SolriTroDialog.ShowSelectDialog(GlobalData.Instance.ProjectName, TableManager.GetETCString(350001632, eRegionCode.NONE), true, (bool result) => {
                            if (result)
                            SolriTroSDKManager.Instance.DoLogout(true);
                        });
                    }
                    return;
                }
            }

            // This catches tutorial play when NetBattleData.Instance is null, because the block
            // above only runs when a battle data instance exists.
            if (GlobalData.Instance.IsTutorialPlaying)
            {
                if (Application.platform == RuntimePlatform.OSXEditor)
                {
                    SolriTroDialog.SetLabel(TableManager.GetETCString(350001634, eRegionCode.NONE), TableManager.GetETCString(350001635, eRegionCode.NONE), "Close");
                    DialogID = SolriTroDialog.ShowSelectDialog(GlobalData.Instance.ProjectName, TableManager.GetETCString(350001632, eRegionCode.NONE), true, (bool result) => {
                        if (result && SolriTroSDKManager.Instance != null)
                        SolriTroSDKManager.Instance.DoLogout(true);
                    });
                }
                return;
            }

            if (GlobalData.Instance.IsTownScene)
            {
                // Replaying the intro movie takes priority: Escape only skips it. Each link in the
                // chain is null-checked before MediaPlayer.Skip is called.
                if (GlobalData.Instance.isPlayIntroMovieReplay == true)
                {
                    if ((TownMaster.Instance != null) && (TownMaster.Instance._SettingViewController != null) && (TownMaster.Instance._SettingViewController._GameOptionSetting != null) && (TownMaster.Instance._SettingViewController._GameOptionSetting.MediaPlayer != null))
                        TownMaster.Instance._SettingViewController._GameOptionSetting.MediaPlayer.Skip();
                }
                // Message 있을 경우 Send
                else if (GetCurrentFuncNum() > 0)
                {
                    // Send only reads the top entry, so the pop has to follow it. Because
                    // SendMessage runs the receiver at once, an entry the receiver pushes during
                    // the call would be the one popped here. An entry that Send skips, because its
                    // name is empty or its target is null, is still popped and so discarded.
                    this.Send();
                    this.DeleteBackMessage();
                }
                else if (TownMaster.Instance != null && TownMaster.Instance.IsLobbyViewing)
                {
                    TownMaster.Instance.ChangeToTownView();
                }
                else
                {
                    // Closing chat, the level-up window and the battle info view all happen on the
                    // same press, before exactly one of the three view steps below runs.
                    if (ChatController.Instance != null)
                        ChatController.Instance.CloseChat();

                    if (TownMaster.Instance != null && TownMaster.Instance._UserLevelUpView != null && TownMaster.Instance._UserLevelUpView.IsOpen == true)
                    {
                        if (TownMaster.Instance != null)
                            TownMaster.Instance.CloseLevelUpRewardWindow();
                    }

                    if (TownMaster.Instance != null && TownMaster.Instance.battleInfoView != null && TownMaster.Instance.battleInfoView.IsOpen)
                    {
                        TownMaster.Instance.battleInfoView.OffUI();
                    }

                    //build menu 창이 열려있으면
                    if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null && TownMaster.Instance.TownMainView.NowViewType != TownMainViewController.ViewType.TownMenu)
                    {
                        // Any view other than the town menu is sent back to the town menu first.
                        // Only a press made while already in that view reaches the menu and exit
                        // branches below.
                        TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
                    }
                    else if (TownMaster.Instance != null && TownMaster.Instance.TownMainView != null && TownMaster.Instance.TownMainView.IsOpenMenu == true)
                    {
                        // Both building windows are closed and the flag is cleared, so the next
                        // press falls through to the exit branch.
                        TownMaster.Instance.TownMainView.InvokeCloseBuildingInfoWindow();
                        TownMaster.Instance.TownMainView.InvokeCloseBuildUpgradeWindow();
                        TownMaster.Instance.TownMainView.IsOpenMenu = false;
                    }
                    //종료 UI
                    else
                    {
                        if (TownMaster.Instance != null)
                        {
                            // Any open guide (quest, challenge or mission) is closed first, all of
                            // them on the same press. The exit dialog is considered only when none
                            // of them is on.
                            if (TownMaster.Instance._QuestViewController._QuestGuideView.IsNowOn == true || TownMaster.Instance._ChallengeViewController.IsNowOn == true || TownMaster.Instance._MissionViewController.IsNowOn == true)
                            {
                                if (TownMaster.Instance._QuestViewController._QuestGuideView.IsNowOn == true)
                                    TownMaster.Instance._QuestViewController._QuestGuideView.OffUI();

                                if (TownMaster.Instance._ChallengeViewController.IsNowOn == true)
                                    TownMaster.Instance._ChallengeViewController.OffChallengeGuide();

                                if (TownMaster.Instance._MissionViewController.IsNowOn == true)
                                    TownMaster.Instance._MissionViewController.OffMissionCompleteGuide();
                            }
                            else
                            {
                                // Outside the macOS editor, this final step does nothing.
                                if (Application.platform == RuntimePlatform.OSXEditor)
                                {
                                    SolriTroDialog.SetLabel(TableManager.GetETCString(350001634, eRegionCode.NONE), TableManager.GetETCString(350001635, eRegionCode.NONE), "Close");
                                    DialogID = SolriTroDialog.ShowSelectDialog(GlobalData.Instance.ProjectName, TableManager.GetETCString(350001632, eRegionCode.NONE), true, (bool result) => {
                                        if (result)
                                        SolriTroSDKManager.Instance.DoLogout(true);
                                    });
                                }
                            }
                        }
                    }
                }
            }
            else if (GlobalData.Instance.IsFriendTownScene)
            {
                // Friend town follows the same stack-first rule as the town scene. With an empty
                // stack, Escape leaves the friend town.
                if (GetCurrentFuncNum() > 0)
                {
                    this.Send();
                    this.DeleteBackMessage();
                }
                else
                {
                    ExitFriendTown();
                }
            }
            else
            {
                // In a battle scene, nothing happens unless both the battle data and the battle UI
                // singletons exist.
                if (NetBattleData.Instance != null && NewBattleUI_Base.Instance != null)
                {
                    // For defence PvE, the state comparison with >= relies on the order of the
                    // BattleState enum: BattleEndWait and every later state go back to town
                    // through the result screen.
                    if (NetBattleData.Instance.IsPlaying && NetBattleData.Instance.IsNetDefencePvEType())
                    {
                        if (NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle)
                        {
                            if (GlobalData.Instance.isOpenPVPEndPopup) CommonPopupView.Instance.OnClickCloseButton();
                            else NewBattleUI_Base.Instance.OnClickBtnExit(null);
                        }
                        else if (NewBattleMaster.Instance.GetBattleState() >= NewBattleMaster.BattleState.BattleEndWait)
                        {
                            if (NewBattleUI_Result.Instance != null)
                                NewBattleUI_Result.Instance.OnClickGoToTown();
                        }
                    }
                    else if (NetBattleData.Instance.IsPlaying && NetBattleData.Instance.IsNetPvEType())
                    {
                        // Checked in priority order: the common popup, then the soldier warning
                        // message, then end-of-battle handling, and last the pause toggle.
                        if (CommonPopupView.Instance != null && CommonPopupView.Instance.IsOpen == true)
                            CommonPopupView.Instance.OnClickCloseButton();
                        else if (NewBattleUI_SoldierWarnningMsg.Instance != null && NewBattleUI_SoldierWarnningMsg.Instance.IsOpen == true)
                            NewBattleUI_SoldierWarnningMsg.Instance.OnClickBtnCancel(null);
                        else if (NewBattleMaster.Instance.GetBattleState() >= NewBattleMaster.BattleState.BattleEndWait)
                        {
                            if (NewBattleUI_Result.Instance != null)
                            {
                                // A win that carries an extra reward takes two presses. The first
                                // press triggers TouchToNext, and the next one either claims the
                                // normal reward, when FirstStageClearBonusHeroIndex is above 0, or
                                // goes to the world map.
                                if (NewBattleUI_Result.Instance.IsWin()) //승리하였다면..
                                {
                                    if (NewBattleUI_Result.Instance.IsExistAddReward()) //부가 보상이 존재한다면.
                                    {
                                        if (NewBattleUI_Result.Instance.IsClickTouchToNext() == false) //보류중인 TouchToNext(touch to screen done, to next done)
                                            NewBattleUI_Result.Instance.OnClickTouchToNext();
                                        else
                                        {
                                            if (NewBattleUI_InBattle.Instance.FirstStageClearBonusHeroIndex > 0)
                                                NewBattleUI_Result.Instance.GetNormalReward();
                                            else
                                                NewBattleUI_Result.Instance.OnClickGoToWorldmap();
                                        }
                                        // This return skips the OnClickGoToWorldmap fallback
                                        // below, which is reached by losses and by wins without an
                                        // extra reward.
                                        return;
                                    }
                                }
                                NewBattleUI_Result.Instance.OnClickGoToWorldmap();
                            }
                        }
                        else if (EntityMaster.Instance.IsPause)
                            NewBattleUI_Base.Instance.OnClickBtnResume(null);
                        else
                            NewBattleUI_Base.Instance.OnClickBtnStop(null);
                    }
                    else
                    {
                        if (NewBattleMaster.Instance != null)
                        {
                            if (NewBattleUI_SoldierWarnningMsg.Instance != null && NewBattleUI_SoldierWarnningMsg.Instance.IsOpen == true)
                                NewBattleUI_SoldierWarnningMsg.Instance.OnClickBtnCancel(null);
                            else if (BattleEmoticonUIViewController.Instance != null && BattleEmoticonUIViewController.Instance.IsOpen)
                                BattleEmoticonUIViewController.Instance.OnClickClosePopup(null);
                            else
                            {
                                if (NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle)
                                {
                                    // The battle state can still be Battle after the win condition
                                    // has been processed. In that case Escape acts on the result
                                    // screen instead of offering to leave.
                                    if (NewBattleUI_InBattle.Instance.ProcessedGameEnd == true) //승리 조건이 맞아 떨어져 실제로 게임이 끝났는지 체크하는 프래그
                                    {
                                        if (NewBattleUI_Result.Instance.IsWin()) //승리하였다면..
                                        {
                                            if (NewBattleUI_Result.Instance.IsExistAddReward()) //부가 보상이 존재한다면.
                                            {
                                                if (NewBattleUI_Result.Instance.IsClickTouchToNext() == false) //보류중인 TouchToNext(touch to screen done, to next done)
                                                    NewBattleUI_Result.Instance.OnClickTouchToNext();
                                                else
                                                    NewBattleUI_Result.Instance.OnClickGoToTown();
                                            }
                                            else
                                            {
                                                NewBattleUI_Result.Instance.OnClickGoToTown();
                                            }
                                        }
                                        else
                                        {
                                            NewBattleUI_Result.Instance.OnClickGoToTown();
                                        }
                                    }
                                    else if (NetBattleData.Instance.IsAttacker == false) //공격자가 아니였다면..
                                    {
                                        if (GlobalData.Instance.isOpenPVPEndPopup) CommonPopupView.Instance.OnClickCloseButton();
                                        else NewBattleUI_Base.Instance.OnClickBtnExit(null);
                                    }
                                    else
                                    {
                                        if (GlobalData.Instance.isOpenPVPEndPopup) CommonPopupView.Instance.OnClickCloseButton();
                                        else NewBattleUI_Base.Instance.OnClickBtnExit(null);
                                    }
                                }
                                else if (NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.BattleEndWait)
                                {
                                    if (NewBattleUI_Result.Instance.IsWin()) //승리하였다면..
                                    {
                                        if (NewBattleUI_Result.Instance.IsExistAddReward()) //부가 보상이 존재한다면.
                                        {
                                            if (NewBattleUI_Result.Instance.IsClickTouchToNext() == false) //보류중인 TouchToNext(touch to screen done, to next done)
                                                NewBattleUI_Result.Instance.OnClickTouchToNext();
                                            else
                                                NewBattleUI_Result.Instance.OnClickGoToTown();
                                        }
                                        else
                                        {
                                            NewBattleUI_Result.Instance.OnClickGoToTown();
                                        }
                                    }
                                    else
                                    {
                                        NewBattleUI_Result.Instance.OnClickGoToTown();
                                    }
                                }
                                else if (CommonPopupView.Instance != null)
                                {
                                    // In any other battle state, Escape only hides the common
                                    // popup.
                                    CommonPopupView.Instance.HideWindow();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Delivers the top entry without removing it; DeleteBackMessage does the removal. It returns
    /// without sending when the stack is empty, when the name is null or empty, or when the target
    /// compares equal to null. Unity's overloaded == makes a destroyed GameObject count as null in
    /// that last check.
    /// </summary>
    private void Send()
    {
        if (backMessages.Count - 1 < 0)
            return;

        if (string.IsNullOrEmpty((backMessages[backMessages.Count - 1] as BackMessage).functionName))
            return;

        if ((backMessages[backMessages.Count - 1] as BackMessage).target == null)
            return;

        BackMessage msg = backMessages[backMessages.Count - 1] as BackMessage;
        // Because of DontRequireReceiver, no error is raised when the target has no method with
        // this name.
        msg.target.SendMessage(msg.functionName, msg.paramObj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Does the same thing as ClearBackMessage.
    /// </summary>
    public void CleanArrayList()
    {
        backMessages.Clear();
    }

    /// <summary>
    /// Stops the BGM and clears the building list that was loaded for the friend town. It then
    /// either closes the terrain within a merged town/battle scene or loads the Town level.
    /// </summary>
    public void ExitFriendTown()
    {
        SoundEffectModule.StopBGM();

        UserDataManager.Instance.MyBuildingList = null;  //친구 타운 보던것 null로

        if (GlobalData.Instance.IsUseMergeTownBattleScene)
        {
            TerrainManager.Instance.OnPlayTerrainClose(true, false);
        }
        else
        {
            // The rebuild UI start time is stamped just before the scene load begins.
            if (RebuildUIViewController.Instance != null)
                RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
            // IsTownScene is set before the load, so LateUpdate follows the town branch as soon as
            // the new scene is running.
            GlobalData.Instance.IsTownScene = true;
            LevelLoadManager.LoadLevel("Town");
        }
    }
}
