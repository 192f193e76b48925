/*
 * Applies the server's battle notifications to the client's shared singletons: NetBattleData,
 * DefenceBattleBoard, EntityMaster, GlobalData and UserDataManager. An invasion notice sets up
 * each battle: it picks the local player's role and stores the loot figures. Later notices pass
 * through the same gate. Each is recorded on the board under its tick, and while the board is not
 * joined it is buffered in mNetReceivedData and the handler stops. Once joined, it updates the
 * server-frame bounds and is registered as an event. Batched turn data is split into
 * length-prefixed packets and re-dispatched through the battle parser. Result and shutdown notices
 * end the battle, with separate clean-up for town and battle scenes.
 */
using System;
using UnityEngine;
using ReaL;

/// <summary>
/// Overrides the generated handlers of ProtocolBattle_Parser; AsyncSocket is the type of the extra
/// argument each handler receives.
/// </summary>
public class WD_ProtocolBattleParser : ProtocolBattle_Parser<AsyncSocket>
{
    public PacketBuffer m_PacketBuffer = new PacketBuffer();

    // PvP State Packets
    public override void ParseSBC_INVASION_NTF(WD_ProtocolBattle.SBC_INVASION_NTF protocol, AsyncSocket arg)
    {
        // Every later step uses the board, so without one the invasion is dropped before any role
        // or battle data is touched.
        if (DefenceBattleBoard.Instance == null)
            return;

        if (GlobalData.Instance.IsTutorialPlaying == true)
        {
            MainTutorial.Instance.CloseTutorial();
        }

        if (NetBattleData.Instance.IsReplayMode == false)
        {
            // A live battle starts its server-frame counter from zero; a replay keeps its own
            // value.
            EntityMaster.Instance.SetMaxServerFrame(0);
        }

        // The role is chosen by comparing the local nickname with the attacker's nickname; any
        // mismatch, including an empty nick, takes the defender branch.
        if (UserDataManager.Instance.GetMyNick() == protocol.m_AttackerInfo.m_szUserNick)     // 공격자 정보
        {
            NetBattleData.Instance.mBattleType = eBattleType.eBattle_NetPvP;
            NetBattleData.Instance.IsAttacker = true;
            PjwdLogUtility.Battle_Search_PvP(NetBattleData.Instance.SearchGold, protocol.m_DefenderInfo.m_szUserNick);
            // SearchGold is logged together with the defender's nick and then zeroed, so the next
            // search starts from zero.
            NetBattleData.Instance.SearchGold = 0;

            NetBattleData.Instance.m_AttackerCityHallLevel = protocol.m_byAttackerCityHallLevel;
			UserDataManager.Instance.PvPPlunderableGold = protocol.m_nPlunderableGold;
			UserDataManager.Instance.PvPPlunderableManaStone = protocol.m_nPlunderableManaStone;
			UserDataManager.Instance.PvPPlunderableSoul = protocol.m_nPlunderableSoul;
            DefenceBattleBoard.Instance.IsAttacker = true;
        }
        else        // 수비자 정보
        {
            // For a live defender, earlier battle data is released (unless the current type is net
            // PvE) and the board's stored protocols are cleared. This runs before AddProtocol
            // below, so this invasion becomes the first entry, stored at tick 0.
            if (NetBattleData.Instance.IsReplayMode == false)
            {
                if (NetBattleData.Instance.IsNetPvEType() == false)
                    NetBattleData.Instance.Release();

                DefenceBattleBoard.Instance.ClearProtocols();
            }

            // A result panel left open from a previous battle is hidden, and the board is
            // reinitialised before the new one starts.
            if (DefenceBattleBoard.Instance.Obj_BattleResult.activeSelf == true)
            {
                DefenceBattleBoard.Instance.Show(false);
                DefenceBattleBoard.Instance.Initialize(false);
            }

            BattleLoadingViewController.IsReserveLeave = false;

            if (NetBattleData.Instance.IsNetPvEType() == false && NetBattleData.Instance.IsReplayMode == false)
                NetBattleData.Instance.IsAttacker = false;

            DefenceBattleBoard.Instance.IsAttacker = false;

            // Existed = 1 opens the gate in ParseSBC_PVP_BATTLE_STATE_NTF, which ignores state
            // updates while Existed is 0.
            UserDataManager.Instance.Existed = 1;

            NetBattleData.Instance.m_AttackerCityHallLevel = protocol.m_byAttackerCityHallLevel;
			UserDataManager.Instance.PvPPlunderableGold = protocol.m_nPlunderableGold;
			UserDataManager.Instance.PvPPlunderableManaStone = protocol.m_nPlunderableManaStone;
			UserDataManager.Instance.PvPPlunderableSoul = protocol.m_nPlunderableSoul;

			// On the defending side, the unusable amounts start equal to the plunderable amounts
			// from the same notice.
			UserDataManager.Instance.PvPUnusableGold = protocol.m_nPlunderableGold;
			UserDataManager.Instance.PvPUnusableMana = protocol.m_nPlunderableManaStone;
			UserDataManager.Instance.PvPUnusableSoul = protocol.m_nPlunderableSoul;

			UserDataManager.Instance.PvPUserNick = protocol.m_AttackerInfo.m_szUserNick;
			UserDataManager.Instance.PVPUserLevel = protocol.m_AttackerInfo.m_wLevel;
        }

        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.AddProtocol(protocol, 0);

            // A joined board passes the invasion to NetBattleData. Otherwise the board is shown,
            // switched to the wait-arrange state with offset 0 and no flag, and its state is
            // loaded.
            if (DefenceBattleBoard.Instance.IsJoin() == true)
            {
                NetBattleData.Instance.Process_SBC_INVASION_NTF(protocol);
            }
            else
            {
                DefenceBattleBoard.Instance.Show(true);
                DefenceBattleBoard.Instance.OnStateChange(eBattleState.eState_WaitArrange, 0, false);
                DefenceBattleBoard.Instance.LoadBattleState();
            }
        }

        if (TownMaster.Instance != null && TownMaster.Instance._BattleSituationNoticeController != null)
            TownMaster.Instance._BattleSituationNoticeController.ClearMsgList();
    }

    public override void ParseSBC_PVP_STATE_WAIT_NTF(WD_ProtocolBattle.SBC_PVP_STATE_WAIT_NTF protocol, AsyncSocket arg)
    {
        // The wait notice is dropped when mNetReceivedData already holds a protocol with the same
        // repository_id(). Only the buffered list is checked, so a wait notice that already
        // reached RegisterEvent is not detected.
        Protocol duplProcotol = NetBattleData.Instance.mNetReceivedData.Find(delegate(Protocol x)
        {
            return x.repository_id() == protocol.repository_id();
        });
        if (duplProcotol != null)
            return;

        if (DefenceBattleBoard.Instance != null)
        {
            // Same buffering pattern as the other state handlers: store on the board under the
            // tick, and if not joined, raise NetReceivedLastFrame and buffer. For example, a last
            // frame of 300 and a tick of 250 keeps 300.
            DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.m_nTickTime);
            if (DefenceBattleBoard.Instance.IsJoin() == false)
            {
                NetBattleData.Instance.NetReceivedLastFrame = Mathf.Max(NetBattleData.Instance.NetReceivedLastFrame, protocol.m_nTickTime);
                NetBattleData.Instance.mNetReceivedData.Add(protocol);
                return;
            }
        }

        // The wait-arrange start frame is taken from the server tick only for a live attacker; a
        // defender or replay leaves it unchanged.
        if (NetBattleData.Instance.IsAttacker && NetBattleData.Instance.IsReplayMode == false)
        {
            EntityMaster.Instance.WaitArrangeStartFrame = protocol.m_nTickTime;
        }

        // Live tick control runs before the max-frame check, and both run before the event is
        // registered.
        NetBattleData.Instance.DoControlLivePvPTickTime(protocol.m_nTickTime);
        NetBattleData.Instance.CheckMaxServerFrame(protocol.m_nTickTime);

        NetBattleData.Instance.RegisterEvent(protocol);
    }

    public override void ParseSBC_PVP_STATE_ARRANGE_NTF(WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NTF protocol, AsyncSocket arg)
    {
        // Unlike the other handlers, this one has no null check on DefenceBattleBoard.Instance.
        DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.m_nTickTime);

        if (DefenceBattleBoard.Instance.IsJoin() == false)
        {
            NetBattleData.Instance.NetReceivedLastFrame = Mathf.Max(NetBattleData.Instance.NetReceivedLastFrame, protocol.m_nTickTime);
            NetBattleData.Instance.mNetReceivedData.Add(protocol);

            // The arrange start time is recorded only on the buffering path; a joined board
            // receives the tick through RegisterEvent instead.
            DefenceBattleBoard.Instance.StartArrangeTime = protocol.m_nTickTime;

            return;
        }

        NetBattleData.Instance.DoControlLivePvPTickTime(protocol.m_nTickTime);
		
        NetBattleData.Instance.CheckMaxServerFrame(protocol.m_nTickTime);

        NetBattleData.Instance.RegisterEvent(protocol);
    }

    public override void ParseSBC_PVP_STATE_START_EFFECT_NTF(WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NTF protocol, AsyncSocket arg)
    {
        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.m_nTickTime);
			
            if (DefenceBattleBoard.Instance.IsJoin() == false)
            {
                NetBattleData.Instance.NetReceivedLastFrame = Mathf.Max(NetBattleData.Instance.NetReceivedLastFrame, protocol.m_nTickTime);
                NetBattleData.Instance.mNetReceivedData.Add(protocol);

                return;
            }
        }

        // The start-effect handler skips DoControlLivePvPTickTime; only the max-frame check and
        // registration follow.
        NetBattleData.Instance.CheckMaxServerFrame(protocol.m_nTickTime);

        NetBattleData.Instance.RegisterEvent(protocol);
    }

    public override void ParseSBC_PVP_STATE_BATTLE_NTF(WD_ProtocolBattle.SBC_PVP_STATE_BATTLE_NTF protocol, AsyncSocket arg)
    {
        // Cleared before the buffering test, so the flag resets even when this notice is only
        // buffered.
        NetBattleData.Instance.IsNeedToResendEndBattleAni = false;

        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.m_nTickTime);
            if (DefenceBattleBoard.Instance.IsJoin() == false)
            {
                NetBattleData.Instance.NetReceivedLastFrame = Mathf.Max(NetBattleData.Instance.NetReceivedLastFrame, protocol.m_nTickTime);
                NetBattleData.Instance.mNetReceivedData.Add(protocol);

                return;
            }
        }

        // The battle-start frame, the started flag and the elapsed-time baseline (real time since
        // startup, with elapsed reset to 0) are set together so later timing reads start from this
        // moment.
        EntityMaster.Instance.GameStartedFrame = protocol.m_nTickTime;

        GlobalData.Instance.IsBattleStarted = true;
        GlobalData.Instance.ElaspedTime = 0f;
        GlobalData.Instance.CheckElapsedTime = Time.realtimeSinceStartup;

        // The matching counter is reset once a battle actually starts.
        UserDataManager.Instance.MyCommunityInfo.m_nMatchingCount = 0;

        NetBattleData.Instance.CheckMaxServerFrame(protocol.m_nTickTime);

        NetBattleData.Instance.RegisterEvent(protocol);
    }

    public override void ParseSBC_PVP_USER_CONTROL_ACK(WD_ProtocolBattle.SBC_PVP_USER_CONTROL_ACK protocol, AsyncSocket arg)
    {
        // Only the tag is forwarded; the ack carries nothing else this handler uses.
        AdvancePvPData.Instance.RecvUserControlAck(protocol.m_nTag);
    }

    public override void ParseSBC_PVP_TURN_DATA_NTF(WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF protocol, AsyncSocket arg)
    {
        // The ping display and TurnReceivedTime are updated for every turn packet, before any
        // buffering or duplicate test.
        if (NewBattleUI_Base.Instance != null)
            NewBattleUI_Base.Instance.MyPingUpdate(false);

        NetBattleData.Instance.TurnReceivedTime = Time.realtimeSinceStartup;

        if (DefenceBattleBoard.Instance != null)
            DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.m_TurnData.m_nTurnSeq);

        // Unlike the state handlers, the max-frame check runs before the join test, so buffered
        // turns also advance it.
        if (NetBattleData.Instance != null)
            NetBattleData.Instance.CheckMaxServerFrame(protocol.m_TurnData.m_nTurnSeq);

        if (DefenceBattleBoard.Instance != null && DefenceBattleBoard.Instance.IsJoin() == false)
        {
            NetBattleData.Instance.NetReceivedLastFrame = Mathf.Max(NetBattleData.Instance.NetReceivedLastFrame, protocol.m_TurnData.m_nTurnSeq);
            NetBattleData.Instance.mNetReceivedData.Add(protocol);
			
            return;
        }

        NetBattleData.Instance.CheckChangeTimeScale(protocol.m_TurnData.m_nTurnSeq);
		
        // A second turn with a sequence already in TurnDataList is not added and is reported as a
        // network error. For example, receiving sequence 57 twice leaves one entry and triggers
        // OnNetworkErrorOccured.
        if (NetBattleData.Instance.TurnDataList.Exists(delegate (WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF x) { return x.m_TurnData.m_nTurnSeq == protocol.m_TurnData.m_nTurnSeq; }))
        {
            if (NewBattleMaster.Instance != null)
                NewBattleMaster.Instance.OnNetworkErrorOccured();
        }
        else
        {			
            NetBattleData.Instance.TurnDataList.Add(protocol);
        }
    }

    public override void ParseSBC_PVP_USER_OUT_NTF(WD_ProtocolBattle.SBC_PVP_USER_OUT_NTF protocol, AsyncSocket arg)
    {
        // A live attacker in net PvP ignores this notice entirely; only defenders, replays or
        // other battle types handle it.
        if (NetBattleData.Instance.IsAttacker && NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsReplayMode == false)
            return;

        // 타이틀을 통해 나가는 경우 (공성전이라도 수비 도중에 나가는 경우도 포함)
        UserDataManager.Instance.Existed = 0;

        // In the town scene, outside replay, the battle data is reset and the board hidden. The
        // handler returns without storing the protocol or registering an event.
        if (GlobalData.Instance.IsTownScene && NetBattleData.Instance.IsReplayMode == false)
        {
            NetBattleData.Instance.Initialize();
            NetBattleData.Instance.Release();

            NetBattleData.Instance.IsPvPEnded = true;
            GlobalData.Instance.IsAfterBattle = true;

            if (DefenceBattleBoard.Instance != null)
            {
                DefenceBattleBoard.Instance.Initialize(true);
                DefenceBattleBoard.Instance.Show(false);
            }
			
            return;
        }

        NetBattleData.Instance.IsPvPEnded = true;
        GlobalData.Instance.IsAfterBattle = true;

        // The out notice is stamped one frame past the latest server frame so it sorts after
        // everything received. For example, a max frame of 120 gives 121.
        protocol.m_nTickTime = EntityMaster.Instance.GetMaxServerFrame() + 1;
        DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.m_nTickTime);

        // IsHaveToRepairTurnData is true only for the duration of DoCheckMakeTurnData and is reset
        // straight after. The same bracket is used by the battle-result and end-turn-list
        // handlers.
        NetBattleData.Instance.IsHaveToRepairTurnData = true;
        NetBattleData.Instance.DoCheckMakeTurnData(EntityMaster.Instance.GetMaxServerFrame() + 1, arg);
        NetBattleData.Instance.IsHaveToRepairTurnData = false;

        if (DefenceBattleBoard.Instance.IsJoin() == false)
        {
            DefenceBattleBoard.Instance.Show(false);

            return;
        }

        // A live defender in the battle scene is flagged to leave through the loading view.
        if (NetBattleData.Instance.IsAttacker == false && NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsBattleScene)		
            BattleLoadingViewController.SetCheckReserveLeave();		

        NetBattleData.Instance.CheckMaxServerFrame(protocol.m_nTickTime);
        NetBattleData.Instance.RegisterEvent(protocol);
    }

    public override void ParseSBC_PVP_BATTLE_RESULT_ACK(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK protocol, AsyncSocket arg)
    {
        // The result is stored under the tick carried in kBattleResultInfo, not under a top-level
        // tick field.
        if (DefenceBattleBoard.Instance != null)
            DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.kBattleResultInfo.m_nTickTime);

        if(NewBattleMaster.Instance != null && NewBattleUI_InBattle.Instance != null)
            NewBattleUI_InBattle.Instance.DidReceivedBattleResult = true;

        NetBattleData.Instance.IsPvPEnded = true;
        GlobalData.Instance.IsAfterBattle = true;

        NetBattleData.Instance.CheckChangeTimeScale(protocol.kBattleResultInfo.m_nTickTime);

        // IsCheckedQuest makes the quest update run at most once per battle, even if results
        // arrive from both the ack and the notification path.
        if (QuestManager.Instance != null && NetBattleData.Instance.IsCheckedQuest == false)
        {
            QuestManager.Instance.DoPvPBattleQuestAttacker(protocol);
            NetBattleData.Instance.IsCheckedQuest = true;
        }

        // A board that is not joined handles the whole result here, hiding the battle-notice UI,
        // resetting battle data and applying points and history, and returns without registering
        // an event. A joined board only hides the board and continues to registration.
        if (DefenceBattleBoard.Instance != null && DefenceBattleBoard.Instance.IsJoin() == false)
        {
            if (GlobalData.Instance.IsFriendTownScene)
            {
                if (FriendTownMaster.Instance != null)
                {
                    FriendTownMaster.Instance._BattleSituationNoticeController.ClearMsgList();
                    FriendTownMaster.Instance._BattleSituationNoticeController.OffUI();
                }
            }
            else
            {
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance._BattleSituationNoticeController.ClearMsgList();
                    TownMaster.Instance._BattleSituationNoticeController.OffUI();
                }
            }

            // In town, the shield check runs; elsewhere the board is hidden and reinitialised.
            if (GlobalData.Instance.IsTownScene)
            {
                if (TownMaster.Instance != null && TownMaster.Instance.TownMenuView != null)
                {
                    TownMaster.Instance.CheckNowActiveShield();
                }
            }
            else
            {
                DefenceBattleBoard.Instance.Show(false);
                DefenceBattleBoard.Instance.Initialize(true);
            }

            if (NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsReplayMode == false)
                NetBattleData.Instance.Initialize();

            if (NetBattleData.Instance.BattleBuildingList != null)
                NetBattleData.Instance.BattleBuildingList.Clear();

            UserDataManager.Instance.Existed = 0;

            // User data is read before SetUserPoint applies the new point info, and passed to
            // AssetVariance. For example, identities 11 and 22 give "AttackerIdentity[11]
            // DefenderIdentity[22]".
            WD_Struct.UserDataInfo createPoint = UserDataManager.Instance.GetUserData();
            UserDataManager.Instance.SetUserPoint(protocol.kPointInfo);
            string strAdd = "AttackerIdentity[" + protocol.m_kBattleHistory.m_nAttackerIdentity + "] DefenderIdentity[" + protocol.m_kBattleHistory.m_nDefenderIdentity + "]";
            PjwdLogUtility.AssetVariance(createPoint, SolriTroLogAsset.AssetVarianceType.BattleResult_PvPAttacker, strAdd);

            if (UserDataManager.Instance != null)
                UserDataManager.Instance.MyBattleHistoryList.elementVector.Add(protocol.m_kBattleHistory);

            // The total battle point from the result replaces the stored value, then the town view
            // is refreshed if a town exists.
            UserDataManager.Instance.SetBP(protocol.m_nTotalBattlePoint);
            if (TownMaster.Instance != null)
                TownMaster.Instance.ReflashUserDataView();

            return;
        }
        else
        {
            if (DefenceBattleBoard.Instance != null)
                DefenceBattleBoard.Instance.Show(false);
        }

        NetBattleData.Instance.CheckMaxServerFrame(protocol.kBattleResultInfo.m_nTickTime);

        NetBattleData.Instance.RegisterEvent(protocol);

        // Outside replay, two point changes are logged: one for the local player against the
        // defender, and one for the defender against the local player, each with that side's total
        // and change.
        if (NetBattleData.Instance.IsReplayMode == false)
        {
            PjwdLogUtility.ChangeBattlePoint(PjwdLogUtility.GetPlayerID(), protocol.m_szDefenderPID, protocol.m_nTotalBattlePoint, protocol.kBattleResultInfo.m_nAddBattlePoint);
            PjwdLogUtility.ChangeBattlePoint(protocol.m_szDefenderPID, PjwdLogUtility.GetPlayerID(), protocol.m_nDefenderTotalBPPoint, protocol.m_nDefenderChangedBPPoint);
        }
    }

    public override void ParseSBC_PVP_BATTLE_RESULT_NTF(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF protocol, AsyncSocket arg)
    {
        // Missing turn data up to the result tick is rebuilt first, so the turn stream is complete
        // before the result is stored and registered.
        NetBattleData.Instance.IsHaveToRepairTurnData = true;
        NetBattleData.Instance.DoCheckMakeTurnData(protocol.kBattleResultInfo.m_nTickTime, arg);
        NetBattleData.Instance.IsHaveToRepairTurnData = false;

        if (DefenceBattleBoard.Instance != null)
            DefenceBattleBoard.Instance.AddProtocol(protocol, protocol.kBattleResultInfo.m_nTickTime);

        if (NewBattleMaster.Instance != null && NewBattleUI_InBattle.Instance != null)
            NewBattleUI_InBattle.Instance.DidReceivedBattleResult = true;

        NetBattleData.Instance.IsPvPEnded = true;
        GlobalData.Instance.IsAfterBattle = true;

        NetBattleData.Instance.CheckChangeTimeScale(protocol.kBattleResultInfo.m_nTickTime);

        // The shield is replaced only when the buff index is above 0; with 0 or below, MyShield
        // keeps its current value.
        if (protocol.m_nProtectBuffIndex > 0)
        {
            WD_Struct.BuffInfo buffInfo = new WD_Struct.BuffInfo();
            buffInfo.m_nBuffIndex = protocol.m_nProtectBuffIndex;
            buffInfo.m_fRemainSec = protocol.m_nRemainSec;

            UserDataManager.Instance.MyShield = buffInfo;
        }

        // The defender-side quest hook shares IsCheckedQuest with the attacker-side hook in the
        // result ack, so only the first result processed updates quests.
        if (QuestManager.Instance != null && NetBattleData.Instance.IsCheckedQuest == false)
        {
            QuestManager.Instance.DoPvPBattleQuestDefender(protocol);
            NetBattleData.Instance.IsCheckedQuest = true;
        }

        if (DefenceBattleBoard.Instance != null && DefenceBattleBoard.Instance.IsJoin() == false)
        {
            if (GlobalData.Instance.IsFriendTownScene)
            {
                if (FriendTownMaster.Instance != null)
                {
                    FriendTownMaster.Instance._BattleSituationNoticeController.ClearMsgList();
                    FriendTownMaster.Instance._BattleSituationNoticeController.OffUI();
                }
            }
            else
            {
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance._BattleSituationNoticeController.ClearMsgList();
                    TownMaster.Instance._BattleSituationNoticeController.OffUI();
                }
            }

            if (GlobalData.Instance.IsTownScene)
            {
                // In town, resource buildings are requested again for this user's DB key, and the
                // result is shown at its tick before the shield check.
                BuildController.Instance.ReqResourceBuildingListAfterPvPBattle(UserDataManager.Instance.GetUserDBKey());
                DefenceBattleBoard.Instance.ShowBattleResult(protocol.kBattleResultInfo.m_nTickTime, protocol.kBattleResultInfo);

                if (TownMaster.Instance != null && TownMaster.Instance.TownMenuView != null)
                {
                    TownMaster.Instance.CheckNowActiveShield();
                }
            }
            else
            {
                DefenceBattleBoard.Instance.Show(false);
                DefenceBattleBoard.Instance.Initialize(true);
            }

            if (NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsReplayMode == false)
                NetBattleData.Instance.Initialize();

            if (NetBattleData.Instance.BattleBuildingList != null)
                NetBattleData.Instance.BattleBuildingList.Clear();

            UserDataManager.Instance.Existed = 0;

            WD_Struct.UserDataInfo createPoint = UserDataManager.Instance.GetUserData();
            UserDataManager.Instance.SetUserPoint(protocol.kPointInfo);
            string strAdd = "AttackerIdentity[" + protocol.m_kBattleHistory.m_nAttackerIdentity + "] DefenderIdentity[" + protocol.m_kBattleHistory.m_nDefenderIdentity + "]";
            PjwdLogUtility.AssetVariance(createPoint, SolriTroLogAsset.AssetVarianceType.BattleResult_PvPDefender, strAdd);

            if(UserDataManager.Instance != null)
                UserDataManager.Instance.MyBattleHistoryList.elementVector.Add(protocol.m_kBattleHistory);

            UserDataManager.Instance.SetBP(protocol.m_nTotalBattlePoint);
            if (TownMaster.Instance != null)
                TownMaster.Instance.ReflashUserDataView();

            return;
        }
        else
        {
            if (DefenceBattleBoard.Instance != null)
                DefenceBattleBoard.Instance.Show(false);
        }

        // 방어자가 로딩씬도중 PVP배틀메뉴를 지워버렸으면 필요함
        if (NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsBattleScene && BattleLoadingViewController.SetCheckReserveLeave() && UserDataManager.Instance != null && !UserDataManager.Instance.MyBattleHistoryList.elementVector.Exists(x => x.m_nBattleNumber == protocol.m_kBattleHistory.m_nBattleNumber))
            UserDataManager.Instance.MyBattleHistoryList.elementVector.Add(protocol.m_kBattleHistory);

        // Reached only when the board is joined or absent; the history entry above is added only
        // when no entry with the same battle number exists.
        NetBattleData.Instance.CheckMaxServerFrame(protocol.kBattleResultInfo.m_nTickTime);
        NetBattleData.Instance.RegisterEvent(protocol);
    }

    public override void ParseSBC_PVP_BATTLE_STATE_NTF(WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF protocol, AsyncSocket arg)
    {
        if (DefenceBattleBoard.Instance == null)
        {
            return;
        }

        // State updates are ignored until an invasion sets Existed to 1, and again after a
        // user-out, result or shutdown sets it back to 0.
        if (UserDataManager.Instance.Existed == 0)
		{
            return;
		}
		
        // The offset passed is current tick minus event tick. For example, 500 − 420 gives 80.
        DefenceBattleBoard.Instance.OnStateChange((eBattleState)protocol.m_nBattleState, protocol.m_nCurrentTick - protocol.m_nEventTick, true);
        DefenceBattleBoard.Instance.UpdateBattleDestroyRate(protocol.m_nDestroyRate, protocol.m_nPlunderedGold, protocol.m_nPlunderedMana, protocol.m_nPlunderedSoul);
    }

    public override void ParseSBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF(WD_ProtocolBattle.SBC_PVP_SHUTDOWN_BATTLE_SERVER_NTF protocl, AsyncSocket arg)
    {
        // Shutdown clears Existed and resets battle data unconditionally, whether or not a battle
        // was joined.
        UserDataManager.Instance.Existed = 0;

        NetBattleData.Instance.Initialize();
        NetBattleData.Instance.Release();

        NetBattleData.Instance.IsPvPEnded = true;
        GlobalData.Instance.IsAfterBattle = true;

        if (DefenceBattleBoard.Instance != null)
        {
            DefenceBattleBoard.Instance.Initialize(true);

            DefenceBattleBoard.Instance.Show(false);
        }

        // The battle-server-down handling runs only for a live net PvP battle outside both town
        // scenes.
        if (NetBattleData.Instance.IsNetPvPType() && NetBattleData.Instance.IsReplayMode == false && GlobalData.Instance.IsTownScene == false && GlobalData.Instance.IsFriendTownScene == false)
        {
            // 타운에서 날라와야 정상
            if (NewBattleMaster.Instance != null)
                NewBattleMaster.Instance.DoBattleServerDie();
        }
    }

    public override void ParseSBC_PVP_JOIN_DEFENDER_NTF(WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF protocol, AsyncSocket arg)
    {
        // Only a flag of exactly 1 counts as a join; 0 or any other value takes the leave branch
        // and sets IsDefenderJoin to false.
        if (protocol.m_bFlag == 1)
        {
            NetBattleData.Instance.IsFirstDefenderJoin = false;
            if(NewBattleMaster.Instance != null && NewBattleUI_InBattle.Instance != null)
                NewBattleUI_InBattle.Instance.OnDefenderJoin(true);

            if (NewBattleUI_Base.Instance != null)
            {
                NewBattleUI_Base.Instance.Label_RealtimeDisplay.color = new Color32(242, 134, 240, 255);
                NewBattleUI_Base.Instance.Label_RealtimeDisplay.text = "Real Time Match";
            }

            // Realtime mode is switched on only for the defender's first entry, not on a rejoin.
            if (protocol.m_bFirstEnter == 1)
                AdvancePvPData.Instance.ChangeToRealtimePvP();
        }
        else
        {
            NetBattleData.Instance.IsFirstDefenderJoin = true;
            if (NewBattleMaster.Instance != null && NewBattleUI_InBattle.Instance != null)
                NewBattleUI_InBattle.Instance.OnDefenderLeave();

            if (NewBattleUI_Base.Instance != null)
            {
                // On a defender leave, the attacker's label shows "Disconnect", while a defender's
                // label keeps the realtime text.
                if (NetBattleData.Instance.IsAttacker)
                {
                    NewBattleUI_Base.Instance.Label_RealtimeDisplay.color = new Color32(255, 10, 10, 255);
                    NewBattleUI_Base.Instance.Label_RealtimeDisplay.text = "Disconnect";
                }
                else
                {
                    NewBattleUI_Base.Instance.Label_RealtimeDisplay.color = new Color32(242, 134, 240, 255);
                    NewBattleUI_Base.Instance.Label_RealtimeDisplay.text = "Real Time Match";
                }
            }
        }

        NetBattleData.Instance.IsDefenderJoin = (protocol.m_bFlag == 1) ? true : false;
    }

    public override void ParseSBC_PVP_TURN_DATA_LIST_NTF(WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF protocol, AsyncSocket arg)
    {
        int currentPos = 0;
        // The turn list is a run of entries, each a 2-byte length followed by that many bytes of
        // one packet.
        byte[] entireData = protocol.m_szTurnData.elementVector.ToArray();

        int turnCnt = 0;

        // Encryption is switched off while the embedded packets are read and restored at the end.
        // Every exit from the loop is a break, so the restore always runs after the loop.
        Packet.SetEncrypt(Packet.EncryptType.Encrypt_None, AsyncSocket.Instance.EncryptKey);
			
        turnCnt = 0;
        // Parsing stops at m_nSize or at the end of the data, whichever comes first. For example,
        // entries of 5 and 3 bytes move currentPos from 0 to 7 to 12.
        while (currentPos < protocol.m_nSize)
        {                        
            if (currentPos + 2 > entireData.Length)
                break;

            // BitConverter reads the length in the platform's byte order; a negative length or one
            // running past the buffer ends parsing.
            short len = BitConverter.ToInt16(entireData, currentPos);            
            if (len < 0 || currentPos + 2 + len > entireData.Length)
                break;

            byte[] byData = new byte[len];
            Array.Copy(entireData, currentPos + 2, byData, 0, len);
            PacketBuffer buffer = new PacketBuffer();
            buffer.addBuffer(byData, len);

            try
            {				
                Packet packet = new Packet();
                // When readPacket fails, the entry is skipped but currentPos still advances past
                // it.
                if (buffer.readPacket(ref packet))
                {					
                    Protocol protocole = ProtocolBroker.createProtocol(packet);

                    // Each packet is re-dispatched through the battle parser with a null socket
                    // argument, so handlers reached this way, such as the user-out or result
                    // handlers, pass null on to DoCheckMakeTurnData.
                    AsyncSocket.Instance.GetBattleParser().ProtocolParse(protocole, null);

                    // A handler can set IsIgnoreTurnDataList to stop the batch; the flag is
                    // cleared and the remaining entries are discarded.
                    if (NetBattleData.Instance.IsIgnoreTurnDataList)
                    {
                        NetBattleData.Instance.IsIgnoreTurnDataList = false;
                        break;
                    }

                    turnCnt++;		
                }
            }
            catch (Exception)
            {
                // Any exception from building or parsing a packet ends the batch; entries already
                // dispatched stay applied.
                break;
            }

            currentPos += len + 2;
        }		

        Packet.SetEncrypt(AsyncSocket.Instance.mEncryptType, AsyncSocket.Instance.EncryptKey);		
    }

    public override void ParseSBC_PVP_START_TURN_DATA_LIST_NTF(WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF protocol, AsyncSocket arg)
    {
        // Only sets the repair flag; ParseSBC_PVP_END_TURN_DATA_LIST_NTF clears it after
        // rebuilding.
        NetBattleData.Instance.IsHaveToRepairTurnData = true;
    }

    public override void ParseSBC_PVP_END_TURN_DATA_LIST_NTF(WD_ProtocolBattle.SBC_PVP_END_TURN_DATA_LIST_NTF protocol, AsyncSocket arg)
    {
        NetBattleData.Instance.IsHaveToRepairTurnData = true;
        // The rebuild target is one past the last sequence in the batch. For example, an end
        // sequence of 40 rebuilds up to 41.
        NetBattleData.Instance.DoCheckMakeTurnData(protocol.m_nEndSeq + 1, arg);
        NetBattleData.Instance.IsHaveToRepairTurnData = false;
    }

    public override void ParseSBC_PVP_BATTLE_MSG_NTF(WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF protocol, AsyncSocket arg)
    {
        // Battle messages are shown on the board in both town scenes and dropped in the battle
        // scene.
        if (GlobalData.Instance.IsFriendTownScene)
        {
            // No Battle Object
            DefenceBattleBoard.Instance.OnRecvPvPBattleMsg(protocol.m_eType, protocol.m_EntityIdx, protocol.m_EntityLv);
            return;
        }
        else if(GlobalData.Instance.IsBattleScene)
        {
            return;
        }
        else
        {
            DefenceBattleBoard.Instance.OnRecvPvPBattleMsg(protocol.m_eType, protocol.m_EntityIdx, protocol.m_EntityLv);
            return;
        }
    }

    public override void ParseSBC_PVP_SEND_PNS_DEFENDER_NTF(WD_ProtocolBattle.SBC_PVP_SEND_PNS_DEFENDER_NTF protocol, AsyncSocket arg)
    {
        // Only the attacker sends the push notification. The byte from the packet is cast to
        // eRegionCode to pick the invasion message text for the defender's PID.
        if (NetBattleData.Instance.IsAttacker == true)
        {
            eRegionCode lang = (eRegionCode)protocol.m_byLanguageType;
            SolriTroSDKManager.Instance.SendPNSToOther(protocol.m_szPID,  CDNString.Instance.GetInvasionMsg(lang));
        }
    }
}
