// The start's part for the guild, friends and chat jobs: what the guild panel and the town's chat
// wire for them (the member menu's grade buttons, the notice and introduction fields, the shared
// confirm popup, the troop request and send-soldier rows, the emblem parts, the chat channel
// list's receiver, the friends view's search and refresh buttons, the ranking rows' visit and friend
// buttons).
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        // The guild panel: the member menu's grade buttons (1 master, 2 elder, 3 member), which send
        // ChangeGuildMemberType with the button; the notice and introduction fields, whose labels
        // show the placeholder texts until something is typed.
        private static void GuildPanel(MenuGuild guild)
        {
            Guild_MemberMenuView menu = guild._Guild_MemberMenuView;
            UIImageButton[] grades = { menu.Btn_ChangeGuildMaster, menu.Btn_ChangeGuildElder, menu.Btn_ChangeGuildGuilder };
            for (int i = 0; i < grades.Length; i++)
            {
                grades[i].gameObject.AddComponent<ButtonObjectController>().BtnIndex = i + 1;
                UIButtonMessage message = grades[i].gameObject.AddComponent<UIButtonMessage>();
                message.target = guild._Guild_MyMenuView.gameObject;
                message.functionName = "ChangeGuildMemberType";
            }
            Guild_MyMenuView my = guild._Guild_MyMenuView;
            // The confirm popup (accept, refuse, add a friend) is the panel's, shared by its views.
            my.guildConfirmPopupView.transform.parent = guild.transform;
            my.Input_GuildNotice.label = my.Label_GuildNotice;
            my.Label_GuildNotice.text = TableManager.GetETCString(350001458);
            my.Input_GuildIntroduce.label = my.Label_GuildIntroduce;
            my.Label_GuildIntroduce.text = TableManager.GetETCString(350001432);
            // A member's troop request row: its send button, which sends OpenSendSoldierWindow (it
            // finds the row two levels up), sits in a frame under the row.
            Guild_BoardListItemView request = Holding<Guild_BoardListItemView>(my.Prefab_SurportListItem);
            request.Msg_Request.functionName = "OpenSendSoldierWindow";
            InFrame(request.Msg_Request.transform, request.gameObject);
            // The send-soldier window's rows: a soldier kind the player has (its button sends
            // SendSoldier) and one queued to send (CancelSendSoldier).
            Guild_SendSoldierView send = guild._Guild_SendSoldierView;
            Holding<Guild_SendSoldierListItemView>(send.Prefab_HaveSoldierItem).Msg_Button.functionName = "SendSoldier";
            Holding<Guild_SendSoldierListItemView>(send.Prefab_SendSoldierItem).Msg_Button.functionName = "CancelSendSoldier";
            // An emblem part to pick, in the guild making's and the emblem change's lists: its image
            // sends SelectEmblemBtn (the view reads the part from the image's parent).
            foreach (GameObject part in new[] { guild._Guild_MakeMenuView.Emblem_Prefab, guild._Guild_EmblemEditView.Emblem_Prefab })
                Holding<Guild_EmblemListItemView>(part).Msg_SelectImg.functionName = "SelectEmblemBtn";
        }

        // The chat's channel list tells the chat controller of the channel picked. The friends view's
        // search button and its refresh buttons (the suggestions', the answers' and the requests', which
        // the view binds again after each refresh's wait) send their handlers to the view.
        private static void ChatTown()
        {
            ChatController chat = Object.FindObjectOfType<ChatController>();
            chat._ChatSystemUI.PopList_Channel.eventReceiver = chat.gameObject;
            FriendsViewController friends = Object.FindObjectOfType<FriendsViewController>();
            ButtonMessage(friends.Search_Btn, friends, "SearchFriend");
            ButtonMessage(friends.Refresh_Btn, friends, "RecommandFriendRefresh");
            ButtonMessage(friends.AcceptFriendRefresh_Btn, friends, "RefreshAcceptList");
            ButtonMessage(friends.RequestFriendRefresh_Btn, friends, "RefreshRequestList");
        }

        // The ranking's rows (the league's and the top players'): the visit button sends VisitUser to
        // the row, the friend button AddFriend; the friend popup's OK sends the request, its cancel closes it.
        private static void RankingPanel(GameObject root)
        {
            RankingView ranking = root.GetComponent<RankingView>();
            foreach (GameObject prefab in new[] { ranking.Obj_MyLeagueListItem, ranking.Obj_TopuserListItem })
            {
                RankingMyLeagueListItemView row = Holding<RankingMyLeagueListItemView>(prefab);
                ButtonMessage(row.Msg_UserVisit.gameObject, row, "VisitUser");
                ButtonMessage(row.Msg_RequestFriend.gameObject, row, "AddFriend");
            }
            ButtonMessage(ranking._RankingPopupView.Btn_OK.gameObject, ranking._RankingPopupView, "RequestAddFriend");
            ButtonMessage(ranking._RankingPopupView.Btn_Cancel.gameObject, ranking._RankingPopupView, "CloseAddFriendPopup");
        }
    }
}
