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
        // timer and charges the price; only when the table's time is up does the accept button come, and
        // its CGS_BUILDING_STATE_CHANGE_ACK makes the mine the level 2 building in the town and in
        // the user data. The guardian's completion keeps it, and it upgrades again from level 2.
        [Fact]
        public void BuildingUpgradeRunsItsTimeAndTheAcceptedCompletionLevelsTheBuildingUp()
        {
            using (TownSession s = TownSession.InTown())
            {
                StartMineUpgrade(s);
                Assert.Equal(3002, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(4900, UserDataManager.Instance.GetGold());

                // The timer follows the table's seconds (3 s at 30 frames a second), whatever the
                // entity master's logic frame takes.
                s.Frames(85);
                Assert.Null(GameObject.Find("Btn_UpgradeAccept"));
                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 20));
                s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");

                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3002).m_nBuildingIndex == 10202, 3000));
                Assert.Equal(3002, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(10202, Mine().TableIndex);
                Assert.Equal(BUILDING_STATE.BS_IDLE, Mine().BuildingState);

                // The guardian's level 2 has a prefab of its own: its completion keeps the guardian in
                // the town, whose next upgrade is the sheet's level 3 row (300 gold), completed as level 3.
                UpgradeAndAccept(s, "Guardian", 3007, Windows()._UpgradeUI_Guardian, 200, 4700);
                Assert.Equal(10702, TownSession.Building<DefaultBuilding>(3007).TableIndex);
                UpgradeAndAccept(s, "Guardian02", 3007, Windows()._UpgradeUI_Guardian, 300, 4400);
                Assert.Equal(10703, TownSession.Building<DefaultBuilding>(3007).TableIndex);
                Assert.Equal(new long[] { 3002, 3007, 3007 }, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ>().Select(r => r.m_nBuildingDBKey));
            }
        }

        // Finishing now costs one zen per CashPerTime (1 s) of the time left, rounded up: 3 s left
        // cost 3; the ACK ends the timer at once, and the accepted completion keeps the zen paid.
        // A second building's finish takes what it sends from what is left.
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

                // The completion's totals keep the zen paid.
                s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");
                Assert.True(s.Until(() => Mine().TableIndex == 10202, 3000));
                Assert.Equal(97, UserDataManager.Instance.GetCash());
                Assert.Equal(500, UserDataManager.Instance.GetSoul());

                s.Command("TownMaster SelectBuildingMaster StoreHouse");
                s.Command("TownMainViewController InvokeOpenBuildUpgradeWindow");
                s.Command("TownMainViewController InvokeUpgradeBuilding");
                Assert.True(s.Until(() => TownSession.Building<DefaultBuilding>(3004).BuildingState == BUILDING_STATE.BS_UPGRADE, 3000));
                s.Frames(40);
                s.Command("TownMainViewController OpenUseCashWindow_Direct");
                s.Frames(5);
                s.Command("TownMainViewController UseCash");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ>().Count == 2, 3000));
                zen = TownSession.Received<WD_ProtocolShop.CGS_BUILDING_USE_ZEN_REQ>().Last();
                Assert.Equal((3004L, 2), (zen.m_nBuildingDBKey, zen.m_nUseCashPoint));
                Assert.True(s.Until(() => UserDataManager.Instance.GetCash() == 95, 3000));
                Assert.Equal(4600, UserDataManager.Instance.GetGold());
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
        // CGS_CREATE_BUILDING_REQ with its index and tile; the ACK's building (a key of its own, 3016,
        // after the town's 3001-3015) is built on that tile in the mine's 2 s and its accepted
        // completion leaves it idle there in the town and the
        // user data; the residents the town makes again meanwhile are no battle units. Back from a
        // battle, the town the building list makes again has the mine, idle on its tile.
        [Fact]
        public void ConstructingABuildingFromTheBuildShopPlacesItOnAFreeTileAndBuildsIt()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Build OnClick");
                s.Command("_BuildViewController OnClickTabProduct");
                s.Command("TownMainViewController InvokeSelectConstructionBuilding BuildController/_BuildViewController/menuRootObject/MenuBuild(Clone)/BuildScrollView2/Grid/002/Frame/SelectButton");
                s.Command("TownMainViewController InvokeBuildBarAcceptButton");

                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3016) != null, 3000));
                WD_ProtocolTown.CGS_CREATE_BUILDING_REQ request = TownSession.Received<WD_ProtocolTown.CGS_CREATE_BUILDING_REQ>().Single();
                Assert.Equal(10201, request.m_nBuildingIndex);
                DefaultBuilding built = TownMaster.Instance._BuildController.MyDefaultBuildingScripts.Single(b => b.DBKey == 3016);
                Assert.DoesNotContain(TownMaster.Instance._BuildController.MyDefaultBuildingScripts, b => b != built && b.GetPosition() == built.GetPosition());
                Assert.Equal(BUILDING_STATE.BS_BUILD, built.BuildingState);
                Assert.Equal(4950, UserDataManager.Instance.GetGold());
                Assert.True(request.m_kPos.Compare(UserDataManager.Instance.GetBuildingInfoByDBKey(3016).m_stPos));
                // A square wider than the town has no free spot anywhere.
                Vector3 spot = Vector3.zero;
                Assert.False(TileLayerHelper.Instance.GetRandomEmptyPos(40f, ref spot));

                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 3000));
                s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");
                Assert.True(s.Until(() => built.BuildingState == BUILDING_STATE.BS_IDLE, 3000));
                Assert.Equal(3016, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(BUILDING_STATE.BS_IDLE, UserDataManager.Instance.GetBuildingInfoByDBKey(3016).m_eBuildingState);
                Assert.True(request.m_kPos.Compare(UserDataManager.Instance.GetBuildingInfoByDBKey(3016).m_stPos));
                // The town's heroes walk as residents (the team's hero 2001): none is a battle unit of the entity master.
                Assert.Contains(TownMaster.Instance.TownMainView.ResidentList, r => r.GetComponent<Resident>().UniqueKey == 2001);
                Assert.DoesNotContain(EntityMaster.Instance.UpdateEntities.ToArray(), e => e is SoldierUnit);

                // Its upgrade is the sheet's next row (10202: 100 gold, 3 s), completed as 3016's level 2; at that
                // last level the upgrade sends nothing.
                TownMaster.Instance.SelectBuildingMaster(built.gameObject);
                UpgradeAndAccept(s, null, 3016, Windows()._UpgradeUI_GoldMine, 100, 4850);
                Assert.Equal((10202, BUILDING_STATE.BS_IDLE), (UserDataManager.Instance.GetBuildingInfoByDBKey(3016).m_nBuildingIndex, UserDataManager.Instance.GetBuildingInfoByDBKey(3016).m_eBuildingState));
                Assert.Equal(10202, TownSession.Building<DefaultBuilding>(3016).TableIndex);
                TownMaster.Instance.SelectBuildingMaster(TownSession.Building<DefaultBuilding>(3016).gameObject);
                s.Command("TownMainViewController InvokeOpenBuildUpgradeWindow");
                s.Command("TownMainViewController InvokeUpgradeBuilding");
                s.Frames(30);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ>());

                BattleJobTests.EnterStage1_2(s);
                s.Command("NewBattleUI_Base OnClickBtnExit");
                s.Command("CommonPopupView OnClickOKButton");
                Assert.True(s.Until(() => Application.loadedLevelName == "Town" && TownSession.Building<DefaultBuilding>(3016) != null, 3000));
                Assert.Equal(BUILDING_STATE.BS_IDLE, TownSession.Building<DefaultBuilding>(3016).BuildingState);
                Assert.Equal(10202, TownSession.Building<DefaultBuilding>(3016).TableIndex);
                Assert.True(request.m_kPos.Compare(UserDataManager.Instance.GetBuildingInfoByDBKey(3016).m_stPos));
            }
        }

        const string HeroList = "TownMaster/_HeroManageViewController/menuRootObject/TopParent/Grid_HeroList/";

        static void SelectHeroInTheList(TownSession s, int unitIndex)
        {
            s.Command("_HeroManageViewController OpenMyHeroListDefault");
            // The item's name starts with the hero's team, 9 for none (the account's hero 2001 is in team 1), and ends with its name.
            int team = UserDataManager.Instance.FindHeroTeam(UserDataManager.Instance.MyHeroList.elementVector.First(h => h.m_nUnitIndex == unitIndex).m_nUnitDBKey);
            s.Command("_HeroManageViewController SelectHero " + HeroList + (team == 0 ? 9 : team) + "_998_998_999_" + TableManager.GetHeroName(unitIndex) + "/Frame/Msg_SelectHero");
        }

        // Guard 2004 at its top level (5, with the 1000 soul that level holds) takes no soul. The
        // level-up window's plus button puts in 10 soul a tap: 150 take a level 1 sage to level
        // 2 (HeroLevel_Base limits 100 and 300, 600 for level 4), 50 more leave it there with 200.
        // The max puts in all the soul the player has left (300), which takes the warrior to level
        // 3. The ACK's level and soul land in the hero list and the user data, the gold stays; the
        // leader then has no soul to put in, and its level-up sends nothing.
        [Fact]
        public void HeroLevelUpPutsInTheSoulThePlayerHasAndTheAckSetsTheLevel()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("_HeroManageViewController OpenMyHeroListDefault");
                s.Command("_HeroManageViewController SelectHero " + HeroList + "9_998_994_999_Guard/Frame/Msg_SelectHero");
                s.Command("_HeroManageSelectView OpenHeroLevelUpWindow");
                s.Command("_HeroManageLevelUpView MaxInputSoul");
                HeroManageLevelUpView view = Object.FindObjectOfType<HeroManageLevelUpView>();
                Assert.Equal(2004, view.BaseHeroInfo.m_nUnitDBKey);
                Assert.False(view.Btn_LevelUp.isEnabled);

                SelectHeroInTheList(s, 1005);
                s.Command("_HeroManageSelectView OpenHeroLevelUpWindow");
                int heroSoul = 0;
                foreach (int put in new[] { 150, 50 })
                {
                    for (int i = 0; i < put / 10; i++)
                    {
                        s.Command("_HeroManageLevelUpView PressPlusSoul");
                        s.Command("_HeroManageLevelUpView ReleaseInputSoul");
                    }
                    s.Command("_HeroManageLevelUpView DoLevelUp");
                    heroSoul += put;
                    Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2006).m_nHeroSoul == heroSoul, 3000));
                    Assert.Equal(2, UserDataManager.Instance.GetHeroInfoByDBKey(2006).m_byLevel);
                }
                Assert.Equal(50, TownSession.Received<WD_ProtocolHero.CGS_HERO_LEVEUP_REQ>().Last().m_nReqSoul);

                SelectHeroInTheList(s, 1002);
                s.Command("_HeroManageSelectView OpenHeroLevelUpWindow");
                s.Command("_HeroManageLevelUpView MaxInputSoul");
                Assert.Equal("3", view.Label_NextLevel.text);
                s.Command("_HeroManageLevelUpView DoLevelUp");

                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2003).m_byLevel == 3, 3000));
                WD_ProtocolHero.CGS_HERO_LEVEUP_REQ request = TownSession.Received<WD_ProtocolHero.CGS_HERO_LEVEUP_REQ>().Last();
                Assert.Equal(2003, request.m_nHeroIdentity);
                Assert.Equal(300, request.m_nReqSoul);
                Assert.Equal(300, UserDataManager.Instance.GetHeroInfoByDBKey(2003).m_nHeroSoul);
                Assert.Equal(0, UserDataManager.Instance.GetHeroExp());
                Assert.Equal(5000, UserDataManager.Instance.GetGold());

                SelectHeroInTheList(s, 1001);
                s.Command("_HeroManageSelectView OpenHeroLevelUpWindow");
                s.Command("_HeroManageLevelUpView MaxInputSoul");
                Assert.False(view.Btn_LevelUp.isEnabled);
                s.Command("_HeroManageLevelUpView DoLevelUp");
                s.Frames(30);
                Assert.Equal(3, TownSession.Received<WD_ProtocolHero.CGS_HERO_LEVEUP_REQ>().Count);
                Assert.Equal(1, UserDataManager.Instance.GetHeroInfoByDBKey(2001).m_byLevel);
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
        // work; cancelled, it gives the price back and the blacksmith is idle; started again, when
        // its time is up the completion ACK gives the soldier its new level. The spearman's row then
        // levels the spearman up for its own price (120 gold); cancelled with the swordsman's row
        // selected, it is the spearman's upgrade that is cancelled and refunded.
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

                s.Command("BlackSmithViewController CancelUpgrade");
                s.Command("BlackSmithViewController DoCancel");
                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_eBuildingState == BUILDING_STATE.BS_IDLE, 3000));
                Assert.Equal(101, TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ>().Single().m_nSoldierIndex);
                Assert.Equal(5000, UserDataManager.Instance.GetGold());
                s.Command("BlackSmithViewController DoLevelUp");
                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_eBuildingState == BUILDING_STATE.BS_DEVELOP, 3000));
                Assert.Equal(4900, UserDataManager.Instance.GetGold());
                Assert.Equal(1, UserDataManager.Instance.GetSoldierInfo(101).m_byLevel);

                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(101).m_byLevel == 2, 3000));
                Assert.Equal(101, TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_COMPLETE_REQ>().Single().m_nSoldierIndex);
                Assert.Equal(BUILDING_STATE.BS_IDLE, UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_eBuildingState);

                s.Command("BlackSmithViewController SelectLevelUpUnit BlackSmithViewController/UpgradeListGrid/02/Msg_Select");
                s.Command("BlackSmithViewController DoLevelUp");
                Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == 4780, 3000));
                s.Command("BlackSmithViewController SelectLevelUpUnit BlackSmithViewController/UpgradeListGrid/01/Msg_Select");
                s.Command("BlackSmithViewController DoCancel");
                Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == 4900, 3000));
                Assert.Equal(new[] { 101, 102 }, TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_CANCEL_REQ>().Select(r => r.m_nSoldierIndex));
                s.Command("BlackSmithViewController SelectLevelUpUnit BlackSmithViewController/UpgradeListGrid/02/Msg_Select");
                s.Command("BlackSmithViewController DoLevelUp");
                Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == 4780, 3000));
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(102) != null && UserDataManager.Instance.GetSoldierInfo(102).m_byLevel == 2, 3000));
                Assert.Equal((102, 2), (TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ>().Last().m_nSoldierIndex, TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_LEVELUP_REQ>().Last().m_nSoldierLevel));
                Assert.Equal(2, UserDataManager.Instance.GetSoldierInfo(101).m_byLevel);
            }
        }

        const string BuildShop = "BuildController/_BuildViewController/menuRootObject/MenuBuild(Clone)/";

        // The build shop's row of the production tab (named by its order) placed and its bar's OK pressed.
        static void PlaceFromTheBuildShop(TownSession s, string row)
        {
            s.Command("Btn_Build OnClick");
            s.Command("_BuildViewController OnClickTabProduct");
            s.Command("TownMainViewController InvokeSelectConstructionBuilding " + BuildShop + "BuildScrollView2/Grid/" + row + "/Frame/SelectButton");
            s.Command("TownMainViewController InvokeBuildBarAcceptButton");
        }

        static void AcceptWhenDone(TownSession s, long key)
        {
            Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 3000));
            s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");
            Assert.True(s.Until(() => TownSession.Building<DefaultBuilding>(key) != null && TownSession.Building<DefaultBuilding>(key).BuildingState == BUILDING_STATE.BS_IDLE, 3000));
        }

        static BuildingLevelUpWindowView Windows()
        {
            return TownMaster.Instance.TownMainView._BuildingLevelUpWindowView;
        }

        // The building's upgrade window shows the next level's price; its OK upgrades it for that
        // gold, and the completion is accepted when the time is up.
        static void UpgradeAndAccept(TownSession s, string name, long key, BuildingUpgradeUI window, int price, int goldLeft)
        {
            if (name != null)
                s.Command("TownMaster SelectBuildingMaster " + name);
            s.Command("TownMainViewController InvokeOpenBuildUpgradeWindow");
            Assert.Equal(TownMaster.Instance.NumberFormatConverter(price), window.BuildingUpgrade_NeedGold.text);
            s.Command("TownMainViewController InvokeUpgradeBuilding");
            Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == goldLeft, 3000));
            AcceptWhenDone(s, key);
        }

        // The builder account has a city hall alone: the shop's city hall row is at its limit and
        // locked; a town without a storehouse holds no gold, so the storehouse's 40 gold are paid
        // in zen (the conversion window's OK builds it), and with it the barracks' 60 gold are paid
        // in gold. Each building is built in its time and accepted, each with a key of its own: two
        // gold mines (50 gold each) both stand after the next building list, and a third is locked.
        [Fact]
        public void BuildShopBuildsEachKindOfBuildingAndLocksOnesAtTheirLimit()
        {
            using (TownSession s = TownSession.InTown("builder"))
            {
                s.Command("Btn_Build OnClick");
                BuildShopBtnView cityHall = GameObject.Find(BuildShop + "BuildScrollView0/Grid/001").GetComponent<BuildShopBtnView>();
                Assert.True(cityHall.IsLock);
                Assert.Equal("You cannot build any more of this building.", cityHall.LimitDesc.text);

                PlaceFromTheBuildShop(s, "004");
                Assert.Empty(TownSession.Received<WD_ProtocolTown.CGS_CREATE_BUILDING_REQ>());
                Assert.Equal("(Gold 40)", TownMaster.Instance.TownMainView.Label_ConvertCashUseNeedResourceMsg.text);
                s.Command("TownMainViewController CallBuildBuilding");
                Assert.True(s.Until(() => TownSession.Building<DefaultBuilding>(3302) != null, 3000));
                AcceptWhenDone(s, 3302);

                PlaceFromTheBuildShop(s, "003");
                Assert.True(s.Until(() => TownSession.Building<DefaultBuilding>(3303) != null, 3000));
                AcceptWhenDone(s, 3303);

                PlaceFromTheBuildShop(s, "002");
                AcceptWhenDone(s, 3304);
                PlaceFromTheBuildShop(s, "002");
                AcceptWhenDone(s, 3305);
                s.Command("Btn_Build OnClick");
                Assert.True(GameObject.Find(BuildShop + "BuildScrollView2/Grid/002").GetComponent<BuildShopBtnView>().IsLock);

                var requests = TownSession.Received<WD_ProtocolTown.CGS_CREATE_BUILDING_REQ>();
                Assert.Equal(new[] { 10401, 10301, 10201, 10201 }, requests.Select(r => r.m_nBuildingIndex));
                Assert.Equal(new[] { 1, 0, 0, 0 }, requests.Select(r => r.m_nNeedCashPoint));
                Assert.Equal(40, UserDataManager.Instance.GetGold());
                Assert.Equal(99, UserDataManager.Instance.GetCash());
                Assert.Equal(BUILDING_TYPE.BT_BARRACKS, TownSession.Building<DefaultBuilding>(3303).Type);
                Assert.Equal(new long[] { 3302, 3303, 3304, 3305 }, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_STATE_CHANGE_REQ>().Select(r => r.m_nBuildingDBKey));
                TownMaster.Instance._BuildController.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_ACK>().Count == 1, 3000));
                s.Frames(30);
                foreach (long key in new long[] { 3304, 3305 })
                {
                    Assert.Equal(BUILDING_STATE.BS_IDLE, TownSession.Building<DefaultBuilding>(key).BuildingState);
                    Assert.True(requests[(int)(key - 3302)].m_kPos.Compare(UserDataManager.Instance.GetBuildingInfoByDBKey(key).m_stPos));
                }

            }
        }

        // The blacksmith's upgrade window shows the next level's price; its upgrade takes 4800 of
        // the 5000 gold and makes it the level 2 blacksmith; the storehouse's 300 are then more
        // than the player has: no request, the window offers the 100 short for zen. The mine's
        // upgrade (100) then runs; the next building list keeps each: the level 2 blacksmith, the
        // level 1 storehouse and the mine upgrading with its time left.
        [Fact]
        public void UpgradingAnyBuildingLevelsItUpAndIsRefusedWithoutTheGold()
        {
            using (TownSession s = TownSession.InTown())
            {
                UpgradeAndAccept(s, "BlackSmith", 3006, Windows()._UpgradeUI_BlackSmith, 4800, 200);
                Assert.Equal(10502, UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_nBuildingIndex);
                Assert.Equal(10502, TownSession.Building<DefaultBuilding>(3006).TableIndex);

                s.Command("TownMaster SelectBuildingMaster StoreHouse");
                s.Command("TownMainViewController InvokeOpenBuildUpgradeWindow");
                s.Command("TownMainViewController InvokeUpgradeBuilding");
                s.Frames(30);
                Assert.Equal(new long[] { 3006 }, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_UPGRADE_REQ>().Select(r => r.m_nBuildingDBKey));
                Assert.Equal("(Gold 100)", TownMaster.Instance.TownMainView.Label_ConvertCashUseNeedResourceMsg.text);
                Assert.Equal(10401, TownSession.Building<DefaultBuilding>(3004).TableIndex);

                StartMineUpgrade(s);
                TownMaster.Instance._BuildController.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_ACK>().Count == 1, 3000));
                s.Frames(30);
                Assert.Equal(10502, TownSession.Building<DefaultBuilding>(3006).TableIndex);
                Assert.Equal(10401, TownSession.Building<DefaultBuilding>(3004).TableIndex);
                Assert.Equal(BUILDING_STATE.BS_UPGRADE, Mine().BuildingState);
                Assert.InRange(UserDataManager.Instance.GetBuildingInfoByDBKey(3002).m_nRemainBuildSec, 1, 3);
            }
        }

        // A building moved with the edit mode's arrows and left there is sent on the next touch
        // (CGS_BUILDING_MOVE_REQ, the tile's centre); one moved onto the storehouse is not. The
        // layout the stand-in keeps is what a later building list holds.
        [Fact]
        public void AMovedBuildingIsSentOnTheNextTouchAndStandsThereAfterTheBuildingList()
        {
            using (TownSession s = TownSession.InTown())
            {
                Camera camera = TownMaster.Instance.TownMenuView._LandCamera.TargetCamera;
                System.Action<string, int> moveAndTouch = (arrow, times) =>
                {
                    s.Command("TownMaster SelectBuildingMaster GoldMine");
                    s.Command("TownMainViewController InvokeBuildEditModeOn");
                    for (int i = 0; i < times; i++)
                        s.Command("TownMainViewController InvokeReBuildMove_" + arrow);
                    s.Command("TownMainViewController InvokeBuildEditModeOff");
                    s.Command("TownMaster SelectBuildingMaster GoldMine");
                    Vector3 touch = camera.WorldToScreenPoint(Mine().GetPosition());
                    s.Command("tap " + touch.x + " " + touch.y);
                    s.Frames(30);
                };
                moveAndTouch("Down", 5);
                Assert.Empty(TownSession.Received<WD_ProtocolTown.CGS_BUILDING_MOVE_REQ>());

                moveAndTouch("Up", 5);
                moveAndTouch("Left", 2);
                WD_ProtocolTown.CGS_BUILDING_MOVE_REQ move = TownSession.Received<WD_ProtocolTown.CGS_BUILDING_MOVE_REQ>().Single();
                Assert.Equal(3002, move.m_nBuildingDBKey);
                Assert.Equal(new[] { 12.5f, 20.5f }, new[] { move.m_kPos.m_fPosX, move.m_kPos.m_fPosY });
                Assert.Equal(12.5f, UserDataManager.Instance.GetBuildingInfoByDBKey(3002).m_stPos.m_fPosX);

                TownMaster.Instance._BuildController.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_ACK>().Count == 1, 3000));
                s.Frames(30);
                Assert.Equal(new[] { 12.5f, 20.5f }, new[] { Mine().GetPosition().x, Mine().GetPosition().z });
            }
        }

        // A tap on the gold mine selects it; in the edit mode (the layout editor) a tap selects it
        // there and a drag moves it to the tile under the finger, and the editor's save sends the
        // layout (CGS_MOVE_BUILDINGLIST_REQ) with the mine's new tile, which the ACK makes its own.
        [Fact]
        public void InTheEditModeADragMovesTheBuildingAndTheSaveSendsItsNewTile()
        {
            using (TownSession s = TownSession.InTown())
            {
                Camera camera = LandCamera.Instance.TargetCamera;
                Vector3 mine = camera.WorldToScreenPoint(Mine().GetPosition()), tile = camera.WorldToScreenPoint(new Vector3(12.5f, 0f, 20.5f));
                s.Command("tap " + mine.x + " " + mine.y);
                s.Frames(30);
                Assert.Same(Mine(), RebuildUIViewController.Instance.SelectedBuilding);
                s.Command("TownMainViewController InvokeBuildEditModeOn");
                s.Command("tap " + mine.x + " " + mine.y);
                s.Frames(30);
                s.Command("drag " + mine.x + " " + mine.y + " " + tile.x + " " + tile.y);
                s.Frames(30);
                Assert.Equal(new[] { 12.5f, 20.5f }, new[] { Mine().GetPosition().x, Mine().GetPosition().z });

                s.Command("RebuildUIViewController OnClick_Save");
                Assert.True(s.Until(() => TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.VIEW, 3000));
                WD_Struct.BuildingMoveData moved = TownSession.Received<WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ>().Single().m_kList.elementVector.Single();
                Assert.Equal(3002, moved.m_nBDIdentity);
                Assert.Equal(new[] { 12.5f, 20.5f }, new[] { moved.m_kPos.m_fPosX, moved.m_kPos.m_fPosY });
                Assert.Equal(12.5f, UserDataManager.Instance.GetBuildingInfoByDBKey(3002).m_stPos.m_fPosX);
            }
        }

        // On a device whose locale writes decimal commas, the edit mode's draft of the active layout
        // (written when the editor opens) still reads back as the layout: once another layout is the
        // active one, the first layout's tab shows the mine where it stood (14.5, 20.5).
        [Fact]
        public void TheLayoutDraftReadsBackInACommaLocale()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            string cache = PlayerLoopHost.TemporaryCachePath;
            PlayerLoopHost.TemporaryCachePath = System.IO.Directory.CreateTempSubdirectory("town-cache").FullName;
            try
            {
                using (TownSession s = TownSession.InTown())
                {
                    System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    s.Command("TownMaster SelectBuildingMaster GoldMine");
                    s.Command("TownMainViewController InvokeBuildEditModeOn");
                    s.Command("RebuildUIViewController OnClick_RebuildEnd");
                    UserDataManager.Instance.GetUserData().m_eBDDeckType = BUILDING_DECK_TYPE.BD_DECK_2;
                    s.Command("TownMaster SelectBuildingMaster GoldMine");
                    s.Command("TownMainViewController InvokeBuildEditModeOn");
                    s.Command("RebuildUIViewController SelectTown_1");
                    Assert.Equal(new[] { 14.5f, 20.5f }, new[] { Mine().GetPosition().x, Mine().GetPosition().z });
                }
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
                PlayerLoopHost.TemporaryCachePath = cache;
            }
        }

        // The tree's removal takes its 2 s and then asks the server (CGS_DESTROY_BUILDING_REQ):
        // its 100 gold are paid, the ACK's zen found is the player's and the tree is gone, also from
        // the next building list; the boulder's 6000 gold are more than the player has (no request);
        // the damaged totem's repair is paid (the 201 gold its window states, the zen found kept) and
        // it stands again, also in the next building list, where the repair-all window finds nothing.
        [Fact]
        public void ObstaclesAreClearedForTheirPriceAndTheDamagedGimmickIsRepaired()
        {
            using (TownSession s = TownSession.InTown())
            {
                Assert.Equal(BUILDING_STATE.BS_DESTROY, TownSession.Building<DefaultBuilding>(3013).BuildingState);
                s.Command("TownMaster SelectBuildingMaster Tree");
                s.Command("RebuildUIViewController OnClick_RemoveElimination");
                s.Frames(30);
                Assert.Empty(TownSession.Received<WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ>());
                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3011) == null, 3000));
                Assert.Equal(3011, TownSession.Received<WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ>().Single().m_nBuildingDBKey);
                Assert.Equal(102, UserDataManager.Instance.GetCash());
                Assert.Null(TownSession.Building<DefaultBuilding>(3011));
                TownMaster.Instance._BuildController.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_ACK>().Count == 1, 3000));
                s.Frames(30);
                Assert.Null(UserDataManager.Instance.GetBuildingInfoByDBKey(3011));
                Assert.Null(TownSession.Building<DefaultBuilding>(3011));

                s.Command("TownMaster SelectBuildingMaster Rock");
                s.Command("RebuildUIViewController OnClick_RemoveElimination");
                s.Frames(90);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_DESTROY_BUILDING_REQ>());
                Assert.Equal("Not enough gold to clear this.", TownMaster.Instance.WarnningMessage.text);

                s.Command("TownMaster SelectBuildingMaster Totem");
                s.Command("TownMainViewController OpenGimmickOneRestoreWindow");
                Assert.Equal("201", TownMaster.Instance.TownMainView._GimmickRestoreView.Label_NeedGold.text);
                s.Command("TownMainViewController RestoreBuilding");
                Assert.True(s.Until(() => TownSession.Building<DefaultBuilding>(3013).BuildingState == BUILDING_STATE.BS_IDLE, 3000));
                Assert.Equal(3013, TownSession.Received<WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ>().Single().m_nBuildingIdentity);
                Assert.Equal(4699, UserDataManager.Instance.GetGold());
                Assert.Equal(102, UserDataManager.Instance.GetCash());
                TownMaster.Instance._BuildController.ReqBuildingList(UserDataManager.Instance.GetUserDBKey(), false);
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GSC_BUILDING_LIST_ACK>().Count == 2, 3000));
                s.Frames(30);
                Assert.Equal(BUILDING_STATE.BS_IDLE, UserDataManager.Instance.GetBuildingInfoByDBKey(3013).m_eBuildingState);
                s.Command("TownMainViewController OpenGimmickAllRestoreWindow");
                Assert.Equal("No building needs restoring.", TownSession.Warning());
            }
        }

        // The special team opens at player level 2: at level 1 it warns. The city hall's upgrade
        // (its level 2 needs player level 1) gives 10 experience, which WD_UserLevel puts at level
        // 2: the client asks for the level (CGS_USER_LEVEL_UPGRADE_REQ), and back in the town menu
        // the special team is there.
        [Fact]
        public void TheCityHallsExperienceRaisesThePlayerLevelWhichOpensTheSpecialTeam()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMainViewController GoToSpecialTeam");
                Assert.Equal("Opens at player level 2.", TownMaster.Instance.WarnningMessage.text);

                UpgradeAndAccept(s, "CityHall", 3001, Windows()._UpgradeUI_CityHall, 1000, 4000);
                Assert.True(s.Until(() => UserDataManager.Instance.GetLevel() == 2, 3000));
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ>());
                Assert.Equal(10102, TownSession.Building<DefaultBuilding>(3001).TableIndex);
                Assert.Equal(4500, UserDataManager.Instance.GetGold());

                Assert.False(ObjectManager.Instance.Obj_SpecialTeam1.activeSelf);
                s.Command("Btn_Build OnClick");
                s.Command("Btn_TownMenu OnClick");
                Assert.True(ObjectManager.Instance.Obj_SpecialTeam1.activeSelf);
            }
        }

        // The shielded account's shield at the town's start is shown counting down; the week's
        // shield (150 zen) is more zen than it has: no request; the day's (10 zen) is bought
        // (CGS_BUY_USE_ITEM_REQ with its shop row) and replaces it, and is still shown (counting
        // down) back from a visit to a player the friend search found.
        [Fact]
        public void TheShieldAtTheStartIsShownAndABoughtShieldReplacesIt()
        {
            using (TownSession s = TownSession.InTown("shielded"))
            {
                Assert.Equal(900, UserDataManager.Instance.MyShield.m_nBuffIndex);
                Assert.InRange(UserDataManager.Instance.MyShield.m_fRemainSec, 7100f, 7200f);
                Assert.Equal(TownMaster.Instance.SecondToViewTime(UserDataManager.Instance.MyShield.m_fRemainSec), TownMaster.Instance.Label_RemainTime.text);

                const string Shields = "CashShopViewController/menuRootObject/MenuCashShop/Category_Shield/";
                s.Command("Btn_Shop OnClick");
                s.Command(Shields + "02/Buttons/Msg OnClick");
                s.Frames(30);
                Assert.Empty(TownSession.Received<WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ>());

                s.Command(Shields + "01/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyShieldAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.MyShield.m_nBuffIndex == 901, 3000));
                Assert.Equal(1, TownSession.Received<WD_ProtocolShop.CGS_BUY_USE_ITEM_REQ>().Single().m_nShopIndex);
                Assert.Equal(90, UserDataManager.Instance.GetCash());
                s.Frames(10);
                Assert.InRange(UserDataManager.Instance.MyShield.m_fRemainSec, 86000f, 86400f);
                Assert.Equal(TownMaster.Instance.SecondToViewTime(UserDataManager.Instance.MyShield.m_fRemainSec), TownMaster.Instance.Label_RemainTime.text);

                const string Found = "FriendsViewController/_SearchFindListView/DPanel_FriendList/FriendListGrid/Friend1/MyFriend_VisitBtnMsg";
                s.Command("Btn_TownMenu OnClick");
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Friend");
                s.Command("SearchInput OnSelect true");
                s.Command("SearchInput OnInput Friend1");
                s.Command("FriendsViewController SearchFriend");
                Assert.True(s.Until(() => GameObject.Find(Found) != null, 3000));
                s.Command("FriendsViewController VisitTown " + Found);
                Assert.True(s.Until(() => s.Scenes.Contains("FriendTown"), 3000));
                s.Command("FriendTownView ExitFriendTown");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_PROTECT_BUFF_TIME_REQ>().Count == 2 && TownMaster.Instance != null, 3000));
                s.Frames(10);
                Assert.Equal(901, UserDataManager.Instance.MyShield.m_nBuffIndex);
                Assert.InRange(UserDataManager.Instance.MyShield.m_fRemainSec, 86000f, 86400f);
                Assert.Equal(TownMaster.Instance.SecondToViewTime(UserDataManager.Instance.MyShield.m_fRemainSec), TownMaster.Instance.Label_RemainTime.text);
            }
        }

        // A shield whose countdown runs out in the town turns the town's shield off, as a shield
        // the login tells ended does.
        [Fact]
        public void AShieldThatRunsOutIsNoLongerShown()
        {
            using (TownSession s = TownSession.InTown("shielded"))
            {
                Assert.True(ObjectManager.Instance.Obj_ShieldOn.activeSelf);
                UserDataManager.Instance.MyShield.m_fRemainSec = 1f;
                TownMaster.Instance.CheckNowActiveShield();
                Assert.True(s.Until(() => !ShieldControlView.Instance.IsStart, 300));
                Assert.False(ObjectManager.Instance.Obj_ShieldOn.activeSelf);
                Assert.True(ObjectManager.Instance.Obj_ShieldOff.activeSelf);
            }
        }

        // A placement guide tile over a building turns red (building there is not possible), and
        // back to green once it is off the building; a tile beside it, on the same material,
        // keeps its own colour.
        [Fact]
        public void AGuideTileOverABuildingShowsThatItCannotBeBuiltThere()
        {
            PlayerLoopHost.Reset();
            BoxCollider building = new GameObject("Building") { tag = "Building" }.AddComponent<BoxCollider>();
            Material grid = new Material((Shader)null);
            GuideGridTile[] tiles = new GuideGridTile[2];
            for (int i = 0; i < 2; i++)
            {
                tiles[i] = new GameObject("GuideGridTile").AddComponent<GuideGridTile>();
                tiles[i].GridMaterialGreen = new Material((Shader)null) { color = Color.green };
                tiles[i].GridMaterialRed = new Material((Shader)null) { color = Color.red };
                tiles[i].renderer.sharedMaterial = grid;
            }
            GuideGridTile tile = tiles[0];

            tile.SendMessage("OnTriggerStay", building);
            tile.SendMessage("LateUpdate");
            tiles[1].SendMessage("LateUpdate");
            Assert.False(tile.IsWarning());
            Assert.Equal(Color.red, tile.renderer.material.color);
            Assert.Equal(Color.green, tiles[1].renderer.material.color);
            tile.SendMessage("OnTriggerExit", building);
            tile.SendMessage("LateUpdate");
            Assert.Equal(Color.green, tile.renderer.material.color);
            PlayerLoopHost.Reset();
        }

        // A chatty resident whose idle time is up but who has no talk of its own leaves the
        // resident beside it free for others to talk to.
        [Fact]
        public void AChattyResidentWithNoTalkLeavesItsNeighbourFree()
        {
            using (TownSession s = TownSession.InTown())
            {
                ResidentDoobo doobo = new GameObject("Doobo").AddComponent<ResidentDoobo>();
                doobo.TalkIdleTime = 0f;
                Resident neighbour = new GameObject("Neighbour").AddComponent<Resident>();
                Assert.True(s.Until(() => EntityMaster.Instance.UpdateEntities.Contains(neighbour), 30));
                neighbour.Stop();
                s.Frames(30);
                Assert.False(neighbour.IsReserveTalk);
                Assert.True(neighbour.IsTalkableResident());
            }
        }
    }
}
