/*
 * Tests QuestManager directly, without the town scene: the constructor registers quest base and
 * condition rows and a level 8 user; each test loads a login-style quest list and then drives the
 * manager. Counting tests call CheckAllQuestCondition or change user data, and collect the
 * onCompleteQuest callbacks in order. Reward tests start a local GameServer that plays canned
 * replies from a JSON file, point the network client prefab at it, and wait with RunUntil for the
 * onRewardedQuest or onRewardedChallenge callbacks. Dispose stops any server a test started before
 * the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using WD_Define;
using WD_Struct;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Quests (job J.38): the quest manager counts what the player does against the quest
    /// condition rows and asks the server for the reward of a finished quest.
    /// </summary>
    public class QuestTests : EngineTest
    {
        const int QUEST_HERO = 40010;       // get hero 1001 twice
        const int QUEST_COIN = 40020;       // raise the lucky coin score by 100
        const int QUEST_LEVEL = 40030;      // reach user level 10
        const int QUEST_NEXT = 40040;       // opens once 40010 is rewarded
        const int QUEST_BUILDINGS = 40050;  // three buildings of any level
        const int CHALLENGE = 50010;        // a challenge: get any hero once

        /// <summary>
        /// Set only by StartServer; it stays null in the tests that need no network, which is why
        /// Dispose checks it.
        /// </summary>
        GameServer.GameServer mServer;

        public QuestTests() : base("quest")
        {
            // The table loader is initialised before any rows are added; AddQuest then adds the
            // rows these tests use.
            TBL.WD_Quest.Loader kLoader = new TBL.WD_Quest.Loader();
            kLoader.Init();
            AddQuest(QUEST_HERO, "eQUEST_NORMAL", 0, "QT_HERO_GET_AMOUNT", 1001, 2);
            AddQuest(QUEST_COIN, "eQUEST_NORMAL", 0, "QT_LUCKYCOIN_GET_AMOUNT", 0, 100);
            AddQuest(QUEST_LEVEL, "eQUEST_NORMAL", 0, "QT_USER_LEVEL_AMOUNT", 0, 10);
            // Need_PrevQuest_Index ties this quest to QUEST_HERO, so it can only be registered
            // after QUEST_HERO is rewarded.
            AddQuest(QUEST_NEXT, "eQUEST_NORMAL", QUEST_HERO, "QT_OBSTACLEREMOVE_AMOUNT", 0, 1);
            // A hero index of 0 matches any hero: the refused-reward test completes this challenge
            // with hero 1002.
            AddQuest(CHALLENGE, "eQUEST_CHALLENGE", 0, "QT_HERO_GET_AMOUNT", 0, 1);

            PlayerLoopHost.RegisterPrefab("Prefab/Global/DefenceBattle", typeof(DefenceBattleBoard));
            UserDataInfo kUser = new UserDataInfo();
            // Level 8 is what the level quest takes once the building list is back, which leaves
            // it two short of its 10.
            kUser.m_wLevel = 8;
            kUser.m_nZen = 10;
            UserDataManager.Instance.SetMyData(kUser);
        }

        public override void Dispose()
        {
            if (mServer != null)
                mServer.Stop();
            base.Dispose();
        }

        /// <summary>
        /// Adds one base row and one condition row under the same index; the category and condition
        /// arrive as enum names in text, as the table stores them.
        /// </summary>
        static void AddQuest(int iIndex, string szCategory, int iPrev, string szCondition, int iHero, int iAllCount)
        {
            TBL.WD_Quest.QuestBase.Values kBase = new TBL.WD_Quest.QuestBase.Values();
            kBase.QuestIndex = iIndex;
            kBase.QuestBaseType = szCategory;
            kBase.Need_PrevQuest_Index = iPrev;
            kBase.Need_BuildingIndex = -1;
            TBL.WD_Quest.QuestBase.Add(kBase);

            TBL.WD_Quest.QuestCondition.Values kCondition = new TBL.WD_Quest.QuestCondition.Values();
            kCondition.QuestIndex = iIndex;
            kCondition.QuestType = szCondition;
            kCondition.HeroIndex = iHero;
            kCondition.AllCount = iAllCount;
            TBL.WD_Quest.QuestCondition.Add(kCondition);
        }

        /// <summary>
        /// Builds a quest record in the in-progress state with no count, like a list entry from the
        /// server.
        /// </summary>
        static QuestInfo Doing(int iIndex)
        {
            QuestInfo kInfo = new QuestInfo();
            kInfo.m_QuestIndex = iIndex;
            kInfo.eState = QUEST_STATE.eQUESTSTATE_DOING;
            return kInfo;
        }

        static QuestManager Quests { get { return QuestManager.Instance; } }

        // The quest list as the server sends it at login: every quest but the one that waits for
        // QUEST_HERO's reward.
        static void LoadQuestList()
        {
            foreach (int iIndex in new int[] { QUEST_HERO, QUEST_COIN, QUEST_LEVEL, CHALLENGE })
                Quests.AddQuest(Doing(iIndex), false);
            // The list is marked loaded only after every entry has been added.
            Quests.IsLoadedMyQuestList = true;
        }

        static QUEST_STATE StateOf(int iIndex)
        {
            return Quests.MyQuestList[iIndex].mQuestInfo.eState;
        }

        [Fact]
        public void ProgressCountsOnlyTheQuestsWhoseConditionRowMatches()
        {
            LoadQuestList();
            List<int> kCompleted = new List<int>();
            // Records each completion in order, so the assertions below also show that a quest
            // completes only once.
            Quests.onCompleteQuest = delegate (MyQuestInfo kInfo) { kCompleted.Add(kInfo.mQuestInfo.m_QuestIndex); };

            // Another hero, and a condition of another type, leave the hero quest alone.
            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, 1002, 1);
            // The hero matches but the condition type does not, so nothing is counted.
            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_EVOLUTION_AMOUNT, 1001, 1);
            Assert.Equal(0, Quests.MyQuestList[QUEST_HERO].mQuestInfo.m_ValueCount);

            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, 1001, 1);
            Assert.Equal(QUEST_STATE.eQUESTSTATE_DOING, StateOf(QUEST_HERO));
            // The caller that gives no count (a gacha hero) counts one.
            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, 1001);
            // 1 + 1 (the default count) reaches AllCount 2, so the quest completes here.
            Assert.Equal(QUEST_STATE.eQUESTSTATE_COMPLETED, StateOf(QUEST_HERO));
            // A completed quest takes no more counts: it stays at 2 and does not fire the
            // completion callback again.
            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, 1001, 1);
            Assert.Equal(2, Quests.MyQuestList[QUEST_HERO].mQuestInfo.m_ValueCount);
            Assert.Equal(new List<int> { QUEST_HERO }, kCompleted);

            // Lucky coins count only when the player's coins rise: 0 to 60 counts 60, spending
            // down to 30 counts nothing, 30 to 70 counts 40 and completes the 100.
            UserDataManager.Instance.SetMiniGamePoint(60);
            UserDataManager.Instance.SetMiniGamePoint(30);
            // 60 counted from 0 to 60; the drop to 30 added nothing.
            Assert.Equal(60, Quests.MyQuestList[QUEST_COIN].mQuestInfo.m_ValueCount);
            Assert.Equal(QUEST_STATE.eQUESTSTATE_DOING, StateOf(QUEST_COIN));
            UserDataManager.Instance.SetMiniGamePoint(70);
            Assert.Equal(QUEST_STATE.eQUESTSTATE_COMPLETED, StateOf(QUEST_COIN));

            // The level quest follows the user level, not a count of level-ups.
            UserDataManager.Instance.SetLevel(9);
            Assert.Equal(QUEST_STATE.eQUESTSTATE_DOING, StateOf(QUEST_LEVEL));
            UserDataManager.Instance.SetLevel(10);
            Assert.Equal(QUEST_STATE.eQUESTSTATE_COMPLETED, StateOf(QUEST_LEVEL));
            Assert.Equal(new List<int> { QUEST_HERO, QUEST_COIN, QUEST_LEVEL }, kCompleted);
        }

        // Leaving the town lets the buildings go until the next town's list: the state conditions
        // wait for it (the level quest too) and are counted once it is back.
        [Fact]
        public void StateConditionsWaitForTheBuildingsLetGoOnLeavingTheTown()
        {
            // This row is added after the constructor's rows, only for this test.
            AddQuest(QUEST_BUILDINGS, "eQUEST_NORMAL", 0, "QT_ALLBUILDINGLEVEL", 0, 3);
            LoadQuestList();
            Quests.AddQuest(Doing(QUEST_BUILDINGS), false);
            GlobalData.Instance.IsTutorialPlaying = false;
            // With the building list gone, the state conditions are not evaluated.
            UserDataManager.Instance.MyBuildingList = null;
            Quests.CheckQuest();
            Quests.Update2();
            // The level quest is still at 0 even though the user is level 8.
            Assert.Equal(0, Quests.MyQuestList[QUEST_LEVEL].mQuestInfo.m_ValueCount);

            UserDataManager.Instance.MyBuildingList = new UserBuildingList();
            Quests.Update2();
            // With an empty building list back, the level quest takes the user level 8, which is
            // still below its 10.
            Assert.Equal(8, Quests.MyQuestList[QUEST_LEVEL].mQuestInfo.m_ValueCount);
        }

        /// <summary>
        /// Writes the replies into the test directory; the server is started on port 0 and the port
        /// it actually got is read back afterwards.
        /// </summary>
        void StartServer(string szReplies)
        {
            string szData = Path.Combine(mDir, "replies.json");
            Directory.CreateDirectory(mDir);
            File.WriteAllText(szData, szReplies);
            mServer = new GameServer.GameServer(szData);
            mServer.Log = TextWriter.Null;
            mServer.Start(0);

            int iPort = mServer.Port;

            // Every network client created from now on gets a socket aimed at this local server.
            PlayerLoopHost.RegisterPrefab("Network/NetworkClient", delegate (GameObject kRoot)
            {
                AsyncSocket kSocket = kRoot.AddComponent<AsyncSocket>();
                kSocket.mServerIP = "127.0.0.1";
                kSocket.mServerPort = iPort;

                kSocket.PingReceiveTimeout = 600;
                kSocket.SendPingPacketInterval = 180;
            });
        }

        [Fact]
        public void RewardRequestTakesTheServersTotalsAndOpensTheNextQuest()
        {
            // The reward ACK brings a cash total of 75; the register ACK brings QUEST_NEXT, which
            // the client asks for after the reward.
            StartServer(@"{
              ""WD_ProtocolTown.CGS_REWARD_QUEST_REQ"": [
                { ""message"": ""WD_ProtocolTown.GSC_REWARD_QUEST_ACK"", ""kTotalPoint"": { ""m_nTotalCashPoint"": 75 } } ],
              ""WD_ProtocolTown.CGS_REGISTER_QUEST_REQ"": [
                { ""message"": ""WD_ProtocolTown.GSC_REGISTER_QUEST_ACK"", ""m_kQuestInfo"": { ""m_QuestIndex"": 40040 } } ]
            }");

            LoadQuestList();
            List<string> kRewarded = new List<string>();
            Quests.onRewardedQuest = delegate (int iIndex, int iError) { kRewarded.Add(iIndex + ":" + iError); };

            // A quest still in progress is not asked for.
            Quests.ReqRewardQuest(Quests.MyQuestList[QUEST_HERO].mQuestInfo);
            // QUEST_HERO has no count yet, so no request goes out.
            Assert.False(Quests.IsRequestServer);

            // A count of 2 completes it in one call.
            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, 1001, 2);
            Quests.ReqRewardQuest(Quests.MyQuestList[QUEST_HERO].mQuestInfo);
            Assert.True(Quests.IsRequestServer);
            // A second press while the answer is out sends nothing more.
            Quests.ReqRewardQuest(Quests.MyQuestList[QUEST_HERO].mQuestInfo);
            // Waits for the reward callback and for the follow-up quest to be registered.
            RunUntil(() => kRewarded.Count > 0 && Quests.MyQuestList.ContainsKey(QUEST_NEXT), 600);

            // Only one callback, with error 0, even though the request was pressed twice.
            Assert.Equal(new List<string> { QUEST_HERO + ":0" }, kRewarded);
            Assert.False(Quests.IsRequestServer);
            // The cash is the total from the reply, not a sum computed by the client.
            Assert.Equal(75, UserDataManager.Instance.GetCash());
            // The rewarded quest leaves the list and counts as rewarded, which opens its follower.
            Assert.DoesNotContain(Quests.MyQuestList_Normal, x => x.mQuestInfo.m_QuestIndex == QUEST_HERO);
            Assert.True(Quests.IsRewardQuest(QUEST_HERO));
            Assert.Equal(QUEST_STATE.eQUESTSTATE_DOING, StateOf(QUEST_NEXT));
            Assert.Contains(Quests.MyQuestList_Normal, x => x.mQuestInfo.m_QuestIndex == QUEST_NEXT);
        }

        [Fact]
        public void RefusedChallengeRewardKeepsTheChallenge()
        {
            // The server refuses every reward request with error code 77.
            StartServer(@"{
              ""WD_ProtocolTown.CGS_REWARD_QUEST_REQ"": [
                { ""message"": ""WD_ProtocolTown.GSC_REWARD_QUEST_NAK"", ""m_wErrorCode"": 77 } ]
            }");

            LoadQuestList();
            List<string> kChallenge = new List<string>();
            List<string> kQuest = new List<string>();
            Quests.onRewardedChallenge = delegate (int iIndex, int iError) { kChallenge.Add(iIndex + ":" + iError); };
            Quests.onRewardedQuest = delegate (int iIndex, int iError) { kQuest.Add(iIndex + ":" + iError); };

            // Hero 1002 leaves QUEST_HERO (hero 1001) alone but completes the any-hero challenge.
            Quests.CheckAllQuestCondition(QUEST_CONDITION.QT_HERO_GET_AMOUNT, 1002, 1);
            Assert.Equal(QUEST_STATE.eQUESTSTATE_COMPLETED, StateOf(CHALLENGE));
            Quests.ReqRewardQuest(Quests.MyQuestList[CHALLENGE].mQuestInfo);
            RunUntil(() => kChallenge.Count > 0, 600);

            // A challenge's answer goes only to the challenge callback, with the server's error
            // code.
            Assert.Equal(new List<string> { CHALLENGE + ":77" }, kChallenge);
            Assert.Empty(kQuest);
            Assert.False(Quests.IsRequestServer);
            // After the refusal the challenge stays in its list and is not counted as rewarded.
            Assert.Contains(Quests.MyQuestList_Challenge, x => x.mQuestInfo.m_QuestIndex == CHALLENGE);
            Assert.False(Quests.IsRewardQuest(CHALLENGE));
        }
    }
}
