using System.Linq;
using UnityEngine;
using WD_Define;
using Xunit;

namespace Game.Tests
{
    /// The town jobs run from the start: console lines send what the town's buttons send, the
    /// stand-in server answers from account.json (gold mine 3002, level 1 index 10201, upgrades to
    /// 10202 in 3 s).
    public class TownJobTests
    {
        static DefaultBuilding Mine()
        {
            return TownMaster.Instance._BuildController.MyDefaultBuildingScripts.First(b => b.DBKey == 3002);
        }

        static void StartMineUpgrade(TownSession s)
        {
            s.Command("TownMaster SelectBuildingMaster GoldMine");
            s.Command("TownMainViewController InvokeOpenBuildUpgradeWindow");
            s.Command("TownMainViewController InvokeUpgradeBuilding");
            Assert.True(s.Until(() => Mine().BuildingState == BUILDING_STATE.BS_UPGRADE, 300));
        }

        // Upgrade window OK → CGS_BUILDING_UPGRADE_REQ for the selected building; the ACK starts the
        // timer and charges the price; only when the time is up does the accept button come, and
        // its CGS_BUILDING_STATE_CHANGE_ACK makes the mine the level 2 building in the town and in
        // the user data.
        [Fact]
        public void BuildingUpgradeRunsItsTimeAndTheAcceptedCompletionLevelsTheBuildingUp()
        {
            using (TownSession s = TownSession.InTown())
            {
                StartMineUpgrade(s);
                Assert.Equal(3002, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(4900, UserDataManager.Instance.GetGold());

                s.Frames(100);
                Assert.Null(GameObject.Find("Btn_UpgradeAccept"));
                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 3000));
                s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");

                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3002).m_nBuildingIndex == 10202, 300));
                Assert.Equal(3002, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(10202, Mine().TableIndex);
                Assert.Equal(BUILDING_STATE.BS_IDLE, Mine().BuildingState);
            }
        }

        // Finishing now costs one zen per CashPerTime (1 s) of the time left, rounded up: 3 s left
        // cost 3; the ACK ends the timer at once.
        [Fact]
        public void FinishingAnUpgradeWithZenPaysTheRoundedUpTimeLeftAndEndsTheTimer()
        {
            using (TownSession s = TownSession.InTown())
            {
                StartMineUpgrade(s);
                s.Command("TownMainViewController OpenUseCashWindow_Direct");
                s.Frames(5);
                s.Command("TownMainViewController UseCash");

                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 60));
                WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ zen = TownSession.Received<WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ>().Single();
                Assert.Equal(3002, zen.m_nBuildingDBKey);
                Assert.Equal(3, zen.m_nUseCashPoint);
                Assert.Equal(97, UserDataManager.Instance.GetCash());
            }
        }
        const string HeroList = "TownMaster/_HeroManageViewController/menuRootObject/TopParent/Grid_HeroList/";

        static void SelectHeroInTheList(TownSession s, int unitIndex)
        {
            s.Command("_HeroManageViewController OpenMyHeroListDefault");
            s.Command("_HeroManageViewController SelectHero " + HeroList + "9_998_998_999_" + unitIndex + "/Frame/Msg_SelectHero");
        }

        // The level-up window puts in all the soul the player has (500) at most; 500 soul takes a
        // level 1 hero of class 1 to level 3 (HeroLevel_Base limits 100 and 300, 600 for level 4).
        // The ACK's level and soul land in the hero list and the user data.
        [Fact]
        public void HeroLevelUpPutsInTheSoulThePlayerHasAndTheAckSetsTheLevel()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHeroInTheList(s, 1001);
                s.Command("_HeroManageSelectView OpenHeroLevelUpWindow");
                s.Command("_HeroManageLevelUpView MaxInputSoul");
                HeroManageLevelUpView view = Object.FindObjectOfType<HeroManageLevelUpView>();
                Assert.Equal("3", view.Label_NextLevel.text);
                s.Command("_HeroManageLevelUpView DoLevelUp");

                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2001).m_byLevel == 3, 300));
                WD_ProtocolHero.CGS_HERO_LEVEUP_REQ request = TownSession.Received<WD_ProtocolHero.CGS_HERO_LEVEUP_REQ>().Single();
                Assert.Equal(2001, request.m_nHeroIdentity);
                Assert.Equal(500, request.m_nReqSoul);
                Assert.Equal(0, UserDataManager.Instance.GetHeroExp());
            }
        }

        // Picking another hero in the hero menu and confirming the leader change asks the server
        // for that hero; its ACK makes it the leader.
        [Fact]
        public void LeaderChangeFromTheHeroMenuMakesTheChosenHeroTheLeader()
        {
            using (TownSession s = TownSession.InTown())
            {
                Assert.Equal(2001, UserDataManager.Instance.GetLeaderHeroDBKey());
                SelectHeroInTheList(s, 1002);
                s.Command("_HeroManageSelectView OpenHeroLeaderChangeWindow");
                s.Command("_HeroManageLeaderChangeView CallChangeLeader");

                Assert.True(s.Until(() => UserDataManager.Instance.GetLeaderHeroDBKey() == 2003, 300));
                Assert.Equal(2003, TownSession.Received<WD_ProtocolHero.CGS_CHANGE_LEADER_REQ>().Single().m_nHeroIdentity);
            }
        }
    }
}
