/*
 * Runs a soldier level-up on a production building through three server requests: start, cancel
 * and complete. A start ACK stores the soldier and target level and starts the countdown through
 * StartUpgradeTimer. Update2 watches that countdown and sends the complete request once it reaches
 * zero. A cancel or complete ACK resets the building through ClearUpgrade. IsServerRequest keeps
 * start and cancel requests one at a time, and IsCompleteRequested stops the complete request from
 * repeating every frame. When BlackSmithViewController has registered itself through
 * SettingUpgradeView and is showing this building, each reply also refreshes that screen.
 */
using System;
using UnityEngine;
using WD_Struct;
using WD_Define;

/// <summary>
/// The smithy: levels up one soldier type at a time. A level-up is asked of the server, which
/// takes its cost and puts the building in BS_DEVELOP with the soldier as its object index; the
/// building then counts the remaining seconds on its progress bar and, when they run out, asks the
/// server to complete it. A running level-up can be cancelled for a refund, or finished at once
/// with cash by BlackSmithViewController.
/// </summary>
public class BlacksmithBuilding : ProductionBuilding
{
    /// <summary>The soldier being levelled up; 0 or less when none is.</summary>
    [HideInInspector]
    public int UpgradingSoldierIndex = 0;
    /// <summary>The level the soldier reaches when the running level-up completes.</summary>
    [HideInInspector]
    public Int16 NextGrade = 0;

    BlackSmithViewController _UpgradeView;
    /// <summary>
    /// Set when the complete request is actually sent. A socket error or the start of a new timer
    /// clears it; a NAK leaves it set.
    /// </summary>
    bool IsCompleteRequested = false;

    public void SettingUpgradeView(BlackSmithViewController kView)
    {
        _UpgradeView = kView;
    }

    /// <summary>
    /// A level-up found running when the town loads (BuildController): the bar counts down the
    /// seconds the server reports.
    /// </summary>
    public void SettingLevelUpSoldier(int RemainSec, int SoldierIndex)
    {
        UpgradingSoldierIndex = SoldierIndex;
        // The target is one above the current refinement level; for example, a soldier at level 3
        // gets NextGrade 4.
        NextGrade = (Int16)(UserDataManager.Instance.GetSoldierRefinementLevel(SoldierIndex) + 1);
        StartUpgradeTimer(RemainSec);
    }

    void StartUpgradeTimer(float fRemainSec)
    {
        // The building enters BS_DEVELOP first, because Update2 only acts on buildings in that
        // state.
        ChangeState(BUILDING_STATE.BS_DEVELOP);
        IsCompleteRequested = false;

        // Seconds and NowRemainTime both start at the remaining time, and _startTime anchors the
        // countdown to real time.
        Seconds = fRemainSec;
        NowRemainTime = fRemainSec;
        _startTime = Time.realtimeSinceStartup;
        // IsReady stays true while time remains. Update2 only sends completion after the base
        // class clears it at zero.
        IsReady = true;

        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();
            // The progress bar shows the soldier's grade-1 resource sprite and runs for the
            // remaining seconds.
            ProductBehavior.SettingReward(TableManager.GetSoldierResource(UpgradingSoldierIndex, 1).SpriteName1, TableManager.GetSoldierResource(UpgradingSoldierIndex, 1).AtlasName, fRemainSec);
            ProductBehavior.StartReward();
        }
    }

    void ClearUpgrade()
    {
        UpgradingSoldierIndex = 0;
        NextGrade = 0;
        IsReady = false;
        Seconds = 0;
        NowRemainTime = 0;
        IsCompleteRequested = false;
        // The progress bar is removed before the building returns to idle, so no countdown is left
        // on screen.
        OffRewardProgressBar();
        ChangeState(BUILDING_STATE.BS_IDLE);
    }

    /// <summary>
    /// ProductionBuilding.LateUpdate counts NowRemainTime down and clears IsReady at zero; a
    /// level-up still in BS_DEVELOP then is completed with the server, once.
    /// </summary>
    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);

        // Only a building that is developing a soldier goes further; an idle one, or one with no
        // soldier set, returns at once.
        if (BuildingState != BUILDING_STATE.BS_DEVELOP || UpgradingSoldierIndex <= 0)
            return;
        // Completion waits for the timer to reach zero, for no earlier completion request, and for
        // no start or cancel request still in flight.
        if (IsReady || IsCompleteRequested || IsServerRequest)
            return;
        if (!GlobalData.Instance.IsTownScene)
            return;

        // The stored DBKey and soldier are sent, not values from the view, so completion works
        // when the screen is closed.
        ReqUpgradeSoldierGradeComplete(DBKey, UpgradingSoldierIndex);
    }

    // Whether the level-up screen is open on this building.
    bool IsViewingThis()
    {
        // The screen may show another building, so replies refresh it only when it is open on this
        // one.
        return _UpgradeView != null && _UpgradeView.SelectBuildingScript == this;
    }

    public void ReqUpgradeSoldierGrade(long UserDBKey, int SoldierIndex, int NextLevel)
    {
        if (!GlobalData.Instance.IsTownScene) return;
        // A second start or cancel while one is in flight is dropped.
        if (IsServerRequest) return;

        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => {
            WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ send_packet = WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ.CreateInstance();
            send_packet.m_nBuildingDBKey = DBKey;
            send_packet.m_nSoldierIndex = SoldierIndex;
            send_packet.m_nSoldierLevel = NextLevel;
            // The flag is set when the packet goes out, not when the method is called.
            IsServerRequest = true;
            AsyncSocket.Instance.Send(send_packet, recv_proc);
        };

        Delegate_Recv = (object protocol) => {
            if (!GlobalData.Instance.IsTownScene) return;

            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            if (recv.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK Packet = (WD_ProtocolTown.GSC_SOLDIER_LEVELUP_ACK)protocol;

                // Cost as seen locally: local gold 5000 and a server total of 3800 give GAP_GOLD
                // 1200 spent. The gaps must be taken before the totals are replaced below.
                int GAP_GOLD = (UserDataManager.Instance.GetGold(false) - Packet.m_kUserPoint.m_nTotalGold);
                int GAP_MANA = (UserDataManager.Instance.GetManaStone(false) - Packet.m_kUserPoint.m_nTotalMana);
                // The user data is read before the update so the asset log can compare it with the
                // new totals.
                WD_Struct.UserDataInfo kInfo = UserDataManager.Instance.GetUserData();

                // The server's totals replace the local ones: it took the cost.
                UserDataManager.Instance.SetGold(Packet.m_kUserPoint.m_nTotalGold, false);
                UserDataManager.Instance.SetManaStone(Packet.m_kUserPoint.m_nTotalMana, false);
                UserDataManager.Instance.SetCash(Packet.m_kUserPoint.m_nTotalCashPoint, false);
                UserDataManager.Instance.UpdateBuildingInfo(Packet.m_kBuildingInfo);

                string strLogExtra = "BuildingDBKey[" + DBKey.ToString() + "] SoldierIndex[" + Packet.m_nSoldierIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(kInfo, NFreeLogAsset.AssetVarianceType.BlackSmith_SoldierLevelUp_Start, strLogExtra);
                // The server sends the target level, so m_nSoldierLevel - 1 is logged as the level
                // before the upgrade.
                PjwdLogUtility.Soldier_LevelUp_Start(Packet.m_nSoldierIndex, Packet.m_nSoldierLevel - 1, GAP_GOLD, GAP_MANA);

                UpgradingSoldierIndex = Packet.m_nSoldierIndex;
                NextGrade = (Int16)Packet.m_nSoldierLevel;
                // The building's remaining seconds come from the server's building info, so the
                // local timer matches the server.
                StartUpgradeTimer(Packet.m_kBuildingInfo.m_nRemainBuildSec);

                TownMaster.Instance.TownMainView.UserDataSetting();

                if (IsViewingThis())
                {
                    if (_UpgradeView._SoldierLevelUpAcceptWindowView != null)
                        _UpgradeView._SoldierLevelUpAcceptWindowView.Close();
                    // On success the confirm window and the cash-convert popup close, and the view
                    // shows the upgrade in progress.
                    TownMaster.Instance.TownMainView.CloseConvertCashUse();
                    _UpgradeView.GetSelectBuildingUpgrade(this);
                }

                IsServerRequest = false;
            }

            if (recv.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK Packet = (WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK)protocol;
                // A refusal re-enables requests and shows the server's warning; local state is
                // left untouched.
                IsServerRequest = false;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownWarnning(Packet.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        Delegate_Error = (Exception error) => {
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }

    public void ReqUpgradeSoldierGradeCancel(long UserDBKey, int SoldierIndex)
    {
        if (!GlobalData.Instance.IsTownScene) return;
        if (IsServerRequest) return;

        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => {
            WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ send_packet = WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ.CreateInstance();
            send_packet.m_nBuildingDBKey = DBKey;
            send_packet.m_nSoldierIndex = SoldierIndex;
            IsServerRequest = true;
            AsyncSocket.Instance.Send(send_packet, recv_proc);
        };

        Delegate_Recv = (object protocol) => {
            if (!GlobalData.Instance.IsTownScene) return;

            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            if (recv.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK Packet = (WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK)protocol;

                // Here the gap runs the other way, as a refund: server total 4400 and local 3800
                // give GAP_GOLD 600 returned.
                int GAP_GOLD = (Packet.m_kUserPoint.m_nTotalGold - UserDataManager.Instance.GetGold(false));
                int GAP_MANA = (Packet.m_kUserPoint.m_nTotalMana - UserDataManager.Instance.GetManaStone(false));
                WD_Struct.UserDataInfo kInfo = UserDataManager.Instance.GetUserData();

                // The refund: the server's totals replace the local ones.
                UserDataManager.Instance.SetGold(Packet.m_kUserPoint.m_nTotalGold, false);
                UserDataManager.Instance.SetManaStone(Packet.m_kUserPoint.m_nTotalMana, false);
                UserDataManager.Instance.UpdateBuildingInfo(Packet.m_kBuildingInfo);

                string strLogExtra = "BuildingDBKey[" + DBKey.ToString() + "] SoldierIndex[" + SoldierIndex.ToString() + "]";
                PjwdLogUtility.AssetVariance(kInfo, NFreeLogAsset.AssetVarianceType.BlackSmith_SoldierLevelUp_Cancel, strLogExtra);
                // The soldier's level does not change on cancel, so the level read here is the
                // level it keeps.
                PjwdLogUtility.Soldier_LevelUp_Cancel(SoldierIndex, UserDataManager.Instance.GetSoldierRefinementLevel(SoldierIndex), GAP_GOLD, GAP_MANA);

                // The building goes idle before the view is told, so the view sees no running
                // upgrade.
                ClearUpgrade();

                TownMaster.Instance.TownMainView.UserDataSetting();

                if (IsViewingThis())
                {
                    // The open view closes its cancel warning and unlocks the soldier panel.
                    _UpgradeView.CloseUpgradeCancelWarnning();
                    _UpgradeView.EndUpgrade();
                    _UpgradeView._SoldierLevelUpDataView.OffUpgradingLock();
                }

                IsServerRequest = false;
            }

            if (recv.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK Packet = (WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_NAK)protocol;
                IsServerRequest = false;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(Packet.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        Delegate_Error = (Exception error) => {
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }

    /// <summary>
    /// Asks the server to finish the level-up whose time ran out. The soldier's new level comes
    /// from the reply; a lost request (socket error) lets Update2 ask again.
    /// </summary>
    public void ReqUpgradeSoldierGradeComplete(long BuildingDBKey, int SoldierIndex)
    {
        // Returning here leaves IsCompleteRequested false, so Update2 asks again on a later frame
        // once connected.
        if (!AsyncSocket.Instance.IsConnected()) return;
        if (!GlobalData.Instance.IsConnectedServer) return;
        if (!GlobalData.Instance.IsTownScene) return;

        AsyncSocketBase.Send_Process Delegate_Send = null;
        AsyncSocketBase.Recv_Process Delegate_Recv = null;
        AsyncSocketBase.Error_Process Delegate_Error = null;

        Delegate_Send = (AsyncSocketBase.Recv_Process recv_proc) => {
            WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ send_packet = WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ.CreateInstance();
            send_packet.m_nBuildingDBKey = BuildingDBKey;
            send_packet.m_nSoldierIndex = SoldierIndex;
            // Setting this on send is what stops Update2 from repeating the request on the
            // following frames.
            IsCompleteRequested = true;
            AsyncSocket.Instance.Send(send_packet, recv_proc);
        };

        Delegate_Recv = (object protocol) => {
            if (!GlobalData.Instance.IsTownScene) return;

            ReaL.Protocol recv = (ReaL.Protocol)protocol;

            if (recv.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK Packet = (WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_ACK)protocol;

                // The previous level is read before the soldier is updated, so the end log records
                // both the old and the new level.
                int PrevSoldierLevel = UserDataManager.Instance.GetSoldierRefinementLevel(Packet.m_nSoldierIndex);

                // The soldier takes the level the server reports; an unowned one is added with
                // count 0.
                SoldierInfo kSoldier = UserDataManager.Instance.GetSoldierInfo(Packet.m_nSoldierIndex);
                if (kSoldier == null)
                {
                    kSoldier = new SoldierInfo();
                    kSoldier.m_nUnitIndex = Packet.m_nSoldierIndex;
                    kSoldier.m_nCount = 0;
                    // A soldier the player never owned still needs a level entry, so one is added
                    // with count 0.
                    UserDataManager.Instance.MySoldierList.elementVector.Add(kSoldier);
                }
                kSoldier.m_byLevel = (byte)Packet.m_nSoldierLevel;

                UserDataManager.Instance.UpdateBuildingInfo(Packet.m_kBuildingInfo);

                if (QuestManager.Instance != null)
                    QuestManager.Instance.CheckAllQuestCondition(QUEST_CONDITION.QT_SOLDIER_LEVEL_AMOUNT, Packet.m_nSoldierIndex, Packet.m_nSoldierLevel);

                // The building is reset only after the soldier and building data are stored.
                ClearUpgrade();

                if (IsViewingThis())
                {
                    _UpgradeView.EndUpgrade();
                    _UpgradeView._SoldierLevelUpDataView.OffUpgradingLock();
                }

                PjwdLogUtility.Soldier_LevelUp_End(0, Packet.m_nSoldierIndex, PrevSoldierLevel, Packet.m_nSoldierLevel, "0");
            }

            if (recv.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK")
            {
                // A refusal is not asked again every frame: IsCompleteRequested stays set until
                // the next level-up starts.
                WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK Packet = (WD_ProtocolTown.GSC_SOLDIER_LEVELUP_COMPLETE_NAK)protocol;

                if (TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(Packet.m_wErrorCode, "WD_ProtocolTown");
            }
        };

        Delegate_Error = (Exception error) => {
            // A lost request clears the flag, so Update2 tries again on the next frame while the
            // level-up is still due.
            IsCompleteRequested = false;
        };

        AsyncSocket.Instance.AsyncProcess(Delegate_Send, Delegate_Recv, Delegate_Error);
    }
}
