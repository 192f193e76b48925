using System.Linq;
using UnityEngine;
using WD_Define;
using WD_ProtocolTown;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Quests (job 38), from the start: the quest view of the town lists the completed quest of the
    /// login list and the daily missions it asks for; claiming a reward goes to the server and the
    /// ACK marks it rewarded. The achievements tab and the mission and challenge views list the
    /// challenges and missions by their table names.
    /// </summary>
    public class QuestJobTests
    {
        const string QuestList = "TownMaster/_QuestViewController/QuestListGrid/";
        const string MissionRow = "TownMaster/_QuestViewController/MissionListGrid/1_50010/Challenge_Btn_GetReward";
        const string Achievements = "TownMaster/_QuestViewController/ChallengeListGrid/";

        [Fact]
        public void ClaimingAQuestAndAMissionSendsTheRewardRequestAndTheAckMarksThemRewarded()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Quest OnClick");
                Assert.NotNull(GameObject.Find(QuestList + "1_000000_40010"));
                Assert.Equal("Grow your town", GameObject.Find(QuestList + "1_000000_40010").GetComponent<QuestListItemView>().Quest_Name.text);
                s.Command(QuestList + "1_000000_40010/Msg_GetReward OnClick");
                Assert.True(s.Until(() => QuestManager.Instance.IsRewardQuest(40010), 3000));

                Assert.Equal(40010, TownSession.Received<CGS_REWARD_QUEST_REQ>().Single().m_QuestIndex);
                Assert.Equal(TownSession.Sent<GSC_REWARD_QUEST_ACK>().Single().kTotalPoint.m_nTotalGold, UserDataManager.Instance.GetGold());
                Assert.False(QuestManager.Instance.MyQuestList.ContainsKey(40010));
                s.Frames(2);
                Assert.Null(GameObject.Find(QuestList + "1_000000_40010"));

                s.Command("_QuestViewController SelectTap_Mission");
                Assert.True(s.Until(() => GameObject.Find(MissionRow) != null, 3000));
                s.Command(MissionRow + " OnClick");
                Assert.True(s.Until(() => QuestManager.Instance.MyQuestList[50010].mQuestInfo.eState == QUEST_STATE.eQUESTSTATE_REWARDED, 3000));
                Assert.Equal(50010, TownSession.Received<CGS_REWARD_MISSION_REQ>().Single().m_QuestIndex);
                Assert.Equal(TownSession.Sent<GSC_REWARD_MISSION_ACK>().Single().kTotalPoint.m_nTotalGold, UserDataManager.Instance.GetGold());

                // Every daily mission done: the day bonus is claimed and the reward window names it.
                s.Command("_QuestViewController ReqRewardDayMissionBonus");
                Assert.True(s.Until(() => QuestManager.Instance.MyQuestDayBonus.eState == QUEST_STATE.eQUESTSTATE_REWARDED, 3000));
                Assert.Equal(50100, TownSession.Received<CGS_REWARD_MISSION_REQ>().Last().m_QuestIndex);
                Assert.Equal(5500, UserDataManager.Instance.GetGold());
                Assert.Equal("Daily bonus", TownMaster.Instance._QuestViewController.Label_MissionBonusItemTitle.text);
                Assert.True(TownMaster.Instance._QuestViewController.Obj_MissionRewardWindow.activeSelf);

                // The quest the claim opened is listed as new; clearing an obstacle completes it,
                // and its row then offers its reward.
                QuestListItemView next = GameObject.Find(QuestList + "2_000000_40020").GetComponent<QuestListItemView>();
                Assert.False(next.Btn_GetReward.gameObject.activeSelf);
                s.Command("TownMaster SelectBuildingMaster Tree");
                s.Command("RebuildUIViewController OnClick_RemoveElimination");
                Assert.True(s.Until(() => next.name == "1_000000_40020", 3000));
                Assert.True(next.Btn_GetReward.gameObject.activeSelf);
            }
        }

        // The achievements tab lists the completed challenges: Hero hunter and Master builder, whose
        // three buildings of any kind player1's town has (the rewarded first step is not listed);
        // it collects their achievement codes and claims the first, whose row then shows it cleared;
        // the town's mission button opens its view, which lists its missions once each time it opens.
        [Fact]
        public void AchievementsTabClaimsTheCompletedChallengeAndTheTownOpensTheMissionView()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Quest OnClick");
                s.Command("_QuestViewController SelectTap_Achievements");
                Transform grid = GameObject.Find(Achievements.TrimEnd('/')).transform;
                Assert.Equal(new[] { "0_08999900:Hero hunter", "0_08999900:Master builder" },
                    Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name + ":" + grid.GetChild(i).GetComponent<ChallengeListView>().Challenge_Name.text));
                Assert.Equal(3, QuestManager.Instance.MyQuestList[60120].mQuestInfo.m_ValueCount);
                Assert.Equal(new[] { "achievement_60010", "achievement_60110", "achievement_60120" }, QuestManager.Instance.MyAchievementList.Distinct());

                s.Command(Achievements + "0_08999900/Challenge_Btn_GetReward OnClick");
                Assert.True(s.Until(() => QuestManager.Instance.IsRewardQuest(60010), 3000));
                Assert.Equal(60010, TownSession.Received<CGS_REWARD_QUEST_REQ>().Single().m_QuestIndex);
                Assert.Equal(5100, UserDataManager.Instance.GetGold());
                Assert.True(TownMaster.Instance._QuestViewController.ChallengeRewardWindow.activeSelf);
                s.Frames(2);
                ChallengeListView cleared = GameObject.Find(Achievements + "1_08999900").GetComponent<ChallengeListView>();
                Assert.Equal("Hero hunter", cleared.Challenge_Name.text);
                Assert.True(cleared.Challenge_ClearLabel.gameObject.activeSelf);
                Assert.False(cleared.Challenge_Btn_GetReward.gameObject.activeSelf);

                s.Command("Btn_Mission OnClick");
                Assert.Equal(TownMainViewController.ViewType.Mission, TownMaster.Instance.TownMainView.NowViewType);
                Assert.Equal("Missions", TownMaster.Instance._MissionViewController._GameViewMenuBaseView.Building_Name.text);
                MenuMission missions = Object.FindObjectOfType<MenuMission>();
                Assert.True(s.Until(() => missions.DayListGrid.transform.childCount == 1, 3000));
                ChallengeListView mission = missions.DayListGrid.transform.GetChild(0).GetComponent<ChallengeListView>();
                Assert.Equal("Daily mini-game", mission.Challenge_Name.text);
                string button = mission.Challenge_Btn_GetReward.name;
                for (Transform t = mission.Challenge_Btn_GetReward.transform.parent; t != null; t = t.parent)
                    button = t.name + "/" + button;
                s.Command(button + " OnClick");
                Assert.True(s.Until(() => QuestManager.Instance.MyQuestList[50010].mQuestInfo.eState == QUEST_STATE.eQUESTSTATE_REWARDED, 3000));
                Assert.Equal(50010, TownSession.Received<CGS_REWARD_MISSION_REQ>().Single().m_QuestIndex);

                // Shut and opened again, the view lists the mission once (it empties its grids first).
                s.Command("Btn_TownMenu OnClick");
                s.Command("Btn_Mission OnClick");
                s.Frames(30);
                Assert.Equal(1, missions.DayListGrid.transform.childCount);
            }
        }

        // The town's challenge button opens the challenge view; its claim of a completed challenge
        // opens the reward window with the reward, counts it done and shows its row cleared (a second
        // tap claims nothing); the other completed one, claimed next, adds its own reward.
        [Fact]
        public void ChallengeViewClaimsTheCompletedChallengeAndOpensItsRewardWindow()
        {
            using (TownSession s = TownSession.InTown())
            {
                const string Grid = "TownMaster/_ChallengeViewController/TotalListGrid/";
                s.Command("Btn_Challenge OnClick");
                ChallengeViewController challenges = TownMaster.Instance._ChallengeViewController;
                Assert.Equal(TownMainViewController.ViewType.Challenge, TownMaster.Instance.TownMainView.NowViewType);
                Assert.Equal("Challenges", challenges._GameViewMenuBaseView.Building_Name.text);
                Assert.Equal("1/3 challenges done\n", challenges.Label_TotalChallengeState.text);
                Assert.False(challenges.ChallengeRewardWindow.activeSelf);

                s.Command(Grid + "0_08999900/Challenge_Btn_GetReward OnClick");
                Assert.True(s.Until(() => challenges.ChallengeRewardWindow.activeSelf, 3000));
                Assert.Equal(60010, TownSession.Received<CGS_REWARD_QUEST_REQ>().Single().m_QuestIndex);
                Assert.Equal("100", challenges.Challenge_Reward_Reward_Count[0].text);
                Assert.Equal(5100, UserDataManager.Instance.GetGold());
                Assert.Equal("2/3 challenges done\n", challenges.Label_TotalChallengeState.text);
                s.Frames(2);
                ChallengeListView cleared = GameObject.Find(Grid + "1_08999900").GetComponent<ChallengeListView>();
                Assert.Equal("Hero hunter", cleared.Challenge_Name.text);
                Assert.True(cleared.Challenge_ClearLabel.gameObject.activeSelf);
                Assert.False(cleared.Challenge_Btn_GetReward.gameObject.activeSelf);
                // A row set up as a total mission shows the mission's reward in its own count.
                cleared.SettingTotalMissionReward(60010);
                Assert.Equal("100", cleared.TotalMission_Reward_Count.text);
                // A claimed challenge is not claimed again: a tap on its row's button asks nothing.
                s.Command(Grid + "1_08999900/Challenge_Btn_GetReward OnClick");
                s.Frames(30);
                Assert.Single(TownSession.Received<CGS_REWARD_QUEST_REQ>());

                Assert.Equal("Master builder", GameObject.Find(Grid + "0_08999900").GetComponent<ChallengeListView>().Challenge_Name.text);
                s.Command(Grid + "0_08999900/Challenge_Btn_GetReward OnClick");
                Assert.True(s.Until(() => QuestManager.Instance.IsRewardQuest(60120), 3000));
                Assert.Equal(new[] { 60010, 60120 }, TownSession.Received<CGS_REWARD_QUEST_REQ>().Select(r => r.m_QuestIndex));
                Assert.Equal(5200, UserDataManager.Instance.GetGold());
                Assert.Equal("3/3 challenges done\n", challenges.Label_TotalChallengeState.text);
                s.Frames(2);
                Assert.Null(GameObject.Find(Grid + "0_08999900"));
            }
        }
    }
}
