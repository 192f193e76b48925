using System.Linq;
using ReaL;
using UnityEngine;
using WD_ProtocolBattle;
using Xunit;

namespace Game.Tests
{
    public class BattleJobTests
    {
        static T Entity<T>() where T : EntitySystem.Entity
        {
            return EntityMaster.Instance.UpdateEntities.ToArray().OfType<T>().FirstOrDefault(e => e.GetType() == typeof(T));
        }

        // From the town, as a player would: the town's battle button, the world map, chapter 1, stage
        // 1-2, enter; the stage's battle waits for the placement.
        internal static void EnterStage1_2(TownSession s)
        {
            s.Command("BtnMessage_SearchBtn OnClick");
            s.Command("battleNoticeView GoSearch");
            s.Command("_SearchViewController InvokeCallPVEMenu");
            s.Command("Chapter_1 OnClick");
            s.Command("Stage_1_2 OnClicEnterStage");
            s.Command("Popup_Enter OnClick_EnterStage");
            Assert.True(s.Until(() => NewBattleMaster.Instance != null && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange, 3000));
        }

        // A PvE stage battle started from the town as a player would: the town's battle button,
        // the world map, chapter 1, stage 1-2, enter; soldiers and the team's hero placed by taps on
        // the field; the battle simulated until the stage's buildings (an arrow tower and the city
        // hall) fall; the result request, the result screen and its way back to the town's world
        // map, where the next stage is 2-1 (1-2 ends theme 1): 3-1 beyond it stays shut, 2-1 is
        // marked and entered.
        [Fact]
        public void StageBattleFromTheTownRunsToItsResultAndBackToTown()
        {
            using (TownSession s = TownSession.InTown())
            {
                EnterStage1_2(s);
                Assert.Equal(2, TownSession.Received<CBS_STAGE_JOIN_REQ>().Single().m_nStageIndex);
                Assert.Equal(new[] { 10101, 11001 }, EntityMaster.Instance.UpdateBuildings.ToArray().Select(b => b.TableIndex).OrderBy(i => i));

                s.Command("101 OnClick");
                s.Command("tap 640 150");
                s.Frames(3);
                s.Command("tap 600 150");
                s.Frames(3);
                s.Command("LeaderItem OnClick");
                s.Command("tap 680 150");
                s.Frames(3);
                s.Command("NewBattleUI_BattleSetting OnClickBattleStart");
                s.Command("NewBattleUI_SoldierWarnningMsg OnClickBtnOK");
                Assert.True(s.Until(() => NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle, 300));
                CBS_STAGE_END_ARRANGE_REQ arrange = TownSession.Received<CBS_STAGE_END_ARRANGE_REQ>().Single();
                Assert.Equal(2, arrange.m_kSoldierList.elementVector.Count);
                Assert.Equal(2001L, arrange.m_kHeroList.elementVector.Single().m_nHeroUniqueKey);

                // The tower's arrows land on the hero for the formula's damage each.
                HeroUnit hero = Entity<HeroUnit>();
                DefenceBuilding tower = Entity<DefenceBuilding>();
                float arrow = BattleFormula.GetAtkPoint(tower, hero, tower.BaseSkill);
                Assert.True(arrow > 0f);
                Assert.True(s.Until(() => hero.GetCurHP() < hero.GetMaxHP(), 3000));
                Assert.Equal(hero.GetMaxHP() - (int)arrow, hero.GetCurHP());

                Assert.True(s.Until(() => TownSession.Received<CBS_STAGE_BATTLE_RESULT_REQ>().Count > 0, 6000));
                Assert.Equal(100, TownSession.Received<CBS_STAGE_BATTLE_RESULT_REQ>().Single().m_nDestroyRate);
                Assert.False(tower.IsAlive());
                Assert.True(s.Until(() => NewBattleUI_Result.Instance.IsBattleEnded, 1000));
                Assert.Equal(2, UserDataManager.Instance.GetUserData().m_nEasyStageIndex);

                s.Command("NewBattleUI_Result OnClickGoToWorldmap");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && WorldMapUIViewController.Instance != null && WorldMapUIViewController.Instance.gameObject.activeInHierarchy
                    && UserDataManager.Instance.MyBuildingList != null, 3000));
                Assert.Equal(new[] { "Town", "Loading", "NewBattle", "Loading", "Town" }, s.Scenes.Skip(3));
                Assert.True(UserDataManager.Instance.MyBuildingList.Compare(TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_NTF>().Single().m_UserBuildingList));

                StageEnterUIViewController popup = WorldMapUIViewController.Instance.Popup_Enter;
                s.Command("Chapter_3 OnClick");
                s.Command("Stage_3_1 OnClicEnterStage");
                Assert.False(popup.ImageBtn_EnterStage.isEnabled);
                s.Command("Chapter_2 OnClick");
                Assert.Equal(Color.green, GameObject.Find("Stage_2_1").GetComponent<StageUIView>().Btn_Stage.target.color);
                s.Command("Stage_2_1 OnClicEnterStage");
                Assert.True(popup.ImageBtn_EnterStage.isEnabled);
                s.Command("Popup_Enter OnClick_EnterStage");
                Assert.True(s.Until(() => NewBattleMaster.Instance != null && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange, 3000));
                Assert.Equal(new short[] { 2, 3 }, TownSession.Received<CBS_STAGE_JOIN_REQ>().Select(r => r.m_nStageIndex));
                // Looked up by theme and number, 2-1 is that easy stage's index, not a normal table's miss.
                Assert.Equal(3, TableManager.GetStageIndexByThemeAndNumber(2, 1));
            }
        }

        // In a PvE stage fought without the leader, the first tap on the rent-hero cell summons the
        // stage's first system helper (WD_HeroFriend): the summon request names it and its hero joins
        // the attackers; the helper is then rented and the cell's tap summons no second one.
        [Fact]
        public void RentHeroCellsFirstTapSummonsTheSystemHelper()
        {
            using (TownSession s = TownSession.InTown())
            {
                EnterStage1_2(s);
                s.Command("101 OnClick");
                s.Command("tap 640 150");
                s.Frames(3);
                s.Command("NewBattleUI_BattleSetting OnClickBattleStart");
                s.Command("NewBattleUI_SoldierWarnningMsg OnClickBtnOK");
                Assert.True(s.Until(() => NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle, 300));
                Assert.Null(Entity<HeroUnit>());

                s.Command("Check_RentHeroInfo OnClick");
                Assert.True(s.Until(() => Entity<HeroUnit>() != null, 300));
                Assert.Equal(1, TownSession.Received<CBS_SUMMON_SYSTEM_HERO_REQ>().Single().m_byIndex);
                Assert.Equal(TeamType.Attacker, Entity<HeroUnit>().Team);
                Assert.Equal(1001, NetBattleData.Instance.RentedHeroIndex);
                Assert.Equal(1, UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_1);
                s.Command("Check_RentHeroInfo OnClick");
                s.Frames(30);
                Assert.Single(TownSession.Received<CBS_SUMMON_SYSTEM_HERO_REQ>());
            }
        }

        // The battle log's row of a battle: its replay played to its end, the replay-again button shown.
        static void ReplayToItsEnd(TownSession s, BattleMsgListItemView row)
        {
            s.Command(Start.Program.PathOf(row.ReplayBtn.transform) + " OnClick");
            Assert.True(s.Until(() => NewBattleMaster.Instance != null && NetBattleData.Instance.IsReplayMode && EntityMaster.Instance.GetMaxServerFrame() > 0
                && EntityMaster.Instance.CurrentFrame == EntityMaster.Instance.GetMaxServerFrame() && BattleReplayUIViewController.Instance.Btn_ReplayAgain.activeSelf, 30000));
            Assert.Equal(new[] { "Town", "Loading", "NewBattle" }, s.Scenes.Skip(s.Scenes.Count - 3));
        }

        // A message on a connection of the test's own, framed as the client frames it.
        static void Write(System.Net.Sockets.NetworkStream stream, Protocol message)
        {
            Packet packet = new Packet();
            message.WritePacket(packet);
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }

        // The raid's battle scene has loaded and waits for the attacker (the relay's first state).
        static void InRaid(TownSession s, string defender)
        {
            Assert.True(s.Until(() => NewBattleMaster.Instance != null && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Wait
                && TownSession.Sent<SBC_PVP_STATE_WAIT_NTF>().Count > 0, 3000));
            Assert.Equal(defender, NetBattleData.Instance.m_DefenderInfo.m_szUserNick);
            Assert.True(NetBattleData.Instance.IsAttacker);
        }

        // A live raid as the attacker. A named target already in battle is refused first (the
        // console's attack line). Then the match from the battle menu: its fight money, the
        // invasion; the relay's states, each on a turn of its own, as the player starts the arrange
        // (placing soldiers and the hero where the arrange view lands) and the battle; the defender,
        // online, joins and its pop-up shows (the states and turns go to it too); the emoticons
        // the player sends from the popup (a sprite, then a talk one: no second one while its open
        // button waits) show in the attacker's bubble, and they and the hero's auto mode the player
        // sets come back in a turn; the turns until the result, the storehouse's plunder, and the
        // result's gold, the result screen after the pop-up; the new battle-log row is the raid's own (a number above the login's, its
        // recording, the soldiers and hero placed); back to town, where the raid's replay from the
        // battle log plays to its end.
        [Fact]
        public void RaidFromTheBattleMenuRunsOnTheRelaysTurnsToItsResult()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("GamePlayViewController OnConsoleWindow");
                s.Command("ConsoleMessage OnSelect true");
                s.Command("ConsoleMessage OnInput attack Defender2");
                s.Command("GamePlayViewController SendConsoleMessage");
                Assert.True(s.Until(() => TownSession.Sent<SBC_INVASION_NAK>().Count == 1, 300));
                Assert.Equal("Defender2", TownSession.Received<CBS_INVASION_REQ>().Single().m_DefenderID);
                s.Frames(30);
                Assert.Equal("Town", Application.loadedLevelName);
                Assert.Empty(TownSession.Sent<SBC_INVASION_NTF>());

                // Defender1 is online (a connection of its own, read and dropped) when the match finds it.
                System.Net.Sockets.NetworkStream defender = new System.Net.Sockets.TcpClient("127.0.0.1", Start.Program.Server.Port).GetStream();
                defender.CopyToAsync(System.IO.Stream.Null);
                Write(defender, new WD_ProtocolAuth.CGS_USER_LOGIN_REQ { m_szPID = "defender1" });
                s.Command("BtnMessage_SearchBtn OnClick");
                s.Command("_SearchViewController OnClickDoBattle");
                InRaid(s, "Defender1");
                Assert.Single(TownSession.Received<CBS_REGISTER_PVP_MATCH_REQ>());
                Assert.Equal(4900, UserDataManager.Instance.GetGold());

                s.Command("NewBattleUI_BattleSetting OnClickStartArrangeUnit");
                Assert.True(s.Until(() => NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange, 1000));
                // The arrange view: the camera pans to the landing place at the map's edge.
                Assert.True(s.Until(() => Camera.main.transform.position.z < -63f, 1000));
                s.Command("101 OnClick");
                s.Command("tap 640 360");
                s.Frames(3);
                s.Command("tap 600 360");
                s.Frames(3);
                s.Command("LeaderItem OnClick");
                s.Command("tap 680 360");
                s.Frames(3);
                s.Command("NewBattleUI_BattleSetting OnClickBattleStart");
                s.Command("NewBattleUI_SoldierWarnningMsg OnClickBtnOK");
                Assert.True(s.Until(() => NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle, 3000));
                SBC_PVP_STATE_START_EFFECT_NTF start = TownSession.Sent<SBC_PVP_STATE_START_EFFECT_NTF>().Distinct().Single();
                Assert.Equal(2, start.m_kSoldierList.elementVector.Count);
                Assert.Equal(2001L, start.m_kHeroList.elementVector.Single().m_nHeroUniqueKey);
                // The defender joins: its pop-up shows, and ends before the result.
                Write(defender, new CBS_PVP_JOIN_BATTLE_REQ { m_bFlag = 1 });
                Assert.True(s.Until(() => NewBattleUI_InBattle.Instance.Ctrl_HeroDeathEffect.gameObject.activeSelf, 300));

                BattleEmoticonView bubble = BattleEmoticonUIViewController.Instance.View_Attacker;
                s.Command("Btn_OpenEmoticonAttacker OnClick");
                s.Command("Emoticon_1 OnClick");
                Assert.True(s.Until(() => bubble.Sprite_Emoticon.gameObject.activeSelf, 3000));
                Assert.Equal("Emoticon_Smile", bubble.Sprite_Emoticon.spriteName);
                s.Command("Btn_OpenEmoticonAttacker OnClick");
                Assert.False(BattleEmoticonUIViewController.Instance.IsOpen);
                Assert.True(s.Until(() => BattleEmoticonUIViewController.Instance.Btn_OpenEmoticonAttacker.activeSelf, 3000));
                s.Command("Btn_OpenEmoticonAttacker OnClick");
                s.Command("Tab_Talk OnClick");
                s.Command("Emoticon_3 OnClick");
                Assert.True(s.Until(() => bubble.Label_Emoticon.text != "", 3000));
                Assert.Contains(bubble.Label_Emoticon.text, new[] { "Well played!", "Good game!" });

                s.Command("NewBattleUI_InBattle OnClickAttackerAutoMode Check_AttackerAuto");
                Assert.True(s.Until(() => TownSession.Received<CBS_PVP_BATTLE_RESULT_REQ>().Count > 0, 60000));
                CBS_PVP_BATTLE_RESULT_REQ sent = TownSession.Received<CBS_PVP_BATTLE_RESULT_REQ>().Single();
                Assert.Equal(100, sent.m_nDestroyRate);
                Assert.InRange(sent.m_kAttackerInfo.m_nPlunderableGold, 1, 400);
                Assert.InRange(sent.m_kAttackerInfo.m_nPlunderableManaStone, 1, 200);
                Assert.True(s.Until(() => NewBattleUI_Result.Instance.IsBattleEnded && UserDataManager.Instance.GetGold() == 5300, 3000));

                // The states' turns rise one at a time at least, the turns run 1, 2, 3 ... to the
                // result's, and the emoticons and the auto mode came back in one of them each.
                int[] states = TownSession.Sent<Protocol>().Distinct().Where(m => m.GetType().Name.StartsWith("SBC_PVP_STATE_"))
                    .Select(m => (int)m.GetType().GetField("m_nTickTime").GetValue(m)).ToArray();
                Assert.Equal(4, states.Length);
                Assert.Equal(states.OrderBy(t => t).Distinct(), states);
                short end = TownSession.Sent<SBC_PVP_BATTLE_RESULT_ACK>().Single().kBattleResultInfo.m_nTickTime;
                Assert.True(s.Until(() => TownSession.Sent<SBC_PVP_TURN_DATA_NTF>().Last().m_TurnData.m_nTurnSeq == end, 3000));
                int[] turns = TownSession.Sent<SBC_PVP_TURN_DATA_NTF>().Distinct().Select(t => t.m_TurnData.m_nTurnSeq).ToArray();
                Assert.Equal(Enumerable.Range(1, end), turns);
                Assert.Equal(3, TownSession.Received<CBS_PVP_USER_CONTROL_REQ>().Count);
                foreach (CBS_PVP_USER_CONTROL_REQ control in TownSession.Received<CBS_PVP_USER_CONTROL_REQ>())
                    Assert.Single(TownSession.Sent<SBC_PVP_TURN_DATA_NTF>().Distinct(), t => t.m_TurnData.BattleTurnDataList.elementVector.Any(e => e.m_kTurnInfo.elementVector.SequenceEqual(control.m_TurnUserData.m_kTurnInfo.elementVector)));
                WD_Struct.BattleHistoryInfo row = UserDataManager.Instance.MyBattleHistoryList.elementVector.Last();
                Assert.Equal(3L, row.m_nBattleNumber);
                Assert.EndsWith("/Replay/3.txt", row.m_szURL);
                Assert.Equal(new[] { 101, 1, 2 }, row.m_SoldierList.elementVector.SelectMany(u => new[] { u.m_nIndex, u.m_nLevel, u.m_nCount }));
                Assert.Equal(1001, row.m_HeroList.elementVector.Single().m_nIndex);
                string replays = Start.Program.Server.Battles.Replays[0];
                Assert.True(s.Until(() => System.IO.File.Exists(System.IO.Path.Combine(replays, "3.txt")), 300));
                Assert.False(System.IO.File.Exists(System.IO.Path.Combine(replays, "1.txt")));

                s.Command("NewBattleUI_Result OnClickGoToTown");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));
                Assert.Equal(5300, UserDataManager.Instance.GetGold());

                // The raid's replay, in the session of the raid, plays to its end.
                s.Command("Btn_BT_MessageBox OnClick");
                s.Frames(2);
                s.Command("MessageBoxViewController OpenBattleMsgUI TapList0");
                ReplayToItsEnd(s, MessageBoxViewController.Instance.BattleMsgListGrid.GetComponentsInChildren<BattleMsgListItemView>().Single(r => r._BattleHistoryInfo.m_nBattleNumber == 3));
                Assert.Equal("Defender1", NetBattleData.Instance.m_DefenderInfo.m_szUserNick);
            }
        }

        // The raids on a named target, from the target attack window, and the revenge on the
        // raider of a battle-log row, each to its battle's wait and back to town.
        [Fact]
        public void NamedTargetAndRevengeRaidsReachTheirBattles()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_TargetAttack OnClick");
                s.Command("UIInput_UserNameSearch OnSelect true");
                s.Command("UIInput_UserNameSearch OnInput Defender1");
                s.Command("TargetAttackView CheckUser");
                s.Command("TargetAttackView SendAttackMessage");
                InRaid(s, "Defender1");
                Assert.Equal("Defender1", TownSession.Received<CBS_INVASION_REQ>().Single().m_DefenderID);
                s.Command("NewBattleUI_Base _OnExit");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));

                s.Command("Btn_BT_MessageBox OnClick");
                s.Frames(2);
                BattleMsgListItemView raid = MessageBoxViewController.Instance.BattleMsg_Defence_ListGrid.GetComponentsInChildren<BattleMsgListItemView>().Single();
                s.Command(Start.Program.PathOf(raid.RevengeBtn.transform) + " OnClick");
                InRaid(s, "Raider1");
                WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ revenge = TownSession.Received<WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ>().Single();
                Assert.Equal(2L, revenge.m_nBattleNumber);
                Assert.Equal("Raider1", revenge.m_szTargetNick);
                Assert.Equal(1, UserDataManager.Instance.MyBattleHistoryList.elementVector.Single(h => h.m_nBattleNumber == 2).m_bIsRevenge);
                s.Command("NewBattleUI_Base _OnExit");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));
            }
        }

        // The defender of a raid: the relay raids defender1's town with the raid it recorded (the
        // one on Defender1 that the replay holds) when the game checks for a battle at login; the
        // board tells the state; joining is refused while another view is open, then from the town
        // the battle loads, catches up with the raid's turns and ends with the defender's result,
        // the gold left in the storehouse, the raid in the history once; back in town, the defence
        // tab's row of the raid replays it to its end.
        [Fact]
        public void DefenderJoinsTheRaidOnTheTownAndSeesItsResult()
        {
            using (TownSession s = TownSession.InTown("defender1"))
            {
                Assert.Equal(1, UserDataManager.Instance.Existed);
                Assert.Equal("Player1", UserDataManager.Instance.PvPUserNick);
                Assert.True(s.Until(() => TownSession.Sent<SBC_PVP_BATTLE_STATE_NTF>().Count > 0, 300));
                Assert.NotEmpty(TownSession.Received<CBC_PVP_BATTLE_STATE_REQ>());

                s.Command("Btn_Setting OnClick");
                s.Command("DefenceBattle ClickGoToDefenceBattle");
                s.Frames(10);
                Assert.Empty(TownSession.Received<CBS_BATTLE_LOAD_COMPLETE_REQ>());
                s.Command("Btn_TownMenu OnClick");
                s.Command("DefenceBattle ClickGoToDefenceBattle");
                Assert.True(s.Until(() => NewBattleMaster.Instance != null && TownSession.Sent<SBC_PVP_JOIN_BATTLE_ACK>().Count > 0, 3000));
                Assert.False(NetBattleData.Instance.IsAttacker);
                Assert.Single(TownSession.Received<CBS_PVP_JOIN_BATTLE_REQ>());
                Assert.Single(TownSession.Sent<SBC_PVP_JOIN_BATTLE_ACK>());

                Assert.True(s.Until(() => NewBattleUI_Result.Instance.IsBattleEnded && UserDataManager.Instance.Existed == 0, 100000));
                SBC_PVP_BATTLE_RESULT_NTF result = TownSession.Sent<SBC_PVP_BATTLE_RESULT_NTF>().Single();
                Assert.Equal(1600, UserDataManager.Instance.GetGold());
                Assert.True(s.Until(() => TownSession.Sent<SBC_PVP_TURN_DATA_NTF>().Last().m_TurnData.m_nTurnSeq == result.kBattleResultInfo.m_nTickTime, 100));
                Assert.Equal(result.kBattleResultInfo.m_nTickTime, EntityMaster.Instance.GetMaxServerFrame());
                Assert.Single(UserDataManager.Instance.MyBattleHistoryList.elementVector, h => h.m_nBattleNumber == 1);
                Assert.Equal("Player1", UserDataManager.Instance.MyBattleHistoryList.elementVector.Single(h => h.m_nBattleNumber == 1).m_szAttackerNick);
                s.Command("NewBattleUI_Result OnClickGoToTown");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));

                // The battle log's defence tab holds the raid once; its replay, after the raid in the
                // same session, plays to its end.
                s.Command("Btn_BT_MessageBox OnClick");
                s.Frames(2);
                ReplayToItsEnd(s, MessageBoxViewController.Instance.BattleMsg_Defence_ListGrid.GetComponentsInChildren<BattleMsgListItemView>().Single());
                Assert.Equal("Defender1", NetBattleData.Instance.m_DefenderInfo.m_szUserNick);
            }
        }

        // The battle log from the town's button: the login's battles in their tabs (the defence
        // row has no replay but a revenge, the attack row a replay), each row's detail; the replay of the raid the relay
        // recorded, fetched from the patch server and played to its end, played again from its
        // replay-again button and stopped with its stop button (the question's close keeps it
        // playing, its OK leaves it for the town before its end).
        [Fact]
        public void BattleLogListsTheLoginsBattlesAndPlaysTheRecordedReplay()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_MessageBox OnClick");
                s.Frames(2);
                MessageBoxViewController box = MessageBoxViewController.Instance;
                BattleMsgListItemView defended = box.BattleMsg_Defence_ListGrid.GetComponentsInChildren<BattleMsgListItemView>().Single();
                Assert.Equal("Raider1", defended.UserName.text);
                Assert.False(defended.ReplayBtn.gameObject.activeSelf);
                Assert.True(defended.RevengeBtn.gameObject.activeSelf);
                // A row's detail: the opponent, the result and the units the battle took (a slot for each kind, blanks up to the slots' number).
                BattleDetailLogWindowView detail = box._BattleDetailLogWindowView;
                s.Command(Start.Program.PathOf(defended.LogBtn.transform) + " OnClick");
                Assert.Equal("Raider1", detail.UserNameLabel.text);
                Assert.Equal("Defended", detail.WinOrDefeatLabel.text);
                Assert.Equal("*5", detail.EnterSoldierListGrid.transform.Find("101").GetComponent<BattleDetailSoldierListItemView>().Soldier_Count.text);
                s.Command("_BattleDetailLogWindowView CloseBattleDetailWindow");
                s.Frames(1);

                s.Command("MessageBoxViewController OpenBattleMsgUI TapList0");
                BattleMsgListItemView attacked = box.BattleMsgListGrid.GetComponentsInChildren<BattleMsgListItemView>().Single();
                Assert.Equal("Defender1", attacked.UserName.text);
                s.Command(Start.Program.PathOf(attacked.LogBtn.transform) + " OnClick");
                Assert.Equal("Battle won", detail.Label_Title.text);
                Assert.Equal("Victory", detail.WinOrDefeatLabel.text);
                Assert.Equal(8, detail.EnterSoldierListGrid.transform.childCount);
                Assert.Equal(new[] { "1001", "99999", "99999" }, detail.EnterHeroListGrid.GetComponentsInChildren<BattleDetailHeroListItemView>().Select(h => h.name));
                Assert.Equal("1", detail.EnterHeroListGrid.transform.Find("1001").GetComponent<BattleDetailHeroListItemView>().Hero_Level.text);
                Assert.True(attacked.ReplayBtn.gameObject.activeInHierarchy);
                ReplayToItsEnd(s, attacked);
                Assert.Equal("Defender1", NetBattleData.Instance.m_DefenderInfo.m_szUserNick);
                Assert.DoesNotContain(EntityMaster.Instance.UpdateBuildings.ToArray(), b => b.IsAlive());
                // Replay again: the replay starts over (its button hidden until its end) and plays to its end once more.
                s.Command("Btn_ReplayAgain OnClick");
                Assert.True(s.Until(() => s.Scenes.Count(n => n == "NewBattle") == 2 && NewBattleMaster.Instance != null
                    && EntityMaster.Instance.CurrentFrame > 0 && EntityMaster.Instance.CurrentFrame < EntityMaster.Instance.GetMaxServerFrame(), 3000));
                Assert.False(BattleReplayUIViewController.Instance.Btn_ReplayAgain.activeSelf);
                s.Command("Btn_StopReplay OnClick");
                s.Command("CommonPopupView OnClickCloseButton");
                int frame = EntityMaster.Instance.CurrentFrame;
                Assert.True(s.Until(() => EntityMaster.Instance.CurrentFrame > frame, 300));
                s.Command("Btn_StopReplay OnClick");
                Assert.True(EntityMaster.Instance.CurrentFrame < EntityMaster.Instance.GetMaxServerFrame());
                s.Command("CommonPopupView OnClickOKButton");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 300));
            }
        }

        // A defence stage from the battle menu (warden's town: a city hall, an arrow tower and a storehouse):
        // the floors of the sheet, the second locked until the first is cleared; the join spends a
        // ticket; the stage's raider comes at the town, the tower brings it down, and the result
        // request reports the kills; back to warden's own town.
        [Fact]
        public void DefenceStageFromTheBattleMenuIsHeldToItsResult()
        {
            using (TownSession s = TownSession.InTown("warden"))
            {
                s.Command("BtnMessage_SearchBtn OnClick");
                s.Command("_SearchViewController InvokeCallDefenceBattleMenu");
                DefenceBatttleUIView floors = Object.FindObjectOfType<DefenceBattleViewController>()._DefenceBatttleUIView;
                Assert.Equal("Floor 1", floors.Label_StageName.text);
                Assert.True(floors.Btn_StartBattle.gameObject.activeSelf && floors.Btn_StartBattle.isEnabled);
                s.Command("MenuDefenceBattle(Clone) MoveRight");
                Assert.Equal("Floor 2", floors.Label_StageName.text);
                Assert.False(floors.Btn_StartBattle.gameObject.activeSelf);
                Assert.True(floors.Btn_StartBattle_NotYet.gameObject.activeSelf);
                s.Command("MenuDefenceBattle(Clone) MoveLeft");
                s.Command("MenuDefenceBattle(Clone) DefenceBattleStart");

                Assert.True(s.Until(() => NewBattleMaster.Instance != null && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle, 3000));
                Assert.Equal(1001, TownSession.Received<CBS_DEFENCE_STAGE_JOIN_REQ>().Single().m_nDefenceStageIndex);
                Assert.Equal(2, UserDataManager.Instance.MyCommunityInfo.m_nDefenceStageKeyCount);
                Assert.Equal("Border Raiders", NetBattleData.Instance.m_AttackerInfo.m_szUserNick);
                Assert.Equal(TeamType.Attacker, Entity<SoldierUnit>().Team);

                Assert.True(s.Until(() => TownSession.Received<CBS_DEFENCE_STAGE_RESULT_REQ>().Count > 0, 6000));
                Assert.Equal(100, TownSession.Received<CBS_DEFENCE_STAGE_RESULT_REQ>().Single().m_nKillRate);
                Assert.True(Entity<DefenceBuilding>().IsAlive());
                Assert.True(s.Until(() => NewBattleUI_Result.Instance == null || NewBattleUI_Result.Instance.IsBattleEnded, 3000));
                if (NewBattleUI_Result.Instance != null)
                    s.Command("NewBattleUI_Result OnClickGoToTown");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));
                Assert.True(s.Until(() => TownSession.Building<DefaultBuilding>(3702) != null, 3000));
                Assert.Equal(new long[] { 3701, 3702, 3703 }, UserDataManager.Instance.MyBuildingList.elementVector.Select(b => b.m_nBuildingDBKey));
            }
        }

        // Guild war from the battle menu (guilder): the war's state, the enemy guild and its camps
        // from the server; the camp under another member's attack cannot be attacked, the other is:
        // the join, the hero placed, the start, the camp's buildings with the server's HP, the
        // battle to the camp's fall, the result's gold and honour, and back to town.
        [Fact]
        public void GuildWarAttackOnACampRunsToItsResult()
        {
            using (TownSession s = TownSession.InTown("guilder"))
            {
                s.Command("BtnMessage_SearchBtn OnClick");
                s.Command("_SearchViewController InvokeCallGuildWarMenu");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK>().Count > 0, 300));
                s.Frames(3);
                Guild_GuildWar war = Object.FindObjectOfType<Guild_GuildWar>();
                Assert.Equal("Guild2", war.Label_EnemyGuildName.text);
                Assert.True(war.Btn_GuildBattleStart.isEnabled);
                s.Command("_Guild_GuildWar OpenEnemyGuildCamp");
                Guild_EnemyCampView camps = Object.FindObjectOfType<Guild_EnemyCampView>();
                Assert.Equal(new[] { 1, 2 }, camps.Btn_Camps.Select(c => c.BtnIndex));
                s.Command("_Guild_GuildWar SelectEnemyCamp Btn_Camps1");
                Assert.Equal("South Camp", camps.Label_DetailStageName.text);
                Assert.False(camps.Btn_DetailAttack.isEnabled);
                s.Command("_Guild_GuildWar SelectEnemyCamp Btn_Camps0");
                Assert.Equal("North Camp", camps.Label_DetailStageName.text);
                Assert.True(camps.Btn_DetailAttack.isEnabled);
                s.Command("_Guild_GuildWar AttackCamp");

                Assert.True(s.Until(() => NewBattleMaster.Instance != null && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange, 3000));
                Assert.Equal(1, TownSession.Received<WD_ProtocolGuild.CGS_GUILDBATTLE_JOIN_REQ>().Single().m_nStageIndex);
                Assert.Equal(100, Entity<CityHallBuilding>().GetCurHP());
                s.Command("LeaderItem OnClick");
                s.Command("tap 640 150");
                s.Frames(3);
                s.Command("NewBattleUI_BattleSetting OnClickBattleStart");
                s.Command("NewBattleUI_SoldierWarnningMsg OnClickBtnOK");
                Assert.True(s.Until(() => NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle, 3000));
                Assert.Equal(2201L, TownSession.Received<WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ>().Single().m_kHeroList.elementVector.Single().m_nHeroUniqueKey);

                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ>().Count > 0, 6000));
                Assert.Equal(100f, TownSession.Received<WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ>().Single().m_fDestroyRate);
                Assert.True(s.Until(() => NewBattleUI_Result.Instance.IsBattleEnded, 3000));
                Assert.Equal(5100, UserDataManager.Instance.GetGold());
                Assert.Equal(1010, UserDataManager.Instance.GetHonor());
                s.Command("NewBattleUI_Result OnClickGoToTown");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));
            }
        }
    }
}
