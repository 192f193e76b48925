using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// The guild, friends and chat jobs from the start: the town's own buttons and views, typed as
    /// a player would, against the stand-in game server (which is also the chat and guild-event server).
    public class SocialJobTests
    {
        const string GuildMenu = "TownMaster/_GuildViewController/menuRootObject/MenuGuild(Clone)/";

        // A line typed in the chat view goes to the chat server the channel list named and comes
        // back, with the sender's nick, into the chat list.
        [Fact]
        public void ChatLineTypedInTheChatViewComesBackFromTheChatServerIntoTheChatList()
        {
            using (TownSession s = TownSession.InTown())
            {
                Assert.True(s.Until(() => ChatSocket.Instance.IsConnected() && TownSession.Received<WD_ProtocolChat.CCTS_USER_REGISTER_REQ>().Count == 1, 3000));
                // The chat history is static (kept across the scenes), so only the lines added now count.
                int before = ChatSystemUI.GlobalTextList.Count(l => l.Contains("[ Player1 ] hello town"));
                s.Command("ChatController ClickChatMenu");
                s.Command("Input_ChatMsg OnSelect true");
                s.Command("Input_ChatMsg OnInput hello town");
                s.Command("ChatController SendMsg");

                Assert.True(s.Until(() => ChatSystemUI.GlobalTextList.Count(l => l.Contains("[ Player1 ] hello town")) == before + 1, 3000));
                Assert.Equal("hello town", TownSession.Received<WD_ProtocolChat.CCTS_USER_CHATTING_NTF>().Single().m_szMessage);
                Assert.Equal(1001, UserDataManager.Instance.List_GlobalChatData.Last(c => c.zMessage == "hello town").UserIdentity);
                Assert.Equal(string.Empty, ChatController.Instance._ChatSystemUI.Input_ChatMsg.text);

                // A reply handler that throws runs once, and the lines after it still come in.
                int runs = 0;
                ChatSocket.Instance.AsyncProcess(
                    delegate (AsyncSocketBase.Recv_Process recv) { ChatSocket.Instance.Send(TownSession.Received<WD_ProtocolChat.CCTS_USER_REGISTER_REQ>().Single(), recv); },
                    delegate (object reply) { runs++; throw new System.InvalidOperationException("reply handler fault"); },
                    delegate (System.Exception e) { });
                Assert.True(s.Until(() => runs > 0 && !ChatController.Instance.IsChatLock, 3000));
                s.Command("Input_ChatMsg OnSelect true");
                s.Command("Input_ChatMsg OnInput hello again");
                s.Command("ChatController SendMsg");
                Assert.True(s.Until(() => ChatSystemUI.GlobalTextList.Any(l => l.Contains("[ Player1 ] hello again")), 3000));
                Assert.Equal(1, runs);
            }
        }

        // Accepting a friend request from the waiting list makes the asker a friend in the
        // player's list and in the friends view; a name no player has is not found, a found user
        // asked to be a friend joins the list as asked, and the server's list keeps both.
        [Fact]
        public void AcceptedRequestMakesAFriendAndAskedUserJoinsTheList()
        {
            using (TownSession s = TownSession.InTown())
            {
                FriendsViewController view = Object.FindObjectOfType<FriendsViewController>();
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Friend");
                s.Command("FriendsViewController AcceptFriend FriendsViewController/_AcceptFriendListView/DPanel_FriendList/FriendListGrid/Friend2/MyFriend_AcceptBtnMsg");
                s.Command("ExeBtnMsg OnClick");

                Assert.True(s.Until(() => view.List_MyFriendListView.Any(f => f.MyFriend_Name.text == "Friend2"), 3000));
                Assert.Equal(WD_Define.FRIEND_STATE.FRIEND_MADE, UserDataManager.Instance.MyFriendList.elementVector.Single(f => f.m_UserNick == "Friend2").m_eState);
                Assert.Equal(1, TownSession.Received<WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ>().Single().m_nResult);

                s.Command("SearchInput OnSelect true");
                s.Command("SearchInput OnInput Nobody9");
                s.Command("FriendsViewController SearchFriend");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolCommunity.CSC_FIND_FRIEND_NAK>().Count == 1, 3000));
                Assert.True(s.Until(() => TownMaster.Instance.WarnningMessage.text == "No player has this nickname.", 300));
                s.Command("SearchInput OnInput " + new string('\b', 7) + "Friend3");
                s.Command("FriendsViewController SearchFriend");
                Assert.True(s.Until(() => GameObject.Find("FriendsViewController/_SearchFindListView/DPanel_FriendList/FriendListGrid/Friend3/MyFriend_AddBtnMsg") != null, 3000));
                s.Command("FriendsViewController AddFriend FriendsViewController/_SearchFindListView/DPanel_FriendList/FriendListGrid/Friend3/MyFriend_AddBtnMsg");
                s.Command("ExeBtnMsg OnClick");

                Assert.True(s.Until(() => UserDataManager.Instance.MyFriendList.elementVector.Any(f => f.m_UserNick == "Friend3"), 3000));
                Assert.Equal(WD_Define.FRIEND_STATE.FRIEND_REQUESTER, UserDataManager.Instance.MyFriendList.elementVector.Single(f => f.m_UserNick == "Friend3").m_eState);
                Assert.Equal(2004, TownSession.Received<WD_ProtocolCommunity.CCS_REGISTER_FRIEND_REQ>().Single().m_nFriendIdentity);

                // The server's list holds the friend made and the one asked for.
                s.Command("FriendsViewController RefreshRequestList");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK>().Count == 1, 3000));
                Assert.Equal(WD_Define.FRIEND_STATE.FRIEND_REQUESTER, UserDataManager.Instance.MyFriendList.elementVector.Single(f => f.m_UserNick == "Friend3").m_eState);
                Assert.Equal(WD_Define.FRIEND_STATE.FRIEND_MADE, UserDataManager.Instance.MyFriendList.elementVector.Single(f => f.m_UserNick == "Friend2").m_eState);
            }
        }

        // Making a guild in the guild view puts the player in it, with the name typed, the emblem
        // picked and the first class, and registers the player, with the guild, on the guild-event
        // server the reply names.
        [Fact]
        public void MadeGuildBecomesThePlayersGuildAndRegistersOnTheGuildEventServer()
        {
            using (TownSession s = TownSession.InTown())
            {
                MakeGuild(s, "Ironwolves", "Grid_Emblem_BG/0002");

                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ>().Count == 1, 3000));
                WD_ProtocolGuild.CGS_MAKE_GUILD_REQ made = TownSession.Received<WD_ProtocolGuild.CGS_MAKE_GUILD_REQ>().Single();
                Assert.Equal("Ironwolves", made.m_szGuildName);
                Assert.Equal(2, GuildFunctions.IntToEmblemData(made.m_nEmblem).byBGIndex);
                Assert.Equal("Ironwolves", GuildManager.Instance.GetMyGuildDetailInfo().m_szName);
                Assert.Equal(made.m_nEmblem, GuildManager.Instance.GetMyGuildDetailInfo().m_nEmblem);
                Assert.Equal(1, GuildManager.Instance.GetMyGuildDetailInfo().m_nCurrentGrade);
                Assert.Equal(WD_Define.GUILD_JOIN_STATE.GJS_JOINED, GuildManager.Instance.GetMyGuildJoinState());
                Assert.Equal(501, GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
                Assert.Equal(501, TownSession.Received<WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ>().Single().m_nGuildIdentity);
                Assert.Equal(4000, UserDataManager.Instance.GetGold(false));
            }
        }

        // A player who left a guild is back in the town's main view, so the guild button opens the
        // guild search again; another guild's info window shows its details and members, and a
        // second join request while the first waits is refused with a warning.
        [Fact]
        public void LeftGuildReopensTheSearchWhereAnotherGuildShowsItsInfoAndTakesOneJoinRequest()
        {
            using (TownSession s = TownSession.InTown())
            {
                GuildViewController guild = TownMaster.Instance._GuildViewController;
                MakeGuild(s);
                Assert.True(s.Until(() => GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_JOINED, 3000));
                s.Command("_Guild_MakeMenuView CloseClearMakeGuild");

                s.Command("_Guild_MyMenuView OpenGuildOutWindow");
                s.Command("_Guild_MyMenuView GuildOut");
                Assert.True(s.Until(() => TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.Main, 3000));
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                Assert.True(s.Until(() => GameObject.Find(GuildMenu + "_Guild_NoGuildMenuView/Grid_SearchGuildList/Guild2/Msg_Info") != null, 3000));
                Assert.Equal(TownMainViewController.ViewType.BT_Guild, TownMaster.Instance.TownMainView.NowViewType);

                s.Command("_GuildViewController OpenGuildInfoWindow " + GuildMenu + "_Guild_NoGuildMenuView/Grid_SearchGuildList/Guild2/Msg_Info");
                Assert.True(s.Until(() => guild._Guild_AnotherGuildInfoView.Label_MasterName.text == "Master2", 3000));
                Assert.Equal("Guild2", TownSession.Received<WD_ProtocolGuild.CGS_OTHER_GUILD_DETAIL_INFO_REQ>().Single().m_szGuildName);
                Assert.Equal("2", guild._Guild_AnotherGuildInfoView.Label_NowMember.text);
                Assert.Equal("Founded 2020-3-14", guild._Guild_AnotherGuildInfoView.Label_StartDate.text);
                Assert.Equal(new[] { "Master2", "Member2" }, guild._Guild_AnotherGuildInfoView.Grid_GuildMember.GetComponentsInChildren<Guild_MemberListItemView>().Select(m => m.Label_MemberName.text).OrderBy(n => n));

                s.Command("_GuildViewController OpenGuildRequestWindow " + GuildMenu + "_Guild_NoGuildMenuView/Grid_SearchGuildList/Guild2/Msg_Request");
                s.Command("_GuildViewController SendRequestJoinGuild");
                Assert.True(s.Until(() => GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING, 3000));
                s.Command("_GuildViewController SendRequestJoinGuild");
                s.Frames(100);
                Assert.Equal("Guild2", TownSession.Received<WD_ProtocolGuild.CGS_JOIN_GUILD_REQ>().Single().m_szGuildName);
                Assert.Equal("Your request to join a guild is still waiting", TownMaster.Instance.WarnningMessage.text);
            }
        }

        // The guild master accepts one waiting player and refuses another, makes a member an elder
        // (one more elder past the limit is refused), kicks an elder, refreshes the member list from
        // the server, which holds the guild as these left it, and types the notice into the field
        // that showed its placeholder.
        [Fact]
        public void GuildMasterAnswersJoinRequestsChangesGradesRefreshesMembersAndWritesTheNotice()
        {
            using (TownSession s = TownSession.InTown("guilder"))
            {
                const string MyMenu = GuildMenu + "_Guild_MyMenuView/";
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("_Guild_MyMenuView SelectGuildRequestMenu");
                s.Command("_Guild_MyMenuView AcceptGuildMember " + MyMenu + "Grid_RequestList/Joiner1/Msg_Accept");
                s.Command(GuildMenu + "guildConfirmPopupView/Btn_OK OnClick");
                Assert.True(s.Until(() => Member("Joiner1").m_eJoinState == WD_Define.GUILD_JOIN_STATE.GJS_JOINED, 3000));
                s.Command("_Guild_MyMenuView RefuseGuildMember " + MyMenu + "Grid_RequestList/Joiner2/Msg_Refuse");
                s.Command(GuildMenu + "guildConfirmPopupView/Btn_OK OnClick");
                Assert.True(s.Until(() => Member("Joiner2") == null, 3000));
                Assert.Equal(new byte[] { 1, 0 }, TownSession.Received<WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ>().Select(r => r.m_bAccept));

                s.Command("_Guild_MyMenuView SelectGuildMemberMenu");
                s.Command("_Guild_MyMenuView OpenMemberMenu " + MyMenu + "Grid_MemberList/2_Member1/Msg_MemberMenu");
                s.Command("Btn_ChangeGuildElder OnClick");
                s.Command("_Guild_MyMenuView DoGuildMemberClass");
                Assert.True(s.Until(() => Member("Member1").m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER, 3000));
                s.Command("_Guild_MyMenuView OpenMemberMenu " + MyMenu + "Grid_MemberList/2_Joiner1/Msg_MemberMenu");
                s.Command("Btn_ChangeGuildElder OnClick");
                Assert.Equal("The guild has as many elders as it may have", TownMaster.Instance.WarnningMessage.text);
                WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ grade = TownSession.Received<WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ>().Single();
                Assert.Equal(("Member1", WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER), (grade.m_szTargetNick, grade.m_eGuilderGrade));

                s.Command("_Guild_MyMenuView OpenMemberMenu " + MyMenu + "Grid_MemberList/1_Elder1/Msg_MemberMenu");
                s.Command("_Guild_MyMenuView DoKickOut");
                Assert.True(s.Until(() => Member("Elder1") == null, 3000));
                Assert.Equal("Elder1", TownSession.Received<WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ>().Single().m_szTargetNick);

                // The server's list is the guild as these steps left it.
                s.Command("_Guild_MyMenuView RefreshGuildMemberList");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolGuild.GSC_GUILD_USER_LIST_ACK>().Count == 1, 3000));
                s.Frames(10);
                Assert.Equal(new[] { "0_Guilder", "1_Member1", "2_Joiner1" }, GameObject.Find(MyMenu + "Grid_MemberList").GetComponentsInChildren<Guild_MemberListItemView>().Select(m => m.name).OrderBy(n => n));
                Assert.Null(Member("Joiner2"));

                Guild_MyMenuView my = TownMaster.Instance._GuildViewController._Guild_MyMenuView;
                Assert.Equal("Write a notice for your guild", my.Input_GuildNotice.text);
                s.Command("_Guild_MyMenuView SelectGuildNotice");
                s.Command("Input_GuildNotice OnInput Hello guild");
                s.Command("_Guild_MyMenuView EditGuildNotice");
                Assert.True(s.Until(() => GuildManager.Instance.MyGuildDetailInfo.m_szNotice == "Hello guild", 3000));
                Assert.Equal("Hello guild", TownSession.Received<WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ>().Single().m_szMessage);
                Assert.Equal("Hello guild", my.Label_GuildNotice.text);
            }
        }

        // A join request's outcome comes with the joiner's next login (a language change goes back to the
        // login): while it waits, the guild button shows the request to Guild1 and another request is
        // refused; once guilder has accepted it, the button opens Guild1's own view with its members, and
        // the joiner registers on the guild's event server.
        [Fact]
        public void JoinRequestWaitsAtTheNextLoginAndTheAcceptedJoinerLogsInToItsGuild()
        {
            using (TownSession s = TownSession.InTown())
            {
                const string Search = GuildMenu + "_Guild_NoGuildMenuView/Grid_SearchGuildList/";
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("Label_FindGuildName OnSelect true");
                s.Command("Label_FindGuildName OnInput Guild1");
                s.Command("_Guild_NoGuildMenuView SearchGuild");
                Assert.True(s.Until(() => GameObject.Find(Search + "Guild1/Msg_Request") != null, 3000));
                s.Command("_GuildViewController OpenGuildRequestWindow " + Search + "Guild1/Msg_Request");
                s.Command("_GuildViewController SendRequestJoinGuild");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolGuild.GSC_JOIN_GUILD_ACK>().Count == 1, 3000));

                LogInAgain(s, "player1", 1);
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                Assert.True(s.Until(() => GameObject.Find(Search + "Guild2/Msg_Request") != null, 3000));
                Guild_NoGuildMenuView search = TownMaster.Instance._GuildViewController._Guild_NoGuildMenuView;
                Assert.Equal(WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING, GuildManager.Instance.GetMyGuildJoinState());
                Assert.True(search.Obj_RequestGuildInfo.activeSelf);
                Assert.Equal("Guild1", search.RequestGuild.Label_Name.text);
                s.Command("_GuildViewController OpenGuildRequestWindow " + Search + "Guild2/Msg_Request");
                s.Command("_GuildViewController SendRequestJoinGuild");
                s.Frames(100);
                Assert.Single(TownSession.Received<WD_ProtocolGuild.CGS_JOIN_GUILD_REQ>());

                LogInAgain(s, "guilder", 2);
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("_Guild_MyMenuView SelectGuildRequestMenu");
                s.Command("_Guild_MyMenuView AcceptGuildMember " + GuildMenu + "_Guild_MyMenuView/Grid_RequestList/Player1/Msg_Accept");
                s.Command(GuildMenu + "guildConfirmPopupView/Btn_OK OnClick");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK>().Count == 1, 3000));

                LogInAgain(s, "player1", 1);
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ>().Count == 2, 3000));
                Assert.Equal(WD_Define.GUILD_JOIN_STATE.GJS_JOINED, GuildManager.Instance.GetMyGuildJoinState());
                Assert.True(TownMaster.Instance._GuildViewController._Guild_MyMenuView.gameObject.activeSelf);
                Assert.Equal(new[] { "Elder1", "Guilder", "Member1", "Player1" }, GuildManager.Instance.MyGuildUserList.elementVector.Select(m => m.m_szUserNick).OrderBy(n => n));
                Assert.Equal(501, TownSession.Received<WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ>().Last().m_nGuildIdentity);
            }
        }

        // The settings' language change (KOR 1, ENG 2) goes back to the login, where the ID is typed.
        internal static void LogInAgain(TownSession s, string id, int language)
        {
            s.Command("Btn_Setting OnClick");
            s.Command("_SettingViewController ClickLanguage");
            s.Command(language + " OnClick");
            s.Command("_GameOptionSetting ChangeLanguageOK");
            Assert.True(s.Until(() => Application.loadedLevelName == "NewLogin", 300));
            Assert.True(s.LogIn(id, () => Application.loadedLevelName == "Town" && TownMaster.Instance != null));
            s.Frames(1000);
        }

        // The guild master changes the emblem: the editor offers the emblem sheets' parts, and the
        // background and mark picked go in the request; the guild's emblem and gold follow the reply.
        [Fact]
        public void GuildEmblemChangeSendsThePickedParts()
        {
            using (TownSession s = TownSession.InTown("guilder"))
            {
                const string Edit = GuildMenu + "_Guild_EmblemEditView/";
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("_Guild_MyMenuView GuildEmblemEdit");
                s.Command("_Guild_MyMenuView OpenEditGuildEmblemWindow");
                Assert.Equal(3, GameObject.Find(Edit + "Grid_Emblem_BG").transform.childCount);
                s.Command(Edit + "Grid_Emblem_BG/0002/Msg_SelectImg OnClick");
                s.Command(Edit + "Grid_Emblem_Mark/0003/Msg_SelectImg OnClick");
                s.Command("_Guild_EmblemEditView EditEmblemClear");
                s.Command("_Guild_EmblemEditView DoEditEmblem");

                Assert.True(s.Until(() => GuildManager.Instance.MyGuildDetailInfo.m_nEmblem != 16843008, 3000));
                int emblem = TownSession.Received<WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ>().Single().m_nEmblem;
                EmblemData sent = GuildFunctions.IntToEmblemData(emblem);
                Assert.Equal(new byte[] { 2, 3, 1, 0 }, new[] { sent.byBGIndex, sent.byLogoIndex, sent.byOutlineIndex, sent.byNationIndex });
                Assert.Equal(emblem, GuildManager.Instance.MyGuildDetailInfo.m_nEmblem);
                Assert.Equal(4000, UserDataManager.Instance.GetGold(false));
                Assert.Equal("Guild_BG02", TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_InfoDataView.Spr_EmblemBG.spriteName);
            }
        }

        // A guild member searches guilds by name from the guild's own view: the found guild
        // replaces the suggested ones in the list.
        [Fact]
        public void GuildSearchFromTheGuildsOwnViewListsTheFoundGuild()
        {
            using (TownSession s = TownSession.InTown("guilder"))
            {
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("_Guild_MyMenuView OpenSearchGuildMenu");
                Guild_MyMenuView my = TownMaster.Instance._GuildViewController._Guild_MyMenuView;
                Assert.True(s.Until(() => my.List_SearchGuildList.Count == 1, 3000));
                my.Label_FindGuildName.text = "Guild3";
                s.Command("_Guild_MyMenuView SearchGuild");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolGuild.GSC_FIND_GUILD_ACK>().Count == 1, 3000));
                s.Frames(10);
                Assert.Equal("Guild3", TownSession.Received<WD_ProtocolGuild.CGS_FIND_GUILD_REQ>().Single().m_szGuildName);
                Assert.Equal(new[] { "Guild3" }, my.List_SearchGuildList.Select(r => r.Label_Name.text));
                Assert.Equal("100", my.List_SearchGuildList[0].Label_GP.text);

                // A debug build lets a reply handler's fault surface: it runs once, and the replies
                // after it still come in.
                int runs = 0;
                PlayerLoopHost.IsDebugBuild = true;
                try
                {
                    AsyncSocket.Instance.AsyncProcess(
                        delegate (AsyncSocketBase.Recv_Process recv) { AsyncSocket.Instance.Send(WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ.CreateInstance(), recv); },
                        delegate (object reply) { runs++; throw new System.InvalidOperationException("reply handler fault"); },
                        delegate (System.Exception e) { });
                    Assert.True(s.Until(() => runs > 0, 3000));
                    my.Label_FindGuildName.text = "Guild1";
                    s.Command("_Guild_MyMenuView SearchGuild");
                    Assert.True(s.Until(() => my.List_SearchGuildList.Count == 1 && my.List_SearchGuildList[0].Label_Name.text == "Guild1", 3000));
                    Assert.Equal(1, runs);
                }
                finally
                {
                    PlayerLoopHost.IsDebugBuild = false;
                }
            }
        }

        // The guild ranking lists the guilds of the reply, the top-guild reward brings its gifts
        // once, and the honor shop sells for honor: a row dearer than the player's honor is
        // refused, an item goes to the storehouse, gold past the storage is bought only when
        // confirmed; each purchase takes its own price.
        [Fact]
        public void GuildRankingRewardAndHonorShopPurchases()
        {
            using (TownSession s = TownSession.InTown("guilder"))
            {
                const string Shop = GuildMenu + "_Guild_MyMenuView/_Guild_HonorShopView/Grid_GuildHonorShopList/";
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("_Guild_MyMenuView OpenGuildRankingMenu");
                Guild_MyMenuView my = TownMaster.Instance._GuildViewController._Guild_MyMenuView;
                Assert.True(s.Until(() => my.List_RankGuildList.Count == 3, 3000));
                Assert.Equal(new[] { "Guild2", "Guild1", "Guild3" }, my.List_RankGuildList.Select(r => r.Label_Name.text));

                Assert.True(my.Btn_GetTopGuildReward.isEnabled);
                int gifts = UserDataManager.Instance.MyGiftList.elementVector.Count;
                s.Command("_Guild_MyMenuView GetTopGuildReward");
                Assert.True(s.Until(() => UserDataManager.Instance.MyGiftList.elementVector.Count == gifts + 2, 3000));
                Assert.Equal("The top guild reward was sent to your present box", TownMaster.Instance.WarnningMessage.text);
                Assert.False(my.Btn_GetTopGuildReward.isEnabled);

                Guild_HonorShopView shop = my._Guild_HonorShopView;
                s.Command("_Guild_MyMenuView OpenHonorShopGuildMenu");
                Assert.Equal(3, shop.List_GuildHonorShopList.Count);
                Assert.Equal("8,000 gold", shop.List_GuildHonorShopList[0].Label_ItemName.text);
                s.Command("_Guild_HonorShopView OpenBuyAcceptWindow " + Shop + "03/Msg_BuyBtn");
                Assert.Equal("Not enough resources.", TownMaster.Instance.WarnningMessage.text);
                Assert.False(shop.Obj_BuyAcceptWindow.activeSelf);

                s.Command("_Guild_HonorShopView OpenBuyAcceptWindow " + Shop + "02/Msg_BuyBtn");
                s.Command("_Guild_HonorShopView BuyAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHonor() == 700, 3000));
                Assert.Equal(1, UserDataManager.Instance.MyStoreHouseItemList.elementVector.Single(i => i.m_nIndex == 701002).m_nCount);
                s.Command("_Guild_HonorShopView OpenBuyAcceptWindow " + Shop + "01/Msg_BuyBtn");
                s.Command("_Guild_HonorShopView BuyAccept");
                Assert.True(shop.Obj_WarnningWindow.activeSelf);
                s.Command("_Guild_HonorShopView ForceBuyAccept");
                Assert.True(s.Until(() => UserDataManager.Instance.GetHonor() == 600, 3000));
                Assert.Equal(10000, UserDataManager.Instance.GetGold());
                Assert.Equal(new[] { 2, 1 }, TownSession.Received<WD_ProtocolShop.CGS_HONOR_SHOP_REQ>().Select(r => r.m_nIndex));
                Assert.Equal(3000, UserDataManager.Instance.GetManaStone());
                Assert.Equal("600", shop.Label_HaveHonor.text);
            }
        }

        // A guild member with a guardian asks the guild for troops (a second ask waits for the
        // cooldown) and answers another member's request with soldiers picked in the send window,
        // earning honor.
        [Fact]
        public void GuildMemberAsksForTroopsAndSendsSoldiersToAnothersRequest()
        {
            using (TownSession s = TownSession.InTown("guilder"))
            {
                const string Send = GuildMenu + "_Guild_SendSoldierView/";
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
                s.Command("_Guild_MyMenuView SelectGuildSurportMenu");
                s.Command("_Guild_MyMenuView RequestSoldier");
                Assert.True(s.Until(() => GuildManager.Instance.MyGuildMsgList.elementVector.Any(m => m.m_nMsgSeq == 7001 && m.m_szAuthor == "Guilder"), 3000));
                Assert.Equal(5, TownSession.Received<WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF>().Single().m_nMaxCount);
                s.Command("_Guild_MyMenuView RequestSoldier");
                Assert.StartsWith("You can ask for troops again in", TownMaster.Instance.WarnningMessage.text);
                Assert.Single(TownSession.Received<WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ>());

                s.Command("_Guild_MyMenuView OpenSendSoldierWindow " + GuildMenu + "_Guild_MyMenuView/Grid_SurportList/2147483047/Frame/Msg_Request");
                for (int i = 0; i < 4; i++)
                    s.Command("_Guild_MyMenuView SendSoldier " + Send + "Grid_HaveSoldier/101/Msg_Button");
                s.Command("_Guild_MyMenuView CancelSendSoldier " + Send + "Grid_SendSoldier/101/Msg_Button");
                s.Command("_Guild_MyMenuView OpenSendSoldierPopup");
                Assert.Equal("3", TownMaster.Instance._GuildViewController._Guild_SendSoldierView.Label_SendSoldierHonorPoint.text);
                // A guild-event reply handler that throws runs once, and the news after it still comes in.
                int runs = 0;
                GuildSocket.Instance.AsyncProcess(
                    delegate (AsyncSocketBase.Recv_Process recv) { GuildSocket.Instance.Send(TownSession.Received<WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ>().Single(), recv); },
                    delegate (object reply) { runs++; throw new System.InvalidOperationException("reply handler fault"); },
                    delegate (System.Exception e) { });
                Assert.True(s.Until(() => runs > 0, 3000));
                s.Command("_Guild_MyMenuView SendSoldierExe");

                Assert.True(s.Until(() => UserDataManager.Instance.GetHonor() == 1003, 3000));
                WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ reply = TownSession.Received<WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ>().Single();
                Assert.Equal((7000, 101, 3), (reply.m_nMsgSeq, reply.m_kList.elementVector.Single().m_nUnitIndex, (int)reply.m_kList.elementVector.Single().m_nUnitCount));
                Assert.Equal(7, UserDataManager.Instance.GetSoldierCount(101));
                // The other members hear of it from the guild-event server, and so does the player's own list.
                Assert.True(s.Until(() => GuildManager.Instance.MyGuildMsgList.elementVector.Single(m => m.m_nMsgSeq == 7000).m_nCurrent == 5, 3000));
                Assert.Equal(1, runs);
            }
        }

        // The friends view suggests the users of the reply but not one already a friend, and its
        // refresh takes the friend list of the reply, with a new asker waiting to be accepted.
        [Fact]
        public void FriendSuggestionsLeaveOutFriendsAndRefreshTakesTheServersList()
        {
            using (TownSession s = TownSession.InTown())
            {
                const string Lists = "FriendsViewController/{0}/DPanel_FriendList/FriendListGrid";
                s.Command("TownMainViewController InvokeOpenView Btn_BT_Friend");
                s.Command("FriendsViewController RecommandFriendRefresh");
                Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolCommunity.CSC_SUGGEST_FRIEND_ACK>().Count == 1, 3000));
                s.Frames(10);
                Assert.Equal(new[] { "Friend4", "Friend5" }, Rows(string.Format(Lists, "_SearchFindListView")));

                s.Command("FriendsViewController RefreshAcceptList");
                Assert.True(s.Until(() => UserDataManager.Instance.MyFriendList.elementVector.Count == 3, 3000));
                s.Frames(10);
                Assert.Equal(new[] { "Friend2", "Friend6" }, Rows(string.Format(Lists, "_AcceptFriendListView")));
            }
        }

        // Picking the second channel in the chat's channel list moves the chat there: the chat
        // server of that channel gets the player's register, and lines go out on it.
        [Fact]
        public void PickedChannelMovesTheChatToItsServer()
        {
            using (TownSession s = TownSession.InTown())
            {
                Assert.True(s.Until(() => ChatSocket.Instance.IsConnected() && TownSession.Received<WD_ProtocolChat.CCTS_USER_REGISTER_REQ>().Count == 1, 3000));
                s.Command("ChatController ClickChatMenu");
                s.Command("ChatController OpenChannelList");
                Assert.Equal(new[] { "Channel 1", "Channel 2" }, ChatController.Instance._ChatSystemUI.PopList_Channel.items);
                s.Command("PopList_Channel OnClick");
                s.Command("PopList_Channel OnItemClick Channel 2");

                Assert.True(s.Until(() => ChatSocket.Instance.IsConnected() && TownSession.Received<WD_ProtocolChat.CCTS_USER_REGISTER_REQ>().Count == 2, 3000));
                Assert.Equal(2, ChatController.Instance.SelectChannelIndex);
                s.Command("Input_ChatMsg OnSelect true");
                s.Command("Input_ChatMsg OnInput hello two");
                s.Command("ChatController SendMsg");
                Assert.True(s.Until(() => TownSession.Received<WD_ProtocolChat.CCTS_USER_CHATTING_NTF>().Count == 1, 3000));
            }
        }

        // The names of a list's rows, in order.
        static string[] Rows(string grid)
        {
            return GameObject.Find(grid).GetComponentsInChildren<MyFriendListItemView>().Select(r => r.name).OrderBy(n => n).ToArray();
        }

        static WD_GuildStruct.GuildUserInfo Member(string nick)
        {
            return GuildManager.Instance.MyGuildUserList.elementVector.FirstOrDefault(m => m.m_szUserNick == nick);
        }

        // The guild view's steps that make the guild "Guild1".
        // The guild made with the name typed and, where given, an emblem part picked.
        static void MakeGuild(TownSession s, string name = "Guild1", string part = null)
        {
            s.Command("TownMainViewController InvokeOpenView Btn_BT_Guild");
            s.Command("_Guild_NoGuildMenuView OpenMakeGuild");
            s.Command("_GuildViewController OpenMakeGuildMenu");
            s.Command("InputGuildName OnSelect true");
            s.Command("InputGuildName OnInput " + name);
            s.Command("_Guild_MakeMenuView SearchGuildName");
            Assert.True(s.Until(() => TownSession.Sent<WD_ProtocolGuild.GSC_CHECK_GUILD_NAME_ACK>().Count == 1, 3000));
            s.Frames(10);
            s.Command("_Guild_MakeMenuView OpenSettingEmblem");
            if (part != null)
                s.Command(GuildMenu + "_Guild_MakeMenuView/" + part + "/Msg_SelectImg OnClick");
            s.Command("_Guild_MakeMenuView OpenMakeOKPopup");
            s.Command("_Guild_MakeMenuView MakeGuildComplete");
        }
    }
}
