using System.Linq;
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

        // A PvE stage battle started from the town as a player would: the town's battle button,
        // the world map, chapter 1, stage 1-2, enter; soldiers and the team's hero placed by taps on
        // the field; the battle simulated until the stage's buildings (an arrow tower and the city
        // hall) fall; the result request, the result screen and the way back to town.
        [Fact]
        public void StageBattleFromTheTownRunsToItsResultAndBackToTown()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("BtnMessage_SearchBtn OnClick");
                s.Command("battleNoticeView GoSearch");
                s.Command("_SearchViewController InvokeCallPVEMenu");
                s.Command("Chapter_1 OnClick");
                s.Command("Stage_1_2 OnClicEnterStage");
                s.Command("Popup_Enter OnClick_EnterStage");
                Assert.True(s.Until(() => NewBattleMaster.Instance != null && NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange, 3000));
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

                s.Command("NewBattleUI_Result OnClickGoToTown");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownMaster.Instance != null, 3000));
                Assert.Equal(new[] { "Town", "Loading", "NewBattle", "Loading", "Town" }, s.Scenes.Skip(3));
                Assert.True(UserDataManager.Instance.MyBuildingList.Compare(TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_NTF>().Single().m_UserBuildingList));
            }
        }
    }
}
