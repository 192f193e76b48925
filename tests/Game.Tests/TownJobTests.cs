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
            Assert.True(s.Until(() => Mine().BuildingState == BUILDING_STATE.BS_UPGRADE, 3000));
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

                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3002).m_nBuildingIndex == 10202, 3000));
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

                Assert.True(s.Until(() => UserDataManager.Instance.GetCash() == 97, 3000));
                Assert.NotNull(GameObject.Find("Btn_UpgradeAccept"));
                WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ zen = TownSession.Received<WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ>().Single();
                Assert.Equal(3002, zen.m_nBuildingDBKey);
                Assert.Equal(3, zen.m_nUseCashPoint);
            }
        }
        // Cancelling the upgrade from its window asks the server for that building; the ACK's
        // refund is the gold, the mine is idle again and its timer never ends in a completion.
        [Fact]
        public void CancellingAnUpgradeRefundsItAndTheTimerNoLongerRuns()
        {
            using (TownSession s = TownSession.InTown())
            {
                StartMineUpgrade(s);
                s.Command("TownMainViewController OpenCancelBuildingUpgradeWindow");
                s.Command("TownMainViewController CancelUpgrade");

                Assert.True(s.Until(() => Mine().BuildingState == BUILDING_STATE.BS_IDLE, 3000));
                Assert.Equal(3002, TownSession.Received<WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ>().Single().m_nBuildingIdentity);
                Assert.Equal(5000, UserDataManager.Instance.GetGold());
                Assert.False(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 1000));
                Assert.Equal(10201, Mine().TableIndex);
            }
        }

        // The build shop's gold mine row places a new mine on a free tile; the bar's OK sends
        // CGS_CREATE_BUILDING_REQ with its index and tile; the ACK's building (3005) is built in the
        // mine's 2 s and its accepted completion leaves it idle in the town and the user data.
        [Fact]
        public void ConstructingABuildingFromTheBuildShopPlacesItOnAFreeTileAndBuildsIt()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Build OnClick");
                s.Command("_BuildViewController OnClickTabProduct");
                s.Command("TownMainViewController InvokeSelectConstructionBuilding BuildController/_BuildViewController/menuRootObject/MenuBuild(Clone)/BuildScrollView2/Grid/002/Frame/SelectButton");
                s.Command("TownMainViewController InvokeBuildBarAcceptButton");

                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3005) != null, 3000));
                WD_ProtocolTown.CGS_CREATE_BUILDING_REQ request = TownSession.Received<WD_ProtocolTown.CGS_CREATE_BUILDING_REQ>().Single();
                Assert.Equal(10201, request.m_nBuildingIndex);
                DefaultBuilding built = TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Single(b => b.DBKey == 3005);
                Assert.DoesNotContain(TownMaster.Instance._BuildController.MyDefaultBuildingScripts, b => b != built && b.GetPosition() == built.GetPosition());
                Assert.Equal(BUILDING_STATE.BS_BUILD, built.BuildingState);
                Assert.Equal(4950, UserDataManager.Instance.GetGold());

                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 3000));
                s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");
                Assert.True(s.Until(() => built.BuildingState == BUILDING_STATE.BS_IDLE, 3000));
                Assert.Equal(3005, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(BUILDING_STATE.BS_IDLE, UserDataManager.Instance.GetBuildingInfoByDBKey(3005).m_eBuildingState);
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

                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2001).m_byLevel == 3, 3000));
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

                Assert.True(s.Until(() => UserDataManager.Instance.GetLeaderHeroDBKey() == 2003, 3000));
                Assert.Equal(2003, TownSession.Received<WD_ProtocolHero.CGS_CHANGE_LEADER_REQ>().Single().m_nHeroIdentity);
            }
        }
        // The town's barracks button opens the recruit view on the barracks; tapping the soldier
        // asks for one (CGS_RECRUIT_UNIT_REQ); its ACK queues it and charges the price, and when
        // the queue's time is up the building asks to complete it; that ACK is the new soldier list.
        [Fact]
        public void RecruitingASoldierQueuesItAndTheFinishedQueueAddsItToTheSoldiers()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMainViewController GoToBarrack");
                s.Command("ProductSoldierViewController MakeProductItem ProductSoldierViewController/ProductionItemList/01/Frame/_UIButtonMessage");
                DefaultBuilding barracks = TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Single();

                Assert.True(s.Until(() => barracks.BuildingState == BUILDING_STATE.BS_RECRUITING, 3000));
                WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ request = TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ>().Single();
                Assert.Equal(101, request.m_nUnitIndex);
                Assert.Equal(3003, request.m_nBuildingDBKey);
                Assert.Equal(1, request.m_nUnitCount);
                Assert.Equal(4990, UserDataManager.Instance.GetGold());
                Assert.Empty(TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ>());

                Assert.True(s.Until(() => UserDataManager.Instance.MySoldierList.elementVector.Single().m_nCount == 11, 3000));
                Assert.Equal(3003, TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(BUILDING_STATE.BS_IDLE, barracks.BuildingState);
            }
        }
        // The blacksmith's view opens on the first soldier; its level-up asks the server for the
        // next level at the blacksmith (CGS_SOLDIER_LEVELUP_REQ); the ACK starts the blacksmith's
        // work, and when its time is up the completion ACK gives the soldier its new level.
        [Fact]
        public void SoldierLevelUpAtTheBlacksmithRunsItsTimeAndRaisesTheSoldiersLevel()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMainViewController GoToBlackSmith");
                s.Command("BlackSmithViewController DoLevelUp");
                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_eBuildingState == BUILDING_STATE.BS_DEVELOP, 3000));
                WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ request = TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ>().Single();
                Assert.Equal(3006, request.m_nBuildingDBKey);
                Assert.Equal(101, request.m_nSoldierIndex);
                Assert.Equal(2, request.m_nSoldierLevel);
                Assert.Equal(4900, UserDataManager.Instance.GetGold());
                Assert.Equal(1, UserDataManager.Instance.GetSoldierInfo(101).m_byLevel);

                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(101).m_byLevel == 2, 3000));
                Assert.Equal(101, TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ>().Single().m_nSoldierIndex);
                Assert.Equal(BUILDING_STATE.BS_IDLE, UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_eBuildingState);
            }
        }
    }
}
