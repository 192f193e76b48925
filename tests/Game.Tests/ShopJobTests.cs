using System.Linq;
using UnityEngine;
using WD_ProtocolCommunity;
using WD_ProtocolShop;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shops, packages, attendance, presents, rankings and the profile, from the start: the town's
    /// buttons, the list rows the views build from the sheets, and the stand-in servers.
    /// </summary>
    public class ShopJobTests
    {
        const string CrystalRow = "CashShopViewController/menuRootObject/MenuCashShop/Category_Zen/01/Buttons/Msg";
        const string ItemRow = "ItemShopViewController/menuRootObject/MenuWholeSaleShop(Clone)/ItemShopListGrid/200001/Buttons/MessageBtn";
        const string LanternRow = "ItemShopViewController/menuRootObject/MenuWholeSaleShop(Clone)/ItemShopListGrid/300001/Buttons/MessageBtn";
        const string LanternInfo = "ItemShopViewController/menuRootObject/MenuWholeSaleShop(Clone)/ItemShopListGrid/300001/Buttons/Msg_ItemIndeMessageBtn";

        const string Shop = "CashShopViewController/menuRootObject/MenuCashShop/";
        const string Board = "TownMaster/_AttendanceViewController/menuRootObject/MenuAttendance(Clone)/";
        const string Booboo = "TownMaster/_BoobooShopController/menuRootObject/MenuBoobooShop(Clone)/";
        const string Builders = "TownMaster/_BuilderShopView/Grid_BuilderShopList/";
        const string Events = "TownMaster/_EventMenuViewController/menuRootObject/MenuEventMenu(Clone)/Grid_EventList/Obj_EventListItem(Clone)";
        const string Presents = "TownMaster/_PresentBoxViewController/Grid_PresentList/";
        const string Ranking = "TownMaster/_RankingViewController/menuRootObject/MenuRanking(Clone)/";

        static int Cash { get { return UserDataManager.Instance.GetCash(); } }

        static string Label(string path)
        {
            return GameObject.Find(path).GetComponent<UILabel>().text;
        }

        // The crystals come only with the server's verify reply: the store stand-in answers unpaid,
        // and when a test makes it pay, the stand-in server refuses the receipt.
        [Fact]
        public void CrystalPurchaseCreditsNothingWithoutTheServersVerifyReply()
        {
            using (TownSession s = TownSession.InTown())
            {
                int iCash = Cash;
                s.Command("Btn_Shop OnClick");
                s.Command(CrystalRow + " OnClick");
                s.Command("CashShopViewController BuyCashAccept");
                Assert.True(s.Until(() => TownSession.Received<CGS_BUY_CASHITEM_REQ>().Count == 1, 3000));
                s.Frames(60);

                Assert.Equal("crystal_100", TownSession.Received<CGS_BUY_CASHITEM_REQ>()[0].kInfo.m_szProductID);
                Assert.Empty(TownSession.Received<CGS_VERIFY_CASHITEM_REQ>());
                Assert.Equal(iCash, Cash);
                Assert.False(SolriTroIAPImplement.IsBlockBuy());

                SolriTroUnityPlayerActivity.StorePaysPurchases = true;
                try
                {
                    s.Command("CashShopViewController BuyCashAccept");
                    Assert.True(s.Until(() => TownSession.Received<CGS_VERIFY_CASHITEM_REQ>().Count == 1, 3000));
                    Assert.True(s.Until(() => !SolriTroIAPImplement.IsBlockBuy(), 3000));
                    s.Frames(60);
                }
                finally
                {
                    SolriTroUnityPlayerActivity.StorePaysPurchases = false;
                }

                // The verify request carries the transaction the server issued for this purchase.
                WD_Struct.ReqVerifyCashItemInfo kVerify = TownSession.Received<CGS_VERIFY_CASHITEM_REQ>()[0].m_kInfo;
                Assert.Equal("TID-1001", kVerify.m_szTransactionID);
                Assert.Equal("crystal_100", kVerify.m_szProductID);
                Assert.Single(TownSession.Sent<GSC_VERIFY_CASHITEM_NAK>());
                Assert.Equal(iCash, Cash);
            }
        }

        // The item shop sends the chosen row and count; the ACK's totals and the count bought land
        // in the player's gold and storehouse. The lantern's row is paid in mana stone: one takes
        // 2,000 of the 3,000; the iron ore bought after it (100 gold each) leaves the mana stone as
        // it is, and a second lantern, which the rest cannot pay, is refused without a request. The
        // lantern row's info button shows the lantern.
        [Fact]
        public void ItemPurchaseSendsTheRowAndCountAndTheAckFillsTheStorehouse()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_WHOLESALE_SHOP OnClick");
                s.Command(LanternInfo + " OnClick");
                Assert.Equal("Lantern", Object.FindObjectOfType<ItemShopViewController>()._ProductItemInfoWindowView.Label_ItemName.text);
                s.Command(LanternRow + " OnClick");
                s.Command("ItemShopViewController BuyItemAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(300001) == 4, 3000));
                Assert.Equal(1000, UserDataManager.Instance.GetManaStone());

                s.Command(ItemRow + " OnClick");
                s.Command("ItemShopViewController PlusBuyItem");
                s.Command("ItemShopViewController BuyItemAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(200001) > 0, 3000));
                CGS_BUY_ITEM_REQ kReq = TownSession.Received<CGS_BUY_ITEM_REQ>().Last();
                Assert.Equal(1, kReq.m_nShopIndex);
                Assert.Equal(2, kReq.m_nCount);
                Assert.Equal(2, UserDataManager.Instance.GetItemCountByCode(200001));
                Assert.Equal(4800, UserDataManager.Instance.GetGold());
                Assert.Equal(1000, UserDataManager.Instance.GetManaStone());

                s.Command(LanternRow + " OnClick");
                s.Command("ItemShopViewController BuyItemAccept");
                s.Frames(30);
                Assert.Equal("Not enough resources or storage for this item.", TownSession.Warning());
                Assert.Equal(new[] { 2, 1 }, TownSession.Received<CGS_BUY_ITEM_REQ>().Select(r => (int)r.m_nShopIndex));
                Assert.Equal(4, UserDataManager.Instance.GetItemCountByCode(300001));
            }
        }

        // The item shop opened a second time builds its rows anew; a purchase then counts in the
        // new lantern row.
        [Fact]
        public void ItemShopOpenedAgainCountsAPurchaseInItsNewRow()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_WHOLESALE_SHOP OnClick");
                s.Command("Btn_TownMenu OnClick");
                s.Command("Btn_BT_WHOLESALE_SHOP OnClick");
                s.Frames(2);
                s.Command(LanternRow + " OnClick");
                s.Command("ItemShopViewController BuyItemAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(300001) == 4, 3000));
                Assert.Equal("4", GameObject.Find(LanternRow).transform.parent.parent.GetComponent<ShopItemBtnView>().Label_HaveCount.text);
            }
        }

        // The resource trade and the gacha answer with what each step changes, the soul kept: the
        // trade's 5 crystals and 1,000 gold, the box's 10 crystals and its 500 gold; the gem box's
        // gems land in the storehouse and its result view; a box dearer than the player's crystals
        // goes to the crystal shop instead of the server.
        [Fact]
        public void CashShopTradeAndGachaKeepTheSoulAndTheGemBoxFillsTheStorehouse()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_Shop OnClick");
                s.Command(Shop + "Category_Resource/01/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyResourceAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == 6000, 3000));
                s.Command(Shop + "Category_StageKey/00_01/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyGachaBoxAccept");
                Assert.True(s.Until(() => Cash == 85, 3000));
                Assert.Equal(6500, UserDataManager.Instance.GetGold());
                Assert.Equal(500, UserDataManager.Instance.GetSoul());

                Assert.Equal("Three gems of class 1 to 3", Label(Shop + "Category_Jewel/1/ItemNameGetCount"));
                s.Command(Shop + "Category_Jewel/1/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyJewelhAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(301501) == 2, 3000));
                Assert.Equal(1, TownSession.Received<CGS_BUY_GEM_ITEM_REQ>().Single().m_nShopIndex);
                Assert.Equal(1, UserDataManager.Instance.GetItemCountByCode(301502));
                Assert.Equal(5500, UserDataManager.Instance.GetGold());
                Assert.Equal("Sapphire", Label(Shop + "_GetGemResultView_Normal3/List_Label_ItemName1"));

                s.Command(Shop + "Category_Jewel/2/Buttons/Msg OnClick");
                s.Frames(30);
                Assert.True(GameObject.Find("CashShopViewController").GetComponent<CashShopViewController>().Obj_GoCashShop.activeSelf);
                Assert.Single(TownSession.Received<CGS_BUY_GEM_ITEM_REQ>());

                // The mana stone row trades a tenth of the storehouse's 10,000 for 14 crystals, the
                // soul row a hundredth for 35; each reply raises that total.
                Assert.Equal("Get 1,000", Label(Shop + "Category_Resource/02/ItemGetResourceCount"));
                s.Command(Shop + "Category_Resource/02/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyResourceAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetManaStone() == 4000, 3000));
                Assert.Equal(71, Cash);
                Assert.Equal("Get 100", Label(Shop + "Category_Resource/03/ItemGetResourceCount"));
                s.Command(Shop + "Category_Resource/03/Buttons/Msg OnClick");
                s.Command("CashShopViewController BuyResourceAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetSoul() == 600, 3000));
                Assert.Equal(36, Cash);
                Assert.Equal(new[] { 5, 14, 35 }, TownSession.Received<CGS_BUY_TRADE_RESOURCE_REQ>().Select(r => r.m_nNeedCashPoint));
            }
        }

        // The free box plays its ad: one the test has the player skip sends nothing; one played to
        // its end sends the free box's gacha request, whose reward (gold) is added and shown, and
        // the box then waits for its next ad.
        [Fact]
        public void FreeBoxPlaysItsAdToTheEndAndItsGachaRewardIsAdded()
        {
            using (TownSession s = TownSession.InTown())
            {
                const string FreeBox = Shop + "Category_StageKey/00_02/Buttons/Msg";
                int gold = UserDataManager.Instance.GetGold();
                s.Command("Btn_Shop OnClick");
                s.Command(FreeBox + " OnClick");
                UnityEngine.Advertisements.Advertisement.SetShowResult(true, UnityEngine.Advertisements.ShowResult.Skipped);
                try
                {
                    s.Command("CashShopViewController BuyFreeGachaBoxAccept");
                    s.Frames(30);
                }
                finally
                {
                    UnityEngine.Advertisements.Advertisement.SetShowResult(true, UnityEngine.Advertisements.ShowResult.Finished);
                }
                Assert.Empty(TownSession.Received<CGS_BUY_GACHAITEM_REQ>());

                s.Command("CashShopViewController BuyFreeGachaBoxAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == gold + 300, 3000));
                Assert.Equal(2, TownSession.Received<CGS_BUY_GACHAITEM_REQ>().Single().m_nIndex);
                GetItemResultView result = Object.FindObjectOfType<MenuCashShop>()._GetItemResultView;
                Assert.Equal(new[] { "Gold", "*300" }, new[] { result.Label_ItemName.text, result.Label_ItemCount.text });
                s.Command(FreeBox + " OnClick");
                s.Frames(30);
                Assert.Equal("The free gacha is not ready yet.", TownSession.Warning());
                Assert.Single(TownSession.Received<CGS_BUY_GACHAITEM_REQ>());
            }
        }

        // The default build opens the build view; a build that sells builders opens their shop. A
        // store-priced builder goes to the store, which does not pay; one priced above the
        // player's crystals sends the player to the crystal shop, and is bought by one who has them.
        [Fact]
        public void BuilderShopSellsBuildersThroughTheStoreUnpaidAndRefusesTooFewCrystals()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMainViewController LinkBuilderShop");
                Assert.Equal(TownMainViewController.ViewType.Build, TownMaster.Instance.TownMainView.NowViewType);
                GlobalData.Instance.mBuildType = BuildType.Quavovo;
                s.Command("TownMainViewController LinkBuilderShop");
                Assert.Equal(TownMainViewController.ViewType.BuilderShop, TownMaster.Instance.TownMainView.NowViewType);
                Assert.Equal("Rere", Label(Builders + "2/Label_ItemName"));

                s.Command(Builders + "2/Msg_SelectItem OnClick");
                s.Command("_BuilderShopView BuyBuilder");
                Assert.True(s.Until(() => TownSession.Warning() == "The purchase was cancelled.", 3000));
                Assert.Equal("builder_1", TownSession.Received<CGS_BUY_CASHITEM_REQ>().Single().kInfo.m_szProductID);
                Assert.False(BuilderController.Instance.GetAlreadyBuy("BUILDER_1"));

                s.Command(Builders + "3/Msg_SelectItem OnClick");
                s.Command("_BuilderShopView BuyBuilder");
                s.Frames(30);
                Assert.Equal("Not enough crystals", TownMaster.Instance.TownMainView.UseCashView_GoCashShop.Label_Title.text);
                Assert.Empty(TownSession.Received<CGS_BUY_BUILDER_REQ>());
            }

            // The patron has 600 crystals: the 500-crystal builder is bought from the server, whose
            // reply leaves 100.
            using (TownSession s = TownSession.InTown("patron"))
            {
                GlobalData.Instance.mBuildType = BuildType.Quavovo;
                s.Command("TownMainViewController LinkBuilderShop");
                s.Command(Builders + "3/Msg_SelectItem OnClick");
                s.Command("_BuilderShopView BuyBuilder");
                Assert.True(s.Until(() => BuilderController.Instance.GetAlreadyBuy("BUILDER_2"), 3000));
                Assert.Equal(3, TownSession.Received<CGS_BUY_BUILDER_REQ>().Single().m_nIndex);
                Assert.Equal(100, Cash);
                Assert.Equal("The builder is hired.", TownSession.Warning());
            }
        }

        // The event menu lists the monthly, beginner and power packs; the beginner pack's store
        // purchase is not paid; the crystal power pack is bought from the server, its gift goes to
        // the present box, and a second one is refused for want of crystals.
        [Fact]
        public void EventMenuSellsThePowerPackForCrystalsAndLeavesTheBeginnerPackUnpaid()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_EventMenu OnClick");
                s.Command(Events + "02_PIT_BEGINNER/Msg_Click OnClick");
                Assert.Equal("Beginner package", Label("PackagePopupView(Clone)/Label_PackageName"));
                s.Command("PackagePopupView(Clone) BuyPackage");
                Assert.True(s.Until(() => TownMaster.Instance._NoticeWindowView.Label_Msg.text == "The purchase was cancelled.", 3000));
                Assert.Equal("beginner_pack", TownSession.Received<CGS_BUY_CASHITEM_REQ>().Single().kInfo.m_szProductID);
                Assert.Equal(0, UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage);

                s.Command("PackagePopupView(Clone) ClosePopup");
                s.Command(Events + "03_PIT_PREMIUM_SURPRISE/Msg_Click OnClick");
                s.Command("MenuEventMenu(Clone) BuyNormalSurprise");
                Assert.True(s.Until(() => Cash == 40, 3000));
                Assert.Equal(4, TownSession.Received<CGS_BUY_PACKAGEITEM_REQ>().Single().m_nShopIndex);
                Assert.Contains(UserDataManager.Instance.MyGiftList.elementVector, g => g.m_llGiftKey == 5004);

                s.Command("MenuEventMenu(Clone) BuyNormalSurprise");
                s.Frames(30);
                Assert.Equal("Not enough resources.", TownSession.Warning());
                Assert.Single(TownSession.Received<CGS_BUY_PACKAGEITEM_REQ>());
            }
        }

        // A tap on the Booboo NPC in the town opens the shop, which shows the time left until the open reply's
        // closing time, counting down. Each Booboo purchase answers with the player's totals (500 gold less each, the soul kept) and
        // counts; at the day's fifth the row is covered, and tapping the cover tells the player no purchase is left.
        // The row's info button tells what the row gives.
        [Fact]
        public void BoobooShopOpensFromItsNpcSellsFiveTimesAndThenRefuses()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_TownMenu OnClick");
                Vector3 npc = LandCamera.Instance.TargetCamera.WorldToScreenPoint(GameObject.Find("ObjectManager/Obj_BoobooField/Booboo").transform.position);
                // The client takes the whole seconds from its clock at the reply to the closing time: the reply
                // comes between the tap and the shop's showing.
                System.DateTime close = new System.DateTime(2030, 12, 31, 23, 59, 59), tapped = GlobalData.Instance.GetNowTime();
                s.Command("tap " + npc.x + " " + npc.y);
                Assert.True(s.Until(() => GameObject.Find(Booboo + "Grid_BoobooShopList/01/Buttons/Btn_Buy") != null, 3000));
                int left = UserDataManager.Instance.m_nRemainEventShopTime;
                Assert.InRange(left, (int)(close - GlobalData.Instance.GetNowTime()).TotalSeconds, (int)(close - tapped).TotalSeconds);
                Assert.Equal("Booboo stays for " + TownMaster.Instance.SecondToViewTime(left), Label(Booboo + "Label_ActiveTime"));
                // The time left counts down from the reply's: 10 s of frames take 10 s off (a float this large keeps steps of 4-8 s).
                float before = GlobalData.Instance.BoobooRemainTime;
                s.Frames(300);
                Assert.InRange(before - GlobalData.Instance.BoobooRemainTime, 4f, 20f);
                for (int i = 1; i <= 5; i++)
                {
                    s.Command(Booboo + "Grid_BoobooShopList/01/Buttons/Btn_Buy OnClick");
                    s.Command("MenuBoobooShop(Clone) BuyBoobooItemAccept");
                    Assert.True(s.Until(() => UserDataManager.Instance.MyCommunityInfo.m_byBuyEventShopCount == i, 3000));
                }
                Assert.Equal("Purchases: 5/5", Label(Booboo + "Label_BuyCount"));
                Assert.Equal(500, UserDataManager.Instance.GetSoul());
                Assert.Equal(2500, UserDataManager.Instance.GetGold());

                s.Command(Booboo + "Grid_BoobooShopList/01/Obj_NoRemainCount OnClick");
                Assert.Equal("No purchases left today.", TownSession.Warning());
                Assert.Equal(5, TownSession.Received<CGS_NPC_BUY_ITEM_REQ>().Count);
                s.Command(Booboo + "Grid_BoobooShopList/01/Buttons/BtnMessage_BoobooItemInfo OnClick");
                Assert.Equal("Iron ore", TownMaster.Instance._MenuHelpView.Label_Title.text);

                // A row paid in gold, mana stone and soul at once shows the three prices side by side.
                WD_Struct.NpcShop three = new WD_Struct.NpcShop();
                three.CopyFrom(UserDataManager.Instance.MyNpcShopList.elementVector[0]);
                three.BuyManaStone = 100;
                three.BuySoul = 100;
                BoobooShopBtnView row = GameObject.Find(Booboo + "Grid_BoobooShopList/01").GetComponent<BoobooShopBtnView>();
                row.SettingShopItemInfo(three, true);
                Assert.Equal(3, new[] { row.Obj_GoldNeed, row.Obj_ManaStoneNeed, row.Obj_SoulNeed }.Select(o => o.transform.localPosition.x).Distinct().Count());
            }
        }

        // The login's attendance opens the board of the normal roll book: a row per day with its
        // mailbox reward, today's (the count's) row marked, the days left counted from it; the
        // login's attendance type picks another book.
        [Fact]
        public void AttendanceBoardListsTheRollBookWithTodaysRewardMarked()
        {
            using (TownSession s = TownSession.InTown())
            {
                Assert.Equal(TownMainViewController.ViewType.BT_Attendance, TownMaster.Instance.TownMainView.NowViewType);
                Assert.Equal(4, GameObject.Find(Board + "Grid_AttendanceList").transform.childCount);
                Assert.Equal("1,000", Label(Board + "Grid_AttendanceList/01/Label_RewardMsg"));
                Assert.Equal("50", Label(Board + "Grid_AttendanceList/02/Label_RewardMsg"));
                Assert.NotNull(GameObject.Find(Board + "Grid_AttendanceList/01/Spr_CheckMarkBG"));
                Assert.Null(GameObject.Find(Board + "Grid_AttendanceList/02/Spr_CheckMarkBG"));
                Assert.Equal("27 days left", Label(Board + "Label_RegularlyRemain"));
            }

            // A returning player's login opens the return book instead, its second day today.
            using (TownSession s = TownSession.InTown("returner"))
            {
                Assert.Equal(3, GameObject.Find(Board + "Grid_AttendanceList").transform.childCount);
                Assert.Equal("2,000", Label(Board + "Grid_AttendanceList/01/Label_RewardMsg"));
                Assert.Equal("100", Label(Board + "Grid_AttendanceList/02/Label_RewardMsg"));
                Assert.NotNull(GameObject.Find(Board + "Grid_AttendanceList/02/Spr_CheckMarkBG"));
                Assert.Null(GameObject.Find(Board + "Grid_AttendanceList/03/Spr_CheckMarkBG"));
            }
        }

        // The present box lists the login's gifts and the season reward; receiving one sends its
        // key and type, takes it out of the box and gives the player what it holds, the totals
        // another gift gave kept.
        [Fact]
        public void PresentBoxListsTheGiftsAndAReceivedGiftPaysAndLeaves()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_PresentBox OnClick");
                Assert.Equal("Attendance", Label(Presents + "5001/Label_SenderName"));
                Assert.Equal("Attendance reward: 1,000 gold", Label(Presents + "5001/Label_GiftDesc"));
                Assert.Equal("Event reward: 50 crystals", Label(Presents + "5002/Label_GiftDesc"));

                s.Command(Presents + "5002/Msg_ReceiveBtn OnClick");
                Assert.True(s.Until(() => Cash == 150, 3000));
                Assert.Equal("2", Label("TownMaster/_PresentBoxViewController/Label_PresentCount"));

                s.Command(Presents + "5001/Msg_ReceiveBtn OnClick");
                Assert.True(s.Until(() => UserDataManager.Instance.GetGold() == 6000, 3000));
                CGS_RECV_GIFT_REQ kReq = TownSession.Received<CGS_RECV_GIFT_REQ>().Last();
                Assert.Equal(5001, kReq.m_llGiftIdentity);
                Assert.Equal(WD_Define.GIFT_TYPE.GIFT_ROLLBOOK, kReq.m_eGiftType);
                Assert.Null(GameObject.Find(Presents + "5001"));
                Assert.Equal(150, Cash);
                Assert.Equal(500, UserDataManager.Instance.GetSoul());
            }
        }

        // The login's season reward request is answered once with its gift; the ranking button asks
        // for the player's league and the top players and lists both. A top player's friend button
        // asks that player to be a friend (a friend's row has none), a league row's visit button
        // visits that player's town. Another account (shielded) sees its own ranking: no league, so
        // no league list and no total rank.
        [Fact]
        public void RankingListsTheLeagueAndTheTopPlayersAndTheSeasonRewardComesOnce()
        {
            using (TownSession s = TownSession.InTown())
            {
                Assert.Single(TownSession.Received<CGS_RANKING_REWARD_REQ>());
                Assert.Contains(UserDataManager.Instance.MyGiftList.elementVector, g => g.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_SINGLE_RANKING && g.m_nMailBoxIndex == 5);

                s.Command("Btn_Ranking OnClick");
                Assert.True(s.Until(() => GameObject.Find(Ranking + "Grid_MyLeagueList/0_3") != null, 3000));
                Assert.Single(TownSession.Received<CGS_USER_RANKING_LIST_REQ>());
                Assert.Equal("Silver League", Label(Ranking + "Label_MyClassLeague"));
                Assert.Equal("10", Label(Ranking + "Label_Reward"));
                Assert.Equal("[FEDB00]Lv.3[-] Friend1", Label(Ranking + "Grid_MyLeagueList/0_1/Label_UserName"));

                s.Command("_RankingViewController SelectTopUserRanking");
                Assert.True(s.Until(() => GameObject.Find(Ranking + "Grid_TopUserList/02") != null, 3000));
                Assert.Equal("25", Label(Ranking + "Label_MyRankTotal"));
                Assert.Equal("Guild2", Label(Ranking + "Grid_TopUserList/01/Label_GuildName"));
                Assert.Single(TownSession.Received<CGS_RANKING_REWARD_REQ>());

                s.Command(Ranking + "Grid_TopUserList/01/Msg_RequestFriend OnClick");
                s.Command(Ranking + "_RankingPopupView/Btn_OK OnClick");
                Assert.True(s.Until(() => GameObject.Find(Ranking + "Grid_TopUserList/01/Msg_RequestFriend") == null, 3000));
                Assert.Equal(3001, TownSession.Received<CCS_REGISTER_FRIEND_REQ>().Single().m_nFriendIdentity);
                Assert.Equal(WD_Define.FRIEND_STATE.FRIEND_REQUESTER, UserDataManager.Instance.GetFriendInfo("Champion").m_eState);
                Assert.NotNull(GameObject.Find(Ranking + "Grid_TopUserList/02/Msg_RequestFriend"));

                s.Command("_RankingViewController SelectMyLeague");
                Assert.True(s.Until(() => GameObject.Find(Ranking + "Grid_MyLeagueList/0_1") != null, 3000));
                Assert.Null(GameObject.Find(Ranking + "Grid_MyLeagueList/0_1/Msg_RequestFriend"));
                s.Command(Ranking + "Grid_MyLeagueList/0_1/Msg_UserVisit OnClick");
                Assert.True(s.Until(() => s.Scenes.Contains("FriendTown") && Object.FindObjectOfType<FriendTownView>().FriendName.text == "Friend1", 3000));
                Assert.Equal(2002, TownSession.Received<CCS_VISIT_USER_REQ>().Single().m_nVisiterIdentity);
                Assert.Equal("3", Object.FindObjectOfType<FriendTownView>().FriendLevel.text);
            }
            using (TownSession s = TownSession.InTown("shielded"))
            {
                s.Command("Btn_Ranking OnClick");
                Assert.True(s.Until(() => Object.FindObjectOfType<RankingView>()?._UserRankingUserInfo.m_nIdentity == 1011, 3000));
                s.Frames(10);
                Assert.True(GameObject.Find(Ranking + "Obj_NoLeague").activeSelf);
                Assert.Equal("0", Label(Ranking + "Label_MyRankLeague"));
                Assert.Empty(GameObject.Find(Ranking + "Grid_MyLeagueList").GetComponentsInChildren<RankingMyLeagueListItemView>());
                Assert.Equal(0, GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade);

                s.Command("_RankingViewController SelectTopUserRanking");
                Assert.True(s.Until(() => GameObject.Find(Ranking + "Grid_TopUserList/02") != null, 3000));
                Assert.Equal("-", Label(Ranking + "Label_MyRankTotal"));
            }
        }

        // The profile from the town's button (the login's attendance board closed) shows the
        // player's own ranking the server answers; in its leader list the leader is refused and
        // another hero becomes the leader; its close button goes back to the town menu.
        [Fact]
        public void ProfileShowsThePlayersRankingAndChangesTheLeader()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_TownMenu OnClick");
                s.Command("Btn_UserMenu OnClick");
                UserInfomationView info = Object.FindObjectOfType<UserInfomationView>();
                Assert.True(s.Until(() => info.Label_WinCount.text == "5", 300));
                Assert.Single(TownSession.Received<CGS_USER_RANKING_REQ>());
                Assert.Equal("25", info.Label_Rank.text);
                Assert.Equal("2", info.Label_DefenceWinCount.text);

                s.Command("_UserInfomationView ClickLeaderHeroView");
                UserMenuLeaderHeroView leaders = info._UserMenuLeaderHeroView;
                foreach (long dbKey in new long[] { 2001, 2003 })
                    s.Command(Start.Program.PathOf(leaders.List_HallOfHeroView.Single(v => v.HeroInfo.m_nUnitDBKey == dbKey).Msg_SelectHero.transform) + " OnClick");
                Assert.Equal("This hero is already the leader.", TownSession.Warning());
                s.Command("_UserMenuLeaderHeroView CallChangeLeader");
                Assert.True(s.Until(() => UserDataManager.Instance.GetLeaderHeroDBKey() == 2003, 300));
                Assert.Equal(2003, TownSession.Received<WD_ProtocolHero.CGS_CHANGE_LEADER_REQ>().Single().m_nHeroIdentity);

                s.Command("UserMenuViewController/CloseButton OnClick");
                Assert.Equal(TownMainViewController.ViewType.TownMenu, TownMaster.Instance.TownMainView.NowViewType);
            }
        }
    }
}
