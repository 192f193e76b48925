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
    /// ACK marks it rewarded.
    /// </summary>
    public class QuestJobTests
    {
        const string QuestList = "TownMaster/_QuestViewController/QuestListGrid/";
        const string MissionRow = "TownMaster/_QuestViewController/MissionListGrid/1_50010/Challenge_Btn_GetReward";

        [Fact]
        public void ClaimingAQuestAndAMissionSendsTheRewardRequestAndTheAckMarksThemRewarded()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Quest OnClick");
                Assert.NotNull(GameObject.Find(QuestList + "1_000000_40010"));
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
            }
        }
    }
}
