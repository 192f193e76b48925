using System.Linq;
using UnityEngine;
using WD_Define;
using Xunit;

namespace Game.Tests
{
    /// The resource and soldier jobs run from the start: console lines send what the town's buttons
    /// send, the stand-in server answers from account.json (player1's gold mine 3002, barracks 3003,
    /// blacksmith 3006, guardian 3007, crystal temple 3008, lantern factory 3009; the keyholder
    /// account's key timer is up at login).
    public class ResourceJobTests
    {
        static int Gold { get { return UserDataManager.Instance.GetGold(); } }

        // The mine is full at town start (the server's resource list holds 1000, its limit); the
        // collect button sends the harvest for it once while the reply is out, the reply's totals are
        // the player's and the mine starts again from nothing, counting the seconds that pass. The
        // next harvest adds what it made since (10 gold a second, WD_Building), not a full mine.
        [Fact]
        public void CollectingTheFullMineSendsOneHarvestAndTheRepliedTotalsBecomeThePlayers()
        {
            using (TownSession s = TownSession.InTown())
            {
                CollectBuilding mine = TownSession.Building<CollectBuilding>(3002);
                Assert.True(s.Until(() => mine.HaveResourceGold == 1000, 3000));
                Assert.Same(mine, mine.ProductBehavior._resourceIconInst.GetComponent<ResourceIconViewController>().OwnerBuilding);
                for (int i = 0; i < 2; i++)
                {
                    s.Command("TownMaster SelectBuildingMaster GoldMine");
                    s.Command("TownMainViewController InvokeGetResourceNow");
                }

                Assert.True(s.Until(() => Gold == 6000, 3000));
                Assert.Equal(3002, TownSession.Received<WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ>().Single().m_nBuildingIdentity);
                Assert.True(mine.HaveResourceGold < 1000);
                Assert.Equal(500, UserDataManager.Instance.GetHeroExp());

                // From then on the mine counts each second once.
                System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
                s.Until(() => clock.Elapsed.TotalSeconds >= 3, 100000);
                Assert.InRange(mine.AccumulateTime, clock.Elapsed.TotalSeconds - 0.5, clock.Elapsed.TotalSeconds + 0.5);
                float held = mine.HaveResourceGold;
                s.Command("TownMaster SelectBuildingMaster GoldMine");
                s.Command("TownMainViewController InvokeGetResourceNow");
                Assert.True(s.Until(() => Gold > 6000, 3000));
                Assert.InRange(Gold - 6000, held - 20, held + 20);
                Assert.Equal(2, TownSession.Received<WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ>().Count);

                // A mine built now (3016) makes nothing while it is built (its collect sends nothing), then
                // counts from its completion: a harvest adds what it shows, and after a visit the resource
                // list gives it back what it made, which the next harvest adds.
                s.Command("Btn_Build OnClick");
                s.Command("_BuildViewController OnClickTabProduct");
                s.Command("TownMainViewController InvokeSelectConstructionBuilding BuildController/_BuildViewController/menuRootObject/MenuBuild(Clone)/BuildScrollView2/Grid/002/Frame/SelectButton");
                s.Command("TownMainViewController InvokeBuildBarAcceptButton");
                Assert.True(s.Until(() => TownSession.Building<CollectBuilding>(3016) != null, 3000));
                Harvest(s, 3016);
                s.Frames(10);
                Assert.Equal(2, TownSession.Received<WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ>().Count);
                Assert.True(s.Until(() => GameObject.Find("Btn_UpgradeAccept") != null, 3000));
                s.Command("BuildController UpgradingCompleteAccept Btn_UpgradeAccept");
                Assert.True(s.Until(() => TownSession.Building<CollectBuilding>(3016).HaveResourceGold >= 30, 100000));
                HarvestAddsWhatItShows(s, 3016);
                System.DateTime harvested = System.DateTime.UtcNow;
                Assert.True(s.Until(() => TownSession.Building<CollectBuilding>(3016).HaveResourceGold >= 20, 100000));

                BattleJobTests.EnterStage1_2(s);
                // The stand-in counts the mine's 10 a second on its clock from the harvest (before its reply was
                // seen) to the list (asked for after the exit).
                System.DateTime left = System.DateTime.UtcNow;
                s.Command("NewBattleUI_Base OnClickBtnExit");
                s.Command("CommonPopupView OnClickOKButton");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK>().Count == 2 && TownSession.Building<CollectBuilding>(3016) != null, 3000));
                s.Frames(10);
                WD_Struct.ProductResourceInfo[] listed = TownSession.Sent<WD_ProtocolTown.GCS_PRODUCT_RESOURCELIST_ACK>().Last().m_ResourceInfoList.elementVector.ToArray();
                Assert.Equal(new long[] { 3002, 3016 }, listed.Select(r => r.m_nBuildingDBKey));
                Assert.InRange(listed[1].m_nResource, (int)(10 * (left - harvested).TotalSeconds), 1000);
                Assert.Equal(listed[1].m_nResource, TownSession.Building<CollectBuilding>(3016).AlreadyHaveResourceGold);
                Assert.True(s.Until(() => TownSession.Building<CollectBuilding>(3016).HaveResourceGold > listed[1].m_nResource, 100000));
                HarvestAddsWhatItShows(s, 3016);
            }
        }

        static void Harvest(TownSession s, long key)
        {
            TownMaster.Instance.SelectBuildingMaster(TownSession.Building<CollectBuilding>(key).gameObject);
            s.Command("TownMainViewController InvokeGetResourceNow");
        }

        static void HarvestAddsWhatItShows(TownSession s, long key)
        {
            int before = Gold, harvests = TownSession.Received<WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ>().Count;
            float held = TownSession.Building<CollectBuilding>(key).HaveResourceGold;
            Harvest(s, key);
            Assert.True(s.Until(() => Gold > before, 3000));
            Assert.Equal(key, TownSession.Received<WD_ProtocolTown.CGS_RESOURCE_HARVEST_REQ>()[harvests].m_nBuildingIdentity);
            Assert.InRange(Gold - before, held - 20, held + 20);
        }

        const string TempleTabs = "CrystalTempleViewController/menuRootObject/MenuCrystalTemple(Clone)/ProductionList_Grids";

        // The temple's icon opens its view: the town tab's second buff waits for temple level 2 and
        // its button sends nothing; the town buff is made in its 3 s for 100 gold and then cuts build
        // times by its 10%; the battle buff is bought (100 gold, 50 mana stone) and cancelled, which
        // gives back what it took, and bought again and made: the made buff is the battle buff.
        [Fact]
        public void TempleBuffIsBoughtCancelledOrMadeAndTheMadeBuffCutsBuildTime()
        {
            using (TownSession s = TownSession.InTown())
            {
                CrystalTempleBuilding temple = TownSession.Building<CrystalTempleBuilding>(3008);
                s.Command("TownMaster SelectBuildingMaster CrystalTemple");
                s.Command("TownMainViewController InvokeOpenView TownMaster/BuildingIcons/TempleNotice(Clone)/Msg_Link");
                Assert.Equal("Available from building level 2", GameObject.Find(TempleTabs + "0/02_102").GetComponent<BuffProductListItemView>().Label_LockDec.text);
                s.Command(TempleTabs + "0/02_102/BtnMsg OnClick");

                s.Command(TempleTabs + "0/01_101/BtnMsg OnClick");
                Assert.True(s.Until(() => UserDataManager.Instance.MyBuffList.elementVector.Count == 1, 6000));
                Assert.Equal(4900, Gold);
                Assert.Equal(90f, TownBuffManager.GetBuildTime(100));

                s.Command("CrystalTempleViewController OnClickTab2");
                s.Command(TempleTabs + "1/01_111/BtnMsg OnClick");
                Assert.True(s.Until(() => temple.BuildingState == BUILDING_STATE.BS_DEVELOP, 3000));
                Assert.Equal((4800, 2950), (Gold, UserDataManager.Instance.GetManaStone()));
                Assert.Equal("Buff111", GameObject.Find("CrystalTempleViewController/menuRootObject/MenuCrystalTemple(Clone)/ProducingSlot0").GetComponent<UISprite>().spriteName);
                s.Command("CrystalTempleViewController OnClickCancelBuff");
                Assert.True(s.Until(() => temple.BuildingState == BUILDING_STATE.BS_IDLE, 3000));
                Assert.Equal((4900, 3000), (Gold, UserDataManager.Instance.GetManaStone()));
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_CANCEL_BUFF_REQ>());

                s.Command(TempleTabs + "1/01_111/BtnMsg OnClick");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ>().Count == 2, 6000));
                Assert.True(s.Until(() => UserDataManager.Instance.MyBuffList.elementVector.Single().m_nBuffIndex == 111, 3000));
                Assert.Equal(new[] { 101, 111, 111 }, TownSession.Received<WD_ProtocolTown.CGS_REGISTER_BUFF_REQ>().Select(r => r.m_nBuffIndex));
            }
        }

        const string KeyPacks = "CashShopViewController/menuRootObject/MenuCashShop/Category_StageKey/";

        // The keyholder's next key is due at login: one request brings it (the next is 600 s away).
        // The 30-key pack would pass the cap of 30 and is refused; each 3-key pack's reply adds its
        // keys and takes its 10 zen.
        [Fact]
        public void StageKeyComesWhenItsTimeIsUpAndPacksAreBoughtUpToTheCap()
        {
            using (TownSession s = TownSession.InTown("keyholder"))
            {
                Assert.True(s.Until(() => UserDataManager.Instance.GetStageKey() == 5, 3000));
                s.Frames(100);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_CREATE_KEY_REQ>());

                s.Command("Btn_Shop OnClick");
                s.Command(KeyPacks + "0102/Buttons/Msg OnClick");
                Assert.Equal("You cannot hold that many stage keys.", TownSession.Warning());
                s.Command(KeyPacks + "0101/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyStageKeyAccept");

                Assert.True(s.Until(() => UserDataManager.Instance.GetStageKey() == 8, 3000));
                Assert.Equal(1, TownSession.Received<WD_ProtocolShop.CGS_BUY_STAGEKEY_REQ>().Single().m_nShopIndex);
                Assert.Equal(90, UserDataManager.Instance.GetCash());
                s.Command(KeyPacks + "0101/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyStageKeyAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetStageKey() == 11, 3000));
                Assert.Equal(80, UserDataManager.Instance.GetCash());
            }
        }

        // The storehouse lists the account's items and shows the chosen one; its upgrade raises
        // the store level once (level 2 is the last); the lantern factory's view lists what it makes.
        // With 200 gold (builder) the upgrade's 500 are refused: the server's error shows, the level
        // and the gold stay.
        [Fact]
        public void StorehouseShowsItsItemsItsUpgradeRaisesTheLevelOnceAndTheFactoryListsItsProducts()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_STOREHOUSE OnClick");
                StoreHouseViewController store = Object.FindObjectOfType<StoreHouseViewController>();
                System.Collections.Generic.List<StoreItemViewController> rows = UserDataManager.Instance._StoreHouseItemViewList;
                Assert.Equal(new[] { 300001, 300002, 701002, 400001, 400003 }, rows.Select(r => r.ItemInfo.m_nIndex));
                Assert.Equal("5/50", store.Label_SlotCount.text);
                rows[1].Msg_SelectItem.SendMessage("OnClick");
                Assert.Equal("Lantern bundle", store.Label_SelectItemName.text);

                s.Command("Btn_BT_WarehouseUpgrade OnClick");
                s.Command("_WareHouseUpgradeView OnClickUpgrade");
                Assert.True(s.Until(() => UserDataManager.Instance.GetUserData().m_byStoreLevel == 2, 3000));
                Assert.Equal(4500, Gold);
                Assert.Equal(60, UserDataManager.Instance.GetWareHouseMaxCount());
                s.Command("_WareHouseUpgradeView OnClickUpgrade");
                s.Frames(30);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_LEVELUP_STORE_REQ>());

                s.Command("TownMaster SelectBuildingMaster LanternFactory");
                s.Command("Btn_BT_ProductItem OnClick");
                Assert.Equal(new[] { 300001, 300002 }, Object.FindObjectOfType<ProductItemViewController>().ProductBtnViews.Select(v => v.ItemIndex));
            }
            using (TownSession s = TownSession.InTown("builder"))
            {
                s.Command("Btn_BT_STOREHOUSE OnClick");
                s.Command("Btn_BT_WarehouseUpgrade OnClick");
                s.Command("_WareHouseUpgradeView OnClickUpgrade");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolTown.GSC_LEVELUP_STORE_NAK>().Count == 1, 3000));
                s.Frames(5);
                Assert.Equal("Not enough gold.", TownSession.Warning());
                Assert.Equal((1, 200), (UserDataManager.Instance.GetUserData().m_byStoreLevel, UserDataManager.Instance.GetUserData().m_nGold));
            }
        }

        const string SoldierRows = "ProductSoldierViewController/ProductionItemList/";

        // Two kinds recruited one after the other: a second tap before the reply sends nothing; the
        // second kind's reply charges its price and its completion adds it beside the first. Three or
        // more spearmen queued by holding the button (the count times its price), one tapped in the queue and
        // cancelled (its price back), the others finished with zen come back spearmen, for the zen sent.
        [Fact]
        public void RecruitingTwoKindsInTurnAddsBothToTheSoldiers()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMainViewController GoToBarrack");
                s.Command("ProductSoldierViewController MakeProductItem " + SoldierRows + "01/Frame/_UIButtonMessage");
                s.Command("ProductSoldierViewController MakeProductItem " + SoldierRows + "01/Frame/_UIButtonMessage");
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(101).m_nCount == 11, 3000));
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ>());

                s.Command("ProductSoldierViewController MakeProductItem " + SoldierRows + "02/Frame/_UIButtonMessage");
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(102) != null, 3000));
                Assert.Equal(new[] { 101, 102 }, TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ>().Select(r => r.m_nUnitIndex));
                Assert.Equal(4970, Gold);
                Assert.Equal(11, UserDataManager.Instance.GetSoldierInfo(101).m_nCount);
                Assert.Equal(2, TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_COMPLETE_REQ>().Count);

                ProductSoldierViewController view = Object.FindObjectOfType<ProductSoldierViewController>();
                s.Command("ProductSoldierViewController InvokePressProductSoldier " + SoldierRows + "02/Frame/_UIButtonMessage");
                // A slow frame may add several at once: the count held is the one sent.
                Assert.True(s.Until(() => view.ProductCount >= 3, 300));
                s.Command("ProductSoldierViewController InvokeEndProductSoldier");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ>().Count == 3, 3000));
                int held = TownSession.Received<WD_ProtocolTown.CGS_RECRUIT_UNIT_REQ>().Last().m_nUnitCount;
                Assert.True(held >= 3);
                Assert.True(s.Until(() => Gold == 4970 - 20 * held, 3000));
                ProductItemParameter queued = view.FirstProductingItem;
                Assert.Equal(held.ToString(), queued.CountText.text);
                s.Command(Start.Program.PathOf(queued._UIButtonMessage.transform) + " OnClick");
                Assert.True(s.Until(() => Gold == 4990 - 20 * held, 3000));
                WD_ProtocolTown.CGS_CANCEL_UNIT_REQ cancel = TownSession.Received<WD_ProtocolTown.CGS_CANCEL_UNIT_REQ>().Single();
                Assert.Equal(new[] { 102, 1 }, new[] { cancel.m_nUnitIndex, cancel.m_nUnitCount });
                Assert.Equal((held - 1).ToString(), queued.CountText.text);
                s.Command("ProductSoldierViewController OpenUseCashWindow");
                s.Command("ProductSoldierViewController UseCash");
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(102).m_nCount == held, 3000));
                Assert.Equal(11, UserDataManager.Instance.GetSoldierInfo(101).m_nCount);
                Assert.Equal(100 - TownSession.Received<WD_ProtocolShop.CGS_RECRUIT_USE_ZEN_REQ>().Single().m_nUseCashPoint, UserDataManager.Instance.GetCash());
                Assert.Equal(4990 - 20 * held, Gold);
            }
        }

        // A town without barracks: the barracks button warns with its text and opens nothing.
        [Fact]
        public void BarracksButtonWithoutBarracksWarnsAndOpensNothing()
        {
            using (TownSession s = TownSession.InTown("keyholder"))
            {
                s.Command("TownMainViewController GoToBarrack");
                Assert.Equal("Build barracks first to recruit soldiers.", TownSession.Warning());
                Assert.False(Object.FindObjectOfType<ProductSoldierViewController>().IsViewing);
            }
        }

        const string Skills = "BlackSmithViewController/_SoldierSkillUpMenuView/Grid_SkillList/";

        // Zen finishes the running level-up (the zen sent is taken, the reply's level); once idle, zen sends
        // nothing. The soldier's skill list locks the skill the player cannot pay for, and the other's
        // upgrade reaches the server and its reply is shown.
        [Fact]
        public void BlacksmithFinishesWithZenAndUpgradesASoldiersSkill()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMainViewController GoToBlackSmith");
                s.Command("BlackSmithViewController DoLevelUp");
                Assert.True(s.Until(() => UserDataManager.Instance.GetBuildingInfoByDBKey(3006).m_eBuildingState == BUILDING_STATE.BS_DEVELOP, 3000));
                s.Command("BlackSmithViewController OpenUseCashWindow");
                s.Command("BlackSmithViewController UseCash");
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(101).m_byLevel == 2, 3000));
                WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ zen = TownSession.Received<WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ>().Single();
                Assert.Equal(101, zen.m_nSoldierIndex);
                Assert.True(zen.m_nUseCashPoint > 0);
                Assert.Equal(100 - zen.m_nUseCashPoint, UserDataManager.Instance.GetCash());
                s.Command("BlackSmithViewController UseCash");
                s.Frames(30);
                Assert.Single(TownSession.Received<WD_ProtocolShop.CGS_SOLDIER_LEVELUP_USE_ZEN_REQ>());

                s.Command("BlackSmithViewController SelectSkillUpUnit BlackSmithViewController/UpgradeListGrid/01/Msg_Select");
                SoldierSkillUpSkillItemView charge = GameObject.Find(Skills + "1111").GetComponent<SoldierSkillUpSkillItemView>();
                Assert.True(charge.LockObj.activeSelf);
                Assert.Contains("Needs 10000 gold.", charge.Label_LockCondition.text);
                s.Command("BlackSmithViewController OpenSoldierSkillUpWindow " + Skills + "1101/Msg_OpenSkillUpWindow");
                s.Command("BlackSmithViewController DoSkillUpgrade");

                Assert.True(s.Until(() => TownSession.Warning() == "The skill has been upgraded.", 3000));
                WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ skill = TownSession.Received<WD_ProtocolTown.CGS_SOLDIER_UPGRADE_SKILL_REQ>().Single();
                Assert.Equal(101, skill.m_nSoldierIndex);
                Assert.Equal(1101, skill.m_nSkillIndex);
                Assert.Single(UserDataManager.Instance.MySoldierList.elementVector, x => x.m_nUnitIndex == 101);
            }
        }

        const string Stronghold = "StrongholdViewController/";

        // The guardian holds the server's two soldiers; the player's soldier is placed and taken back;
        // the guild's soldiers come from the server and fill the guild's one slot, so a second kind is
        // refused. The three taken back are the player's again at once (the soldier list sent after the
        // return), and among the soldiers a recruit's completion lists; the view's
        // close button goes back to the town menu, and the emptied guardian, reopened, lists the guild's
        // one soldier alone (gone from the guild's list). A second login in the same start is told the kept
        // soldiers, not the data's ten.
        [Fact]
        public void GuardianTakesAndReturnsSoldiersAndTheGuildsUpToItsSlots()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMaster SelectBuildingMaster Guardian");
                s.Command("Btn_BT_GUARDIAN OnClick");
                StrongholdViewController view = Object.FindObjectOfType<StrongholdViewController>();
                Assert.Equal("2", view.MySoldierSpace.text);
                Assert.Equal("10", view.MySoldierMaxSpace.text);

                s.Command("StrongholdViewController AddMyList " + Stronghold + "Grid_MyHaveSoldierList/01/Msg_BtnMsg");
                Assert.True(s.Until(() => view.MySoldierSpace.text == "3", 3000));
                Assert.Equal(9, UserDataManager.Instance.GetSoldierInfo(101).m_nCount);
                s.Command("StrongholdViewController RemoveMyList " + Stronghold + "Grid_UserPlaceSoldierList/UserSoldierListPrefab(Clone)/Msg_BtnMsg");
                s.Command("StrongholdViewController CallRemoveMyList");
                Assert.True(s.Until(() => view.MySoldierSpace.text == "0", 3000));
                WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ cancel = TownSession.Received<WD_ProtocolTown.CGS_CANCEL_GUARDIAN_REQ>().Single();
                Assert.Equal(3007, cancel.m_nBuildingDBKey);
                Assert.Equal(101, cancel.m_nSoldierIndex);
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(101).m_nCount == 12, 3000));

                s.Command("StrongholdViewController ReqGuildSurportSoldierList");
                Assert.True(s.Until(() => UserDataManager.Instance.MyGuildSoldierList.elementVector.Count == 2, 3000));
                s.Command("StrongholdViewController SelectGuildSoldierList");
                s.Command("StrongholdViewController AddGuildList " + Stronghold + "Grid_GuildHaveSoldierList/01/Msg_BtnMsg");
                Assert.True(s.Until(() => view.GuildSoldierSpace.text == "1", 3000));
                s.Command("StrongholdViewController AddGuildList " + Stronghold + "Grid_GuildHaveSoldierList/02/Msg_BtnMsg");
                s.Frames(30);
                Assert.Equal("No free slot for another kind of soldier.", TownSession.Warning());
                Assert.Equal(new[] { REGISTER_GUARDIAN_TYPE.RGT_NORMAL, REGISTER_GUARDIAN_TYPE.RGT_GUILD },
                    TownSession.Received<WD_ProtocolTown.CGS_REGISTER_GUARDIAN_REQ>().Select(r => r.eType));

                s.Command("TownMainViewController GoToBarrack");
                s.Command("ProductSoldierViewController MakeProductItem ProductSoldierViewController/ProductionItemList/01/Frame/_UIButtonMessage");
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoldierInfo(101).m_nCount == 13, 3000));
                s.Command("TownMainViewController/_GameViewMenuBaseView/CloseButton OnClick");
                Assert.Equal(TownMainViewController.ViewType.TownMenu, TownMaster.Instance.TownMainView.NowViewType);
                s.Command("TownMaster SelectBuildingMaster Guardian");
                s.Command("Btn_BT_GUARDIAN OnClick");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolTown.CGS_GUARDIAN_LIST_REQ>().Count == 2, 3000));
                s.Frames(10);
                Assert.Equal(new[] { "0", "1" }, new[] { view.MySoldierSpace.text, view.GuildSoldierSpace.text });
                s.Command("StrongholdViewController ReqGuildSurportSoldierList");
                Assert.True(s.Until(() => UserDataManager.Instance.MyGuildSoldierList.elementVector[0].m_nCount == 2, 3000));

                SocialJobTests.LogInAgain(s, "player1", 1);
                Assert.Equal(2, TownSession.Received<WD_ProtocolAuth.CGS_USER_LOGIN_REQ>().Count);
                Assert.Equal(13, TownSession.Sent<WD_ProtocolTown.GSC_SOLDIER_LIST_NTF>().Last().m_kSoldierList.elementVector.Single(k => k.m_nUnitIndex == 101).m_nCount);
                Assert.Equal(13, UserDataManager.Instance.GetSoldierInfo(101).m_nCount);
                Assert.Equal(2, UserDataManager.Instance.MyGuildSoldierList.elementVector[0].m_nCount);
            }
        }
    }
}
