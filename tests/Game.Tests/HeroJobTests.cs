using System.Linq;
using UnityEngine;
using WD_Define;
using Xunit;

namespace Game.Tests
{
    /// The hero jobs run from the start as player1 (heroes 2001 leader of team 1, 2003, the guards
    /// 2004/2005 at their top level 5, the sages 2006-2008, the tired guard 2009 and the sage 2010),
    /// the stand-in server answering from account.json.
    public class HeroJobTests
    {
        const string HeroList = "TownMaster/_HeroManageViewController/menuRootObject/TopParent/Grid_HeroList/";

        // The console path of a list row's button.
        static HallOfHeroListItemView Row(System.Collections.Generic.IEnumerable<HallOfHeroListItemView> list, long dbKey)
        {
            return list.Single(v => v != null && v.HeroInfo.m_nUnitDBKey == dbKey);
        }

        // The hero menu's list, then the hero's info window.
        static void SelectHero(TownSession s, long dbKey)
        {
            s.Command("_HeroManageViewController OpenMyHeroListDefault");
            s.Command("_HeroManageViewController SelectHero " + Start.Program.PathOf(Row(TownMaster.Instance._HeroManageViewController.List_HallOfHeroView, dbKey).Msg_SelectHero.transform));
        }

        // The hero's gem window: the storehouse's gem chosen and set into the slot (1 to 3).
        static HeroManageGemSettingView SetHeroGem(TownSession s, long dbKey, int item, int slot)
        {
            SelectHero(s, dbKey);
            s.Command("_HeroManageSelectView OpenHeroGemSettingWindow");
            HeroManageGemSettingView view = HeroMenu()._HeroManageSelectView._HeroManageGemSettingView;
            s.Command("_HeroManageGemSettingView SelectGem " + Start.Program.PathOf(view.GemViewList.Single(v => v.GemInfo.m_nIndex == item).Msg_SelectGem.transform));
            s.Command("_HeroManageGemSettingView OpenSettingGemNotice " + Start.Program.PathOf(view._HeroManageGemSlotView.transform) + "/Btn_Slot" + slot + "_GemSetting");
            s.Command("_HeroManageGemSettingView DoSettingGem");
            return view;
        }

        static MenuHeroManageView HeroMenu()
        {
            return TownMaster.Instance._HeroManageViewController.menuHeroManageView;
        }

        static void Tap(TownSession s, int x, int y)
        {
            s.Command("tap " + x + " " + y);
            s.Frames(3);
        }

        // In the lobby team 2's leader arrow (the screen's middle) opens the list of the heroes
        // not in a team (2001 is team 1's); the locked supporter slot (city hall 2) opens nothing.
        // The chosen row goes to the server as team 2's leader; its ACK puts the hero in the team
        // and the lobby. The hero tapped in the lobby leaves the team through the release window,
        // and the leader of team 1 leaves all its posts.
        [Fact]
        public void TeamSlotsTakeTheHeroTappedInTheListAndReleaseIt()
        {
            using (TownSession s = TownSession.InTown())
            {
                HeroLobbyViewController lobby = TownMaster.Instance.HeroLobby;
                HeroManageViewController manage = TownMaster.Instance._HeroManageViewController;
                s.Command("TownMaster ChangeToLobbyView");
                s.Command("HeroLobby SelectRobbyTeam2");
                Tap(s, 328, 360);
                Assert.False(manage.IsHeroListView);
                Tap(s, 640, 360);
                Assert.True(manage.IsHeroListView);
                Assert.Equal(9, manage.List_HallOfHeroView.Count);
                Assert.DoesNotContain(manage.List_HallOfHeroView, v => v.HeroInfo.m_nUnitDBKey == 2001);

                s.Command("_HeroManageViewController SelectHero " + HeroList + "9_998_998_999_Warrior/Frame/Msg_SelectHero");
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2003) == 2, 3000));
                WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ enter = TownSession.Received<WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ>().Single();
                Assert.Equal(2003, enter.m_nHeroIdentity);
                Assert.Equal(2, enter.m_byTeamIndex);
                Assert.Equal(TEAM_SLOT_TYPE.TST_LEADER, enter.m_eSlotType);
                Assert.Equal("Warrior", lobby.Label_LeaderName.text);
                Assert.False(manage.IsHeroListView);

                Tap(s, 640, 360);
                s.Command("_HeroManageViewController OpenTeamOutWindow");
                Assert.True(manage.menuHeroManageView.Obj_TeamOutNoticeWindow.activeSelf);
                s.Command("_HeroManageViewController CallDoTeamOut");
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2003) == 0, 3000));
                Assert.Equal(2003, TownSession.Received<WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ>().Single().m_nHeroIdentity);
                Assert.Equal("The hero has left the team.", TownSession.Warning());
                Assert.False(manage.menuHeroManageView.Obj_TeamOutNoticeWindow.activeSelf);
                Assert.Equal("", lobby.Label_LeaderName.text);

                s.Command("HeroLobby SelectRobbyTeam1");
                Tap(s, 640, 360);
                s.Command("_HeroManageViewController CallDoAllOut");
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2001) == 0, 3000));
                Assert.Equal("The hero is released from its team and posts.", TownSession.Warning());
            }
        }

        // A recovering hero is not strengthened. The strengthening window lists the heroes free to
        // be eaten (not the leader 2001, not the altar's 2010); each chosen one goes to the server
        // with the hero; the ACK's points, grade and mana land in the hero and the player, the
        // eaten hero leaves: the sage gives 40 points, the captain (class 2) 60, which fill the bar
        // (grade 2, its price 300 from then on), the guard 40 again.
        [Fact]
        public void StrengtheningEatsTheChosenHeroesAndTheFullBarRaisesTheGrade()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHero(s, 2009);
                s.Command("_HeroManageSelectView OpenHeroGradeUpWindow");
                Assert.Equal("The hero is recovering its stamina.", TownMaster.Instance._NoticeWindowView.Label_Msg.text);

                SelectHero(s, 2003);
                s.Command("_HeroManageSelectView OpenHeroGradeUpWindow");
                HeroManageGradeUpView view = HeroMenu()._HeroManageSelectView._HeroManageGradeUpView;
                int free = 8;
                long[] foods = { 2006, 2013, 2009 };
                int[] points = { 40, 0, 40 }, manas = { 2800, 2600, 2300 };
                for (int i = 0; i < foods.Length; i++)
                {
                    long food = foods[i];
                    s.Command("_HeroManageGradeUpView OpenFoodHeroList");
                    Assert.Equal(free--, view.List_HallOfHeroView.Count);
                    Assert.DoesNotContain(view.List_HallOfHeroView, v => v.HeroInfo.m_nUnitDBKey == 2001 || v.HeroInfo.m_nUnitDBKey == 2010 || v.HeroInfo.m_nUnitDBKey == 2003);
                    s.Command("_HeroManageGradeUpView SelectHero " + Start.Program.PathOf(Row(view.List_HallOfHeroView, food).Msg_SelectHero.transform));
                    s.Command("_HeroManageGradeUpView DoGradeUp");
                    Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(food) == null, 3000));
                    WD_ProtocolHero.CGS_HERO_STRENGTH_REQ request = TownSession.Received<WD_ProtocolHero.CGS_HERO_STRENGTH_REQ>().Last();
                    Assert.Equal(2003, request.m_nBaseHeroIdentity);
                    Assert.Equal(food, request.m_nMaterialIdentity);
                    Assert.Equal(manas[i], UserDataManager.Instance.GetManaStone());
                    Assert.Equal(points[i], UserDataManager.Instance.GetHeroInfoByDBKey(2003).m_bAddStrengthValue);
                    Assert.Equal(i == 0 ? 1 : 2, UserDataManager.Instance.GetHeroInfoByDBKey(2003).m_byGrade);
                }
                Assert.Equal("+2 Strengthened", HeroMenu()._GetActionResultView.Label_Desc.text);
            }
        }

        // The mix takes five free heroes of one class: with three it is refused; with five their
        // keys go to the server, which answers with the new hero (a key of its own) and takes the
        // class's gold and mana.
        [Fact]
        public void MixingFiveHeroesOfAClassGivesTheNewHeroAndFewerAreRefused()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("_HeroManageViewController OpenHeroMixDefault");
                HeroMixView mix = HeroMenu()._HeroMixView;
                System.Collections.Generic.List<HallOfHeroListItemView> rows = mix.GetComponentsInChildren<HallOfHeroListItemView>().ToList();
                Assert.DoesNotContain(rows, v => v.HeroInfo.m_nUnitDBKey == 2001 || v.HeroInfo.m_nUnitDBKey == 2010);
                long[] heroes = { 2003, 2005, 2006, 2007, 2008 };
                foreach (long hero in heroes.Take(3))
                    s.Command("_HeroMixView SelectHero " + Start.Program.PathOf(Row(rows, hero).Msg_SelectHero.transform));
                s.Command("_HeroMixView DoMix");
                Assert.Equal("Choose five heroes of one class to mix.", TownSession.Warning());

                foreach (long hero in heroes.Skip(3))
                    s.Command("_HeroMixView SelectHero " + Start.Program.PathOf(Row(rows, hero).Msg_SelectHero.transform));
                s.Command("_HeroMixView DoMix");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2015) != null, 3000));
                WD_ProtocolHero.CGS_HERO_COMPOSE_REQ request = TownSession.Received<WD_ProtocolHero.CGS_HERO_COMPOSE_REQ>().Single();
                Assert.Equal(heroes, request.m_kHeros.elementVector);
                Assert.Equal(1, request.m_byClass);
                Assert.All(heroes, hero => Assert.Null(UserDataManager.Instance.GetHeroInfoByDBKey(hero)));
                Assert.Equal(4500, UserDataManager.Instance.GetGold());
                Assert.Equal(2500, UserDataManager.Instance.GetManaStone());
                Assert.Contains(mix.GetComponentsInChildren<HallOfHeroListItemView>(), v => v.HeroInfo.m_nUnitDBKey == 2015);
            }
        }

        // A hero at its top class does not evolve; the guard at its top level does, for the token
        // and the mana the table asks: the ACK's hero (the captain) takes its place, and the result
        // window closes with its close button, shown when its effect ends.
        [Fact]
        public void EvolvingATopLevelHeroReplacesItWithTheNextClass()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHero(s, 2006);
                s.Command("_HeroManageSelectView OpenHeroEvolveWindow");
                Assert.Equal("This hero is already at its highest class.", TownSession.Warning());

                SelectHero(s, 2004);
                s.Command("_HeroManageSelectView OpenHeroEvolveWindow");
                Assert.Equal("Captain", HeroMenu()._HeroManageSelectView._HeroManageEvolveView.Label_HeroName.text);
                s.Command("_HeroManageEvolveView DoEvolve");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2015) != null, 3000));
                Assert.Equal(2004, TownSession.Received<WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ>().Single().m_nBaseHeroIdentity);
                Assert.Null(UserDataManager.Instance.GetHeroInfoByDBKey(2004));
                Assert.Equal(1004, UserDataManager.Instance.GetHeroInfoByDBKey(2015).m_nUnitIndex);
                Assert.Equal(2000, UserDataManager.Instance.GetManaStone());
                Assert.Equal(1, UserDataManager.Instance.GetItemCountByCode(701002));
                Assert.Equal("Evolved", HeroMenu()._GetActionResultView.Label_Desc.text);
                GetActionResultView result = HeroMenu()._GetActionResultView;
                Assert.True(s.Until(() => result.gameObject.activeSelf && result.Btn_Close.gameObject.activeSelf, 600));
                s.Command(Start.Program.PathOf(result.Btn_Close.transform) + " OnClick");
                Assert.False(result.gameObject.activeSelf);
            }
        }

        // The limit break's slots take the same hero's copies that are free (not the altar's 2010);
        // its button stays off until the level's count of copies is chosen; both go to the server
        // with the hero, and the ACK's level and totals land: the sage, then captain 2014 (another
        // kind, with its own stat rows) with captain 2013 and the captain guard 2004 evolves into.
        [Fact]
        public void LimitBreakSpendsTheChosenCopiesAndRaisesTheLevel()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHero(s, 2004);
                s.Command("_HeroManageSelectView OpenHeroEvolveWindow");
                s.Command("_HeroManageEvolveView DoEvolve");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2015) != null, 3000));
                HeroManageLimitBreakView view = HeroMenu()._HeroManageSelectView._HeroManageLimitBreakView;
                foreach (long[] heroes in new[] { new long[] { 2006, 2007, 2008 }, new long[] { 2014, 2013, 2015 } })
                {
                    SelectHero(s, heroes[0]);
                    s.Command("_HeroManageSelectView OpenHeroLimitBreakWindow");
                    long[] copies = heroes.Skip(1).ToArray();
                    for (int slot = 0; slot < copies.Length; slot++)
                    {
                        s.Command("_HeroManageLimitBreakView OpenFoodHeroList " + Start.Program.PathOf(view.List_SelectFoodHeroList[slot].GetComponentInChildren<UIButtonMessage>().transform));
                        Assert.Equal(copies.Skip(slot), view.List_HallOfHeroView.Select(v => v.HeroInfo.m_nUnitDBKey).OrderBy(k => k));
                        s.Command("_HeroManageLimitBreakView SelectHero " + Start.Program.PathOf(Row(view.List_HallOfHeroView, copies[slot]).Msg_SelectHero.transform));
                        Assert.Equal(slot == copies.Length - 1, view.Btn_LimitBreak.isEnabled);
                    }
                    s.Command("_HeroManageLimitBreakView DoLimitBreak");
                    Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(heroes[0]).m_byTranscendenceLevel == 1, 3000));
                    WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ request = TownSession.Received<WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ>().Last();
                    Assert.Equal(heroes[0], request.m_nBaseHeroIdentity);
                    Assert.Equal(copies, request.m_kMaterialHeros.elementVector);
                    Assert.All(copies, hero => Assert.Null(UserDataManager.Instance.GetHeroInfoByDBKey(hero)));
                }
                Assert.Equal("(+150)", view.Label_HeroHP_Plus.text);
                Assert.Equal(3000, UserDataManager.Instance.GetGold());
                Assert.Equal(1000, UserDataManager.Instance.GetManaStone());
            }
        }

        // The sacrifice altar refuses an empty choice; the chosen heroes' soul and price (by the
        // level table: a level 2 captain 20 and 100, a level 3 one 30 and 150, a level-1 sage or
        // warrior nothing) are shown, their keys go to the server, and the ACK adds the soul and
        // takes the mana: captain 2013 after its level-up to 3 (200 soul) with warrior 2003, then
        // captain 2014 with sage 2006.
        [Fact]
        public void SacrificeTurnsTheChosenHeroesIntoSoul()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHero(s, 2013);
                s.Command("_HeroManageSelectView OpenHeroLevelUpWindow");
                for (int i = 0; i < 20; i++)
                {
                    s.Command("_HeroManageLevelUpView PressPlusSoul");
                    s.Command("_HeroManageLevelUpView ReleaseInputSoul");
                }
                s.Command("_HeroManageLevelUpView DoLevelUp");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2013).m_byLevel == 3, 3000));

                s.Command("Btn_BT_HeroDecomposition OnClick");
                s.Command("HeroDecompositionViewController OpenDecompositionAcceptWindow");
                Assert.Equal("Choose the heroes to sacrifice.", TownSession.Warning());

                HeroDecompositionViewController view = Object.FindObjectOfType<HeroDecompositionViewController>();
                MenuHeroDecomposition menu = view.GetComponentInChildren<MenuHeroDecomposition>();
                long[][] choices = { new long[] { 2013, 2003 }, new long[] { 2014, 2006 } };
                string[] rewards = { "30", "30" }, prices = { "150", "150" };
                int[] souls = { 330, 360 }, manas = { 2850, 2700 };
                for (int i = 0; i < choices.Length; i++)
                {
                    foreach (long hero in choices[i])
                        s.Command("HeroDecompositionViewController SelectHero " + Start.Program.PathOf(Row(view.GetComponentsInChildren<HallOfHeroListItemView>(), hero).Msg_SelectHero.transform));
                    Assert.Equal(rewards[i], menu.Label_Reward.text);
                    Assert.Equal(prices[i], menu.Label_NeedMana.text);
                    s.Command("HeroDecompositionViewController OpenDecompositionAcceptWindow");
                    long[] chosen = choices[i];
                    Assert.True(s.Until(() => chosen.All(hero => UserDataManager.Instance.GetHeroInfoByDBKey(hero) == null), 3000));
                    Assert.Equal(chosen, TownSession.Received<WD_ProtocolHero.CGS_HERO_DECOMPOSITION_REQ>().Last().m_kHeros.elementVector);
                    Assert.Equal(souls[i], UserDataManager.Instance.GetSoul());
                    Assert.Equal(manas[i], UserDataManager.Instance.GetManaStone());
                    Assert.True(s.Until(() => menu.Label_Reward.text == "0", 3000));
                }
            }
        }

        // The keeper's view opens in the town with its title.
        [Fact]
        public void TheKeeperViewOpensFromItsButton()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_Keeper OnClick");
                KeeperViewController keeper = Object.FindObjectOfType<KeeperViewController>();
                Assert.True(keeper.IsViewing);
                Assert.True(keeper.TopParent.activeSelf);
                Assert.Equal("Keeper", keeper._GameViewMenuBaseView.Building_Name.text);
            }
        }

        // The altar (3014) shows its hero 2010; the reset takes it off (a second reset has nothing
        // to send), a hero row's placement puts 2003 on it, and releasing 2003 from the hero menu
        // takes it off the altar again.
        [Fact]
        public void TheAltarTakesAHeroOffAndPlacesAnother()
        {
            using (TownSession s = TownSession.InTown())
            {
                WD_Struct.BuildingInfo altar = UserDataManager.Instance.GetBuildingInfoByDBKey(3014);
                s.Command("Btn_BT_ALTAR OnClick");
                MenuAltar menu = Object.FindObjectOfType<MenuAltar>();
                Assert.Equal(2010, menu.PlacedAltarHero.HeroInfo.m_nUnitDBKey);
                s.Command("_AltarViewController OnClickReset");
                Assert.True(s.Until(() => altar.m_nAltarHeroIdentity == 0, 3000));
                Assert.Equal(3014, TownSession.Received<WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ>().Single().m_nBuildingIdentity);
                Assert.True(menu.Obj_NoHeroMark.activeSelf);
                s.Command("_AltarViewController OnClickReset");

                AltarHeroListItemView row = menu.Grid_HeroList.GetComponentsInChildren<AltarHeroListItemView>().Single(v => v.HeroInfo.m_nUnitDBKey == 2003);
                Assert.Equal("Place", row.Label_BtnText.text);
                s.Command(Start.Program.PathOf(row.transform) + " OnClickPlacement");
                Assert.True(s.Until(() => altar.m_nAltarHeroIdentity == 2003, 3000));
                WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ place = TownSession.Received<WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ>().Single();
                Assert.Equal(3014, place.m_nBuildingIdentity);
                Assert.Equal(2003, place.m_nHeroIdentity);
                Assert.Equal(2003, menu.PlacedAltarHero.HeroInfo.m_nUnitDBKey);
                Assert.Single(TownSession.Received<WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ>());

                SelectHero(s, 2003);
                s.Command("_HeroManageViewController CallDoAllOut");
                Assert.True(s.Until(() => altar.m_nAltarHeroIdentity == 0, 3000));
                Assert.Equal(2, TownSession.Received<WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ>().Count);
                Assert.Equal("The hero is released from its team and posts.", TownSession.Warning());
            }
        }

        // The hero menu's recovery of the tired guard costs its time left in gold (60 a second):
        // more than the player has, so the gold shop opens instead. A rested leader has no
        // recover button in the lobby; the guard, put in team 2, has: its tap opens the stamina
        // window, priced in crystals (1 for the one point it lacks), whose recovery asks the server
        // for the hero; the ACK takes the crystal and the hero is rested.
        [Fact]
        public void ATiredHeroInTheLobbyRecoversThroughItsStaminaButton()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHero(s, 2009);
                s.Command("_HeroManageViewController OpenTiredHeroRecoveryWindow");
                s.Frames(2);
                Assert.True(HeroMenu().CashValue > 5000);
                s.Command("_HeroManageViewController DoRequestTiredHeroRecovery");
                Assert.False(HeroMenu().Obj_TiredHeroRecovery_Window.activeSelf);
                s.Frames(30);
                Assert.Empty(TownSession.Received<WD_ProtocolHero.CGS_HERO_RECOVERY_REQ>());

                StaminaRecoverWindowView window = TownMaster.Instance._PopupViewController._StaminaRecoverWindowView;
                s.Command("TownMaster ChangeToLobbyView");
                Tap(s, 640, 173);
                Assert.False(window.gameObject.activeSelf);

                s.Command("HeroLobby SelectRobbyTeam2");
                Tap(s, 640, 360);
                s.Command("_HeroManageViewController SelectHero " + Start.Program.PathOf(Row(TownMaster.Instance._HeroManageViewController.List_HallOfHeroView, 2009).Msg_SelectHero.transform));
                Assert.True(s.Until(() => UserDataManager.Instance.FindHeroTeam(2009) == 2, 3000));
                Assert.True(HeroTiredController.Instance.IsTiredHero(2009));
                Tap(s, 640, 173);
                Assert.True(window.gameObject.activeSelf);
                Assert.Equal("1", window.Label_Price.text);
                s.Command("_StaminaRecoverWindowView RecoverStamina");
                Assert.True(s.Until(() => !HeroTiredController.Instance.IsTiredHero(2009), 3000));
                Assert.Equal(2009, TownSession.Received<WD_ProtocolHero.CGS_HERO_RECOVERY_REQ>().Single().m_nHeroIdentity);
                Assert.Equal(99, UserDataManager.Instance.GetCash());
                Assert.Equal(5000, UserDataManager.Instance.GetGold());
                Assert.Equal(500, UserDataManager.Instance.GetSoul());
                Assert.False(window.gameObject.activeSelf);
                Assert.Equal("The hero has recovered its stamina.", TownSession.Warning());
            }
        }

        // The hero shop refuses the row the player can't pay (5000 mana); the gold row goes to the
        // server and its hero joins the list for its 1000 gold, and again, another hero with a key
        // of its own; each summon's result window closes with its close button, shown when its
        // effect ends, and the shop's hero rows show again; "one more" from the second result buys a
        // third hero in the window kept open, which hides its close button and shows it again when
        // that opening's effect ends; the gacha box takes its 10 crystals and adds its 500 gold.
        [Fact]
        public void BuyingAHeroAndAGachaBoxFromTheShop()
        {
            using (TownSession s = TownSession.InTown())
            {
                const string Shop = "CashShopViewController/menuRootObject/MenuCashShop/";
                s.Command("Btn_Shop OnClick");
                s.Command("CashShopViewController BuyHero " + Shop + "Category_Hero/ShopHero_2/Buttons/Msg");
                Assert.Equal("Not enough resources.", TownSession.Warning());

                foreach (long hero in new long[] { 2015, 2016 })
                {
                    s.Command("CashShopViewController OpenBuyHeroContents");
                    s.Command("CashShopViewController BuyHero " + Shop + "Category_Hero/ShopHero_1/Buttons/Msg");
                    s.Command("CashShopViewController BuyHeroAccept");
                    Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(hero) != null, 3000));
                    Assert.Equal(1, TownSession.Received<WD_ProtocolShop.CGS_BUY_HERO_REQ>().Last().m_nShopIndex);
                    Assert.Equal(hero == 2015 ? 4000 : 3000, UserDataManager.Instance.GetGold());
                    MenuCashShop menu = Object.FindObjectOfType<MenuCashShop>();
                    Assert.False(menu.Category_Hero.gameObject.activeSelf);
                    Assert.True(s.Until(() => menu.GetNormalItem_1.Btn_Close.gameObject.activeSelf, 300));
                    if (hero == 2016)
                    {
                        s.Command("CashShopViewController ClickOneMoreBuy");
                        Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2017) != null, 3000));
                        Assert.Equal(3, TownSession.Received<WD_ProtocolShop.CGS_BUY_HERO_REQ>().Count(r => r.m_nShopIndex == 1));
                        Assert.Equal(2000, UserDataManager.Instance.GetGold());
                        Assert.False(menu.GetNormalItem_1.Btn_Close.gameObject.activeSelf);
                        Assert.True(GlobalData.Instance.BackButtonLock);
                        Assert.True(s.Until(() => menu.GetNormalItem_1.Btn_Close.gameObject.activeSelf, 300));
                    }
                    s.Command(Shop + "GetNormalItem_1/Btn_Close OnClick");
                    Assert.False(menu.GetNormalItem_1.gameObject.activeSelf);
                    Assert.True(menu.Category_Hero.gameObject.activeSelf);
                    Assert.False(GlobalData.Instance.BackButtonLock);
                }
                Assert.Equal(500, UserDataManager.Instance.GetSoul());

                s.Command("CashShopViewController BuyGachaBox " + Shop + "Category_StageKey/00_01/Buttons/Msg");
                s.Command("CashShopViewController BuyGachaBoxAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetCash() == 90, 3000));
                Assert.Equal(1, TownSession.Received<WD_ProtocolShop.CGS_BUY_GACHAITEM_REQ>().Single().m_nIndex);
                Assert.Equal(2500, UserDataManager.Instance.GetGold());
                Assert.Equal("*500", Object.FindObjectOfType<MenuCashShop>()._GetItemResultView.Label_ItemCount.text);
            }
        }

        // The memory book asks the server for the achievements, the kinds of the account's heroes
        // (1001 to 1005, the guard 1003 alone at its top level), and lists the book's adventurers
        // (the knight and the warrior first): all got, the guard at its top level, the captain not; the sage's
        // page opens on its type, then the warrior's on its own. The legends' tab lists the champion (1006), not got, the
        // adventurers' lists them again, and the tab shown is not listed anew. Its close button goes back
        // to the town menu, and the book opened again lists its rows anew from the achievements it has (no second request).
        [Fact]
        public void TheMemoryBookShowsTheServersAchievements()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_TownMenu OnClick");
                s.Command("Btn_BT_LIBRARY OnClick");
                Assert.True(s.Until(() => UserDataManager.Instance.MyHeroAchievementList.elementVector.Count == 5, 3000));
                Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005 }, UserDataManager.Instance.MyHeroAchievementList.elementVector.Select(a => a.m_nHeroIndex));
                Assert.Equal(new[] { 1003 }, UserDataManager.Instance.MyHeroAchievementList.elementVector.Where(a => a.m_bIsAchivement == 1).Select(a => a.m_nHeroIndex));
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ>());
                MemoryBookHeroMenuView book = Object.FindObjectOfType<MemoryBookViewController>()._MemoryBookControlView._MemoryBookHeroMenuView;
                Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005 }, book.List_HeroView.Select(v => v.HeroBaseData.HeroIndex));
                Assert.True(book.List_HeroView[2].Obj_MaxLevel.activeSelf);
                Assert.False(book.List_HeroView[3].Obj_MaxLevel.activeSelf);
                Assert.DoesNotContain(book.List_HeroView, v => v.Obj_NotGot.activeSelf);

                s.Command("_MemoryBookHeroMenuView SelectHero " + Start.Program.PathOf(book.List_HeroView[4].Msg_Select.transform));
                Assert.True(book._MemoryBookHeroSelectView.gameObject.activeSelf);
                Assert.Equal("Melee, Female", book._MemoryBookHeroSelectView.Label_Type.text);
                s.Command("_MemoryBookHeroMenuView SelectHero " + Start.Program.PathOf(book.List_HeroView[1].Msg_Select.transform));
                Assert.Equal("Melee, Male", book._MemoryBookHeroSelectView.Label_Type.text);

                s.Command("Tab_HBC_LEGEND OnClick");
                Assert.Equal(WD_Define.HEROBOOK_CATEGORY.HBC_LEGEND, book.SelectCategory);
                Assert.Equal(1006, book.List_HeroView.Single().HeroBaseData.HeroIndex);
                Assert.True(book.List_HeroView[0].Obj_NotGot.activeSelf);
                s.Command("Tab_HBC_ADVENTURER OnClick");
                Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005 }, book.List_HeroView.Select(v => v.HeroBaseData.HeroIndex));
                MemoryBookHeroListItemView knight = book.List_HeroView[0];
                s.Command("Tab_HBC_ADVENTURER OnClick");
                Assert.Same(knight, book.List_HeroView[0]);

                s.Command(Start.Program.PathOf(Object.FindObjectOfType<MemoryBookViewController>()._MemoryBookControlView.CloseButton.transform) + " OnClick");
                Assert.Equal(TownMainViewController.ViewType.TownMenu, TownMaster.Instance.TownMainView.NowViewType);
                Assert.Empty(book.List_HeroView);
                s.Command("Btn_BT_LIBRARY OnClick");
                Assert.Equal(5, book.List_HeroView.Count);
                Assert.True(book.List_HeroView[2].Obj_MaxLevel.activeSelf);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_HERO_ACHIEVEMENT_LIST_REQ>());
            }
        }

        // The hall of heroes lists every hero; the chosen one's window shows it.
        [Fact]
        public void TheHallOfHeroesShowsTheChosenHero()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_HALLOFHERO OnClick");
                HallOfHeroViewController hall = Object.FindObjectOfType<HallOfHeroViewController>();
                Assert.Equal(UserDataManager.Instance.MyHeroList.elementVector.Count, hall.List_HallOfHeroView.Count);
                s.Command("HallOfHeroViewController SelectHero " + Start.Program.PathOf(Row(hall.List_HallOfHeroView, 2006).Msg_SelectHero.transform));
                Assert.Equal(2006, hall.BaseHeroView.HeroInfo.m_nUnitDBKey);
                Assert.Equal("Sage", hall._HeroManageWindowView.Label_Name.text);
                Assert.Equal("1", hall._HeroManageWindowView.Label_LV.text);
            }
        }

        // The hero gem window of 2003 (a ruby in slot 0, slot 1 open, slot 2 locked) lists the
        // storehouse's gems; without a gem chosen a slot asks for one. The sapphire goes into
        // slot 1 for its gold, slot 2 is unlocked, the ruby comes out of slot 0 and the sapphire
        // out of slot 1 for their crystals (both slots stay open), and another ruby goes into
        // slot 2 for its gold, slot 0 left empty.
        [Fact]
        public void HeroGemsAreSetUnlockedAndRemoved()
        {
            using (TownSession s = TownSession.InTown())
            {
                SelectHero(s, 2003);
                s.Command("_HeroManageSelectView OpenHeroGemSettingWindow");
                HeroManageGemSettingView view = HeroMenu()._HeroManageSelectView._HeroManageGemSettingView;
                Assert.Equal("*7", view.Label_GemHaveCount.text);
                string slots = Start.Program.PathOf(view._HeroManageGemSlotView.transform) + "/";
                s.Command("_HeroManageGemSettingView OpenSettingGemNotice " + slots + "Btn_Slot2_GemSetting");
                Assert.Equal("장착할 보석을 선택해 주세요.", TownSession.Warning());

                s.Command("_HeroManageGemSettingView SelectGem " + Start.Program.PathOf(view.GemViewList.Single(v => v.GemInfo.m_nIndex == 400003).Msg_SelectGem.transform));
                s.Command("_HeroManageGemSettingView OpenSettingGemNotice " + slots + "Btn_Slot2_GemSetting");
                Assert.True(view.Window_SettingGemNotice.activeSelf);
                s.Command("_HeroManageGemSettingView DoSettingGem");
                WD_Struct.HeroInfo hero = UserDataManager.Instance.GetHeroInfoByDBKey(2003);
                Assert.True(s.Until(() => hero.m_kGemSlotList.elementVector[1].m_nItemIndex == 400003, 3000));
                WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ equip = TownSession.Received<WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ>().Single();
                Assert.Equal(2003, equip.m_nHeroIdentity);
                Assert.Equal(1, equip.m_bySlotIndex);
                Assert.Equal(4900, UserDataManager.Instance.GetGold());
                Assert.Equal(1, UserDataManager.Instance.GetItemCountByCode(400003));

                s.Command("_HeroManageGemSettingView CallUnLockSlot " + slots + "Btn_Slot3_GemSetting");
                s.Command("_HeroManageGemSettingView DoReleaseGenSlot");
                Assert.True(s.Until(() => hero.m_kGemSlotList.elementVector[2].m_byOpened == 1, 3000));
                Assert.Equal(2, TownSession.Received<WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ>().Single().m_bySlotIndex);
                Assert.Equal("The gem slot is open.", TownSession.Warning());

                string[] gems = { "[Ruby]", "[Sapphire]" };
                for (int slot = 0; slot < gems.Length; slot++)
                {
                    s.Command("_HeroManageGemSlotView OnClickSlot" + (slot + 1));
                    s.Command("_HeroManageGemSlotView OnClickUnEquip");
                    Assert.Equal(gems[slot], view.Label_GemUnEquip_GemName.text);
                    s.Command("_HeroManageGemSettingView DoGemUnEquip");
                    int cash = 95 - 5 * slot;
                    Assert.True(s.Until(() => UserDataManager.Instance.GetCash() == cash, 3000));
                    Assert.Equal(slot, TownSession.Received<WD_ProtocolTown.CGS_HERO_UNEQUIP_GEM_REQ>().Last().m_bySlotIndex);
                    Assert.Equal(-1, hero.m_kGemSlotList.elementVector[slot].m_nGemIndex);
                    Assert.Equal(1, hero.m_kGemSlotList.elementVector[slot].m_byOpened);
                }
                Assert.Equal(6, UserDataManager.Instance.GetItemCountByCode(400001));
                Assert.Equal(2, UserDataManager.Instance.GetItemCountByCode(400003));

                s.Command("_HeroManageGemSettingView SelectGem " + Start.Program.PathOf(view.GemViewList.Single(v => v.GemInfo.m_nIndex == 400001).Msg_SelectGem.transform));
                s.Command("_HeroManageGemSettingView OpenSettingGemNotice " + slots + "Btn_Slot3_GemSetting");
                s.Command("_HeroManageGemSettingView DoSettingGem");
                Assert.True(s.Until(() => hero.m_kGemSlotList.elementVector[2].m_nItemIndex == 400001, 3000));
                Assert.Equal(2, TownSession.Received<WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ>().Last().m_bySlotIndex);
                Assert.Equal(1, hero.m_kGemSlotList.elementVector[2].m_nGemIndex);
                Assert.Equal(-1, hero.m_kGemSlotList.elementVector[0].m_nGemIndex);
                Assert.Equal(4800, UserDataManager.Instance.GetGold());
                Assert.Equal(5, UserDataManager.Instance.GetItemCountByCode(400001));
            }
        }

        // The gem workshop (3015) in the building gem screen: a slot refuses without a gem; the
        // chosen ruby goes into slot 0, and the locked slot 1 is unlocked and takes another ruby.
        [Fact]
        public void BuildingGemsAreSetAndUnlocked()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("TownMaster SelectBuildingMaster GemWorkshop");
                s.Command("Btn_BT_GemSetting OnClick");
                GemBuildingSettingPanelView panel = Object.FindObjectOfType<GemSettingViewController>()._GemBuildingSettingPanelView;
                string slots = Start.Program.PathOf(panel._GemSettingSlotView.transform) + "/";
                s.Command("_GemBuildingSettingPanelView OpenSettingGemNotice " + slots + "Btn_Slot1_GemSetting");
                Assert.Equal("Choose a gem to set.", TownSession.Warning());

                GemSettingListItemView ruby = panel.Grid_MyGemList.GetComponentsInChildren<GemSettingListItemView>().First();
                Assert.Equal(400001, ruby.ItemIndex);
                s.Command("_GemBuildingSettingPanelView SelectSettingGem " + Start.Program.PathOf(ruby.Msg_SelectGem.transform));
                s.Command("_GemBuildingSettingPanelView OpenSettingGemNotice " + slots + "Btn_Slot1_GemSetting");
                s.Command("_GemBuildingSettingPanelView DoSettingGem");
                WD_Struct.BuildingInfo workshop = UserDataManager.Instance.GetBuildingInfoByDBKey(3015);
                Assert.True(s.Until(() => workshop.m_kGemSlotList.elementVector[0].m_nItemIndex == 400001, 3000));
                WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ equip = TownSession.Received<WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ>().Single();
                Assert.Equal(3015, equip.m_nBDIdentity);
                Assert.Equal(0, equip.m_bySlotIndex);
                Assert.Equal(4, UserDataManager.Instance.GetItemCountByCode(400001));
                Assert.Equal("The gem is set.", TownSession.Warning());

                s.Command("_GemBuildingSettingPanelView CallUnLockSlot " + slots + "Btn_Slot2_GemSetting");
                s.Command("_GemBuildingSettingPanelView DoReleaseGenSlot");
                Assert.True(s.Until(() => workshop.m_kGemSlotList.elementVector[1].m_byOpened == 1, 3000));
                Assert.Equal(1, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_UNLOCK_GEM_REQ>().Single().m_bySlotIndex);

                ruby = panel.Grid_MyGemList.GetComponentsInChildren<GemSettingListItemView>().First();
                s.Command("_GemBuildingSettingPanelView SelectSettingGem " + Start.Program.PathOf(ruby.Msg_SelectGem.transform));
                s.Command("_GemBuildingSettingPanelView OpenSettingGemNotice " + slots + "Btn_Slot2_GemSetting");
                s.Command("_GemBuildingSettingPanelView DoSettingGem");
                Assert.True(s.Until(() => workshop.m_kGemSlotList.elementVector[1].m_nItemIndex == 400001, 3000));
                Assert.Equal(1, TownSession.Received<WD_ProtocolTown.CGS_BUILDING_EQUIP_GEM_REQ>().Last().m_bySlotIndex);
                Assert.Equal(400001, workshop.m_kGemSlotList.elementVector[0].m_nItemIndex);
                Assert.Equal(3, UserDataManager.Instance.GetItemCountByCode(400001));
            }
        }

        // Gems combine only at a workshop of the gem's level: without the workshop chosen the
        // ruby is refused. The guard evolves (for its token) into the captain 2015, whose open slot
        // takes a ruby, the ruby of 2003's slot 1 comes out and the workshop takes another; at the
        // workshop three of the four rubies go to the server, which answers with the great ruby, the
        // storehouse they leave (the token and the gems as the steps left them) and the mana left;
        // the ruby left is too few for another.
        [Fact]
        public void GemsCombineAtTheWorkshop()
        {
            using (TownSession s = TownSession.InTown())
            {
                s.Command("Btn_BT_GemMix OnClick");
                GemMixBoardView board = Object.FindObjectOfType<GemMixBoardView>();
                string ruby = Start.Program.PathOf(board.Grid_GemList.GetComponentsInChildren<StoreItemViewController>().First(v => v.ItemInfo.m_nIndex == 400001).Msg_SelectItem.transform);
                s.Command("GemMixBoardView OnClickGem " + ruby);
                Assert.Equal("Available from building level 1", TownSession.Warning());
                s.Command("GemMixBoardView OnClickMix");

                SelectHero(s, 2004);
                s.Command("_HeroManageSelectView OpenHeroEvolveWindow");
                s.Command("_HeroManageEvolveView DoEvolve");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHeroInfoByDBKey(2015) != null, 3000));
                HeroManageGemSettingView view = SetHeroGem(s, 2015, 400001, 1);
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(400001) == 4, 3000));
                Assert.Equal(400001, UserDataManager.Instance.GetHeroInfoByDBKey(2015).m_kGemSlotList.elementVector[0].m_nItemIndex);
                Assert.Equal("Ruby", view._HeroManageGemSlotView.Gem1.Label_GemName.text);
                SelectHero(s, 2003);
                s.Command("_HeroManageSelectView OpenHeroGemSettingWindow");
                s.Command("_HeroManageGemSlotView OnClickSlot1");
                s.Command("_HeroManageGemSlotView OnClickUnEquip");
                s.Command("_HeroManageGemSettingView DoGemUnEquip");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(400001) == 5, 3000));

                s.Command("TownMaster SelectBuildingMaster GemWorkshop");
                s.Command("Btn_BT_GemSetting OnClick");
                GemBuildingSettingPanelView panel = Object.FindObjectOfType<GemSettingViewController>()._GemBuildingSettingPanelView;
                s.Command("_GemBuildingSettingPanelView SelectSettingGem " + Start.Program.PathOf(panel.Grid_MyGemList.GetComponentsInChildren<GemSettingListItemView>().First(v => v.ItemIndex == 400001).Msg_SelectGem.transform));
                s.Command("_GemBuildingSettingPanelView OpenSettingGemNotice " + Start.Program.PathOf(panel._GemSettingSlotView.transform) + "/Btn_Slot1_GemSetting");
                s.Command("_GemBuildingSettingPanelView DoSettingGem");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(400001) == 4, 3000));

                s.Command("Btn_BT_GemMix OnClick");
                s.Command("GemMixBoardView OnClickGem " + ruby);
                Assert.Equal("300", board.Label_NeedManaStone.text);
                s.Command("GemMixBoardView OnClickMix");
                Assert.True(s.Until(() => UserDataManager.Instance.GetItemCountByCode(400002) == 1, 3000));
                Assert.Equal(400001, TownSession.Received<WD_ProtocolTown.CGS_GEM_COMBINATION_REQ>().Single().m_nItemIndex);
                Assert.Equal(1, UserDataManager.Instance.GetItemCountByCode(400001));
                Assert.Equal(1700, UserDataManager.Instance.GetManaStone());
                Assert.Equal("Great Ruby", board.Label_ResultGemName.text);
                Assert.Equal((3, 2, 1), (UserDataManager.Instance.GetItemCountByCode(300001), UserDataManager.Instance.GetItemCountByCode(400003), UserDataManager.Instance.GetItemCountByCode(701002)));
                s.Command("GemMixBoardView OnClickGem " + ruby);
                s.Command("GemMixBoardView OnClickMix");
                s.Frames(30);
                Assert.Single(TownSession.Received<WD_ProtocolTown.CGS_GEM_COMBINATION_REQ>());
            }
        }
    }
}
