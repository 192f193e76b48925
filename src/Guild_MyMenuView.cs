/*
 * Drives the guild menu shown inside a guild. It turns tab panels on and off, builds NGUI grid
 * rows for the message board, support requests, members, join requests, rankings and guild search,
 * and sends guild requests to the server. Start assigns handler methods to GuildManager callbacks,
 * so server pushes rebuild the member or request lists or add board rows. Most list builders
 * follow one pattern: DeleteList clears the grid, rows come from a prefab, get a name made from a
 * padded number or a grade prefix, are parented to the grid, lose any UIPanel, and are kept in a
 * matching list. Each Req method hands AsyncSocket.AsyncProcess a send delegate, a reply delegate
 * that tells the ACK from the NAK by repository id, and an error delegate. Shared state lives in
 * GuildManager.Instance and TownMaster.Instance._GuildViewController, which holds the BoardCount
 * that numbers and caps board rows.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Guild_MyMenuView : MonoBehaviour
{
	/// <summary>
	/// Guard for join accept and refuse requests. It is set inside the send delegate of
	/// ReqGuildJoinAccept and cleared on ACK, NAK or socket error, and ReqGuildJoinAccept returns
	/// at once while it is true, so only one such request is in flight at a time.
	/// </summary>
	public bool IsServerRequest = false;

	/// <summary>
	/// Age limit in seconds for board and support messages: 7 * 24 * 60 * 60 = 604800, one week. A
	/// new message with 604801 elapsed seconds gets no row, while one at exactly 604800 still
	/// shows, because the check is a strict greater-than.
	/// </summary>
	public int LimitBoardTime = 7 * 24 * 60 * 60;

	// 상단 길드 정보.
	public Guild_InfoDataView _Guild_InfoDataView;
	/// <summary>
	/// Gold warning popup for changing the emblem; OpenEditEmblemWarning fills the price label
	/// before showing it, and OpenEditGuildEmblemWindow hides it again once the editor opens.
	/// </summary>
	public GameObject GuildEmblemChangeWindow;
	// 길드 강제 탈퇴 window.
	public GameObject GuildOutWindow;
	// 길드 해체 window.
	public GameObject GuildDestoryWindow;
	/// <summary>
	/// Shown instead of the disband popup by OpenGuildDestoryPopup whenever the cached user list
	/// holds more than one entry.
	/// </summary>
	public GameObject GuildDestoryNoticeWindow;

	// 길드원 칸.
	public GameObject GuildMemberMenuBaseObj;
	/// <summary>
	/// Content panels of the member area. ViewInitSmart hides all of them, and each Select method
	/// then shows only its own, so at most one stays visible after a tab switch.
	/// </summary>
	public GameObject GuildBoardObj;
	public GameObject GuildMemberObj;
	public GameObject GuildRequestObj;
	public GameObject GuildSurportObj;

	/// <summary>
	/// Ranking, honor shop, search and setting panels; the ranking, honor shop and war tabs hide
	/// the top info bar and the member menu base when they show their own panel.
	/// </summary>
	public GameObject GuildRankingObj;
	public GameObject GuildHonorShopObj;
	public GameObject GuildSearchObj;
	public GameObject GuildSettingObj;

	/// <summary>
	/// The setting menus below are mutually exclusive: OpenGuildSettingMenu turns on exactly one of
	/// them according to the player's own grade.
	/// </summary>
	public GameObject GuildWarObj;
	public GameObject GuildSetting_MasterMenu;
	public GameObject GuildSetting_ElderMenu;
	public GameObject GuildSetting_MemberMenu;

	/// <summary>
	/// Re-initialized by ViewInitSmart on every tab switch, before any panel is shown.
	/// </summary>
	public TapObjectView DefaultTap;
	/// <summary>
	/// Tab checkboxes. Most tab methods check their own box and uncheck the search and ranking
	/// boxes by hand, since ViewInitSmart clears only those two.
	/// </summary>
	public UICheckbox SearchGuildTap;
	public UICheckbox MyGuildGuildTap;
	public UICheckbox RankingGuildTap;
	public UICheckbox HonorShopGuildTap;
	public UICheckbox SettingGuildTap;
	public UICheckbox GuildWarTap;

	public List<Guild_BoardListItemView> List_GuildBoard = new List<Guild_BoardListItemView>();
	public UICheckbox BoardGuildTap;

	/// <summary>
	/// Script of each member row in Grid_MemberList. SettingGuildMemberList clears and refills it
	/// together with the grid; RemoveGuildMemberList and UpdateGuildMemberList find entries in it
	/// by nickname.
	/// </summary>
	public List<Guild_MemberListItemView> List_MemberList = new List<Guild_MemberListItemView>();
	public UICheckbox GuildMemberGuildTap;

	/// <summary>
	/// Rows of pending applicants. After an accept, refuse or join push, its Count is the number
	/// written into the new-request badge.
	/// </summary>
	public List<Guild_RequestListItemView> List_RequestList = new List<Guild_RequestListItemView>();
	public UICheckbox RequestGuildTap;

	/// <summary>
	/// Support request rows. AddGuildSurport searches it by MsgSeq first, so a message already
	/// listed is updated in place instead of getting a second row.
	/// </summary>
	public List<Guild_BoardListItemView> List_SurportList = new List<Guild_BoardListItemView>();
    public UICheckbox SurportGuildTap;

	/// <summary>
	/// Board input. Its IsFirstSelect flag must be true before WriteGuildBoard sends anything, and
	/// ReqWriteGuildBoard sets it back to false after each post.
	/// </summary>
	public UIInput Input_GuildMsg;
	/// <summary>
	/// Notice and introduce fields. They show the stored text from MyGuildDetailInfo or a table
	/// placeholder when that text is empty, and are put back to the stored text after a too-short
	/// edit or a server NAK.
	/// </summary>
	public UIInput Input_GuildNotice;
	public UIInput Input_GuildIntroduce;
	public UILabel Label_GuildNotice;
	public UILabel Label_GuildIntroduce;

	// 멤버 선택.
	public string SelectUserNick;
	/// <summary>
	/// Reset to 0 by SettingGuildMemberList and passed along to every AddGuildMemberList call.
	/// </summary>
	protected int TotalGP;

	// 신청 new 표시.
	public GameObject NewObj;
	/// <summary>
	/// Count next to the NewObj badge. CheckNewRequestMember fills it from the requester list,
	/// while the accept and join paths fill it from List_RequestList.
	/// </summary>
	public UILabel Label_NewCount;

	/// <summary>
	/// Parent of board rows. Its children are destroyed when BoardCount wraps, when
	/// SettingGuildBoard rebuilds the board, and after the guild is disbanded.
	/// </summary>
	public UIGrid Grid_BoardList;
	/// <summary>
	/// Row prefab for messages by other members; Prefab_BoardItem_My is used instead when the
	/// author equals GetMyNick().
	/// </summary>
	public GameObject Prefab_BoardItem;
	public GameObject Prefab_BoardItem_My;
	/// <summary>
	/// Text the player types for a board post. WriteGuildBoard checks its length against the table
	/// minimum and maximum, and ReqWriteGuildBoard empties it after sending.
	/// </summary>
	public UILabel Label_GuildBoardText;
	public UIDraggablePanel DPanel_BoardList;

	/// <summary>
	/// Member rows. Spr_MemberScrollBack is shown on the member and request tabs and hidden on
	/// support, setting, ranking and honor shop.
	/// </summary>
	public UIGrid Grid_MemberList;
	public GameObject Prefab_MemberListItem;
	public UIDraggablePanel DPanel_MemberList;
	public UISprite Spr_MemberScrollBack;

	/// <summary>
	/// Grid for join applicants, rebuilt by SettingRequestGuildList and pruned one row at a time on
	/// accept, refuse or a join push.
	/// </summary>
	public UIGrid Grid_RequestList;
	public GameObject Prefab_RequestListItem;
	public UIDraggablePanel DPanel_RequestList;

	/// <summary>
	/// Support request rows. Rows for the player's own requests use Prefab_SurportListItem_My, all
	/// others Prefab_SurportListItem.
	/// </summary>
	public UIGrid Grid_SurportList;
	public GameObject Prefab_SurportListItem;
	public GameObject Prefab_SurportListItem_My;
	public UIDraggablePanel DPanel_SurportList;
	/// <summary>
	/// Background shown only on the support tab, the reverse of Spr_MemberScrollBack.
	/// </summary>
	public UISprite Spr_SurportScrollBack;

	// 길드 찾기.
	public UILabel Label_FindGuildName;
	/// <summary>
	/// Shared by the find and suggest results, so either one replaces the other's rows. After a
	/// find, the UIDraggablePanel on the grid's parent has its position reset.
	/// </summary>
	public UIGrid Grid_SearchGuildList;
	public GameObject Prefab_SearchListItem;

	// 길드 랭킹.
	public List<Guild_NoGuildRankListItemView> List_SearchGuildList = new List<Guild_NoGuildRankListItemView>();
	/// <summary>
	/// Rows are named with the rank padded to eight digits, so rank 7 becomes "00000007" and names
	/// order the same way as ranks.
	/// </summary>
	public UIGrid Grid_RankGuildList;
	public GameObject Prefab_RankListItem;
	public List<Guild_NoGuildRankListItemView> List_RankGuildList = new List<Guild_NoGuildRankListItemView>();
	/// <summary>
	/// Fixed row for the player's own guild, filled at the end of SettingGuildRankingList from the
	/// detail info passed in rather than from the ranking list.
	/// </summary>
	public Guild_NoGuildRankListItemView MyGuildRanking;

	// 명예의 상점.
	public Guild_HonorShopView _Guild_HonorShopView;
	/// <summary>
	/// Total honor points, rewritten from the server total after soldiers are sent.
	/// </summary>
	public UILabel Label_GuildHonorPoint;
	public UILabel Label_EmblemChangePrice;

    /// <summary>
    /// Enabled only while GuildManager.IsGetTopGuildReward equals 1; ViewInit, ViewInitSmart and
    /// the reward reply keep it in step with that flag.
    /// </summary>
    public UIImageButton Btn_GetTopGuildReward;
    /// <summary>
    /// Icon and amount of the ranking reward for the guild's current grade, filled by ViewInit from
    /// the mailbox table.
    /// </summary>
    public UISprite Spr_RewardImage;
    public UILabel Label_Reward;
	public UILabel Label_RewardRemainTime;

	/// <summary>
	/// Guild war result popups; CloseGuildWarResultPopup hides all three together.
	/// </summary>
	public GameObject Obj_GuildWarResultWin;
	public GameObject Obj_GuildWarResultLose;
	public GameObject Obj_GuildWarResultDraw;

    // 길드원 승급 창.
    public ChangeMemberClassWindowView _ChangeMemberClassWindowView;
    /// <summary>
    /// Current and requested grade of SelectUserNick, captured by ChangeGuildMemberType for the
    /// confirm window; DoGuildMemberClass later sends NextMemberType.
    /// </summary>
    protected WD_Define.GUILDER_GRADE_TYPE NowMemberType = WD_Define.GUILDER_GRADE_TYPE.GGT_NONE;
    protected WD_Define.GUILDER_GRADE_TYPE NextMemberType = WD_Define.GUILDER_GRADE_TYPE.GGT_NONE;

    // 길드원 추방창.
    public GuildMemberKickOutWindowView _GuildMemberKickOutWindowView;

    // 길드 쪽지 시간 연출.
    public int GuildMsgBtnLockTime = 5;
    /// <summary>
    /// Seconds since last login at or under which a member or applicant row shows the table's "now"
    /// text instead of an elapsed time. With 60, a login 60 seconds ago shows as now and 61 seconds
    /// ago shows the elapsed time.
    /// </summary>
    public int RightNowTime = 60;
    /// <summary>
    /// Refresh, recruit and write buttons. The refresh coroutines grey them out, clear their
    /// UIButtonMessage function names and later restore both.
    /// </summary>
    public UIImageButton Btn_GuildMsgReflesh;
    public UIImageButton Btn_GuildMemberReflesh;
    public UIImageButton Btn_GuildApplyReflesh;
    public UIImageButton Btn_GuildWantSoldier;
	public UIImageButton Btn_GuildWriteMsg;

    /// <summary>
    /// Bottom comment bar: shown on the board, support and setting tabs, hidden on ranking and war.
    /// </summary>
    public GameObject Obj_BottomComment;
	/// <summary>
	/// Edit windows for notice and introduce and the master-only window; each Open method registers
	/// a back-button close message and each Close is null-safe.
	/// </summary>
	public GameObject Obj_GuildNoticeEditWindow;
	public GameObject Obj_GuildIntroduceEditWindow;
	public GameObject Obj_GuildMasterOnlyWindow;
	/// <summary>
	/// Single empty marker shared by the board and support lists, so the last list built decides
	/// whether it shows.
	/// </summary>
	public GameObject Obj_EmptyBoard;
	/// <summary>
	/// Empty marker for the applicant list, turned on when List_RequestList has no entries.
	/// </summary>
	public GameObject Obj_EmptyRequest;

	/// <summary>
	/// Rewritten every frame by Update while the guild view is shown, either with the remaining
	/// request cooldown or with the ready text.
	/// </summary>
	public UILabel Label_SoldierWantRemainTime;
	public UIImageButton Btn_SoldierWantBtn;

	/// <summary>
	/// Message list panel. Its first local position is recorded once so RepositionMsgList can snap
	/// back to it after a post.
	/// </summary>
	public UIPanel Panel_MsgList;
	/// <summary>
	/// Saved origin of the message panel; stays 0,0 if Panel_MsgList was missing on the first save.
	/// </summary>
	private float FirstListPosX_Msg = 0;
	private float FirstListPosY_Msg = 0;
	/// <summary>
	/// True until SaveMsgListPos has run once; after that later saves are skipped.
	/// </summary>
	private bool IsFirstLoad_Msg = true;

	/// <summary>
	/// Same save-once scheme for the support list panel, used by SaveSoldierWantListPos and
	/// RepositionSoldierWantList.
	/// </summary>
	public UIPanel Panel_SoldierWantList;
	private float FirstListPosX_SoldierWant = 0;
	private float FirstListPosY_SoldierWant = 0;
	private bool IsFirstLoad_SoldierWant = true;

	/// <summary>
	/// Guild war panel, initialized each time a war tab is opened.
	/// </summary>
	public Guild_GuildWar _Guild_GuildWar;
	/// <summary>
	/// Extra seconds added to the server refresh intervals before refresh buttons return. With a
	/// table interval of 30, the buttons stay locked for 30 + 2 = 32 seconds.
	/// </summary>
	public float ClientDelayTime = 2f;

    /// <summary>
    /// Shared confirm popup. Its OK button's target and function name are rewritten on each use,
    /// for accepting, refusing or adding a friend, so the last opener decides what OK does.
    /// </summary>
    public GuildConfirmPopupView guildConfirmPopupView;
    /// <summary>
    /// Applicant nickname taken when the accept or refuse confirm opens; ReqGuildAccept and
    /// ReqGuildRefuse read it once OK is pressed.
    /// </summary>
    private string szSelectGuildMemberName = string.Empty;

    private void Awake()
    {
        // Awake runs before Start, so every panel is hidden and the reward preview is filled
        // before the GuildManager callbacks are wired.
        ViewInit();
    }

    // Use this for initialization
    void Start()
    {
        // Clears any request guard left from an earlier session of this component.
        IsServerRequest = false;

        // Shows or hides the applicant badge from the cached user list before any push arrives.
        CheckNewRequestMember();
        // Assigning to these callback fields replaces any handler already there, so from here on
        // server pushes of these kinds reach this view's methods.
        GuildManager.Instance.onAddNormalMsg = OnAddNormalMsg;
        GuildManager.Instance.onAddUnitMsg = OnAddUnitMsg;
        GuildManager.Instance.onAddRequestJoin = OnAddRequestUser;
        GuildManager.Instance.onAddJoinUser = OnAddJoinUser;
        GuildManager.Instance.onOutUser = OnRemoveUser;
        GuildManager.Instance.onChangeMemberType = OnChangeMemberType;
        GuildManager.Instance.onChangeEmblem = OnChangeEmblem;
        GuildManager.Instance.onChangeIntroduce = OnChangeIntroduce;
        GuildManager.Instance.onChangeNotice = OnChangeNotice;

        // 부대 주문 가능해짐.
        GuildManager.Instance.onReceiveSoldier = OnReceiveSoldier;
    }

    // 서버로부터 일반 쪽지가 도착했을 때.
    void OnAddNormalMsg(WD_GuildStruct.GuildMsg_Normal Msg)
    {
        // 쪽지목록에 추가만 한다.
        AddGuildBoard(Msg);

		// BoardCount counts up as server messages arrive, like the add paths. Once it reaches
		// 999, the next AddGuildChatBoard or AddGuildChatBoardBase call wipes the board grid
		// and starts counting again from 0.
		if (TownMaster.Instance._GuildViewController.BoardCount < 999)
		{
			TownMaster.Instance._GuildViewController.BoardCount++;
		}
    }

    // 서버로부터 유닛 쪽지가 도착했을 때.
    void OnAddUnitMsg(WD_GuildStruct.GuildMsg_Unit Msg)
    {
        // 쪽지목록에 추가만 한다.
		AddGuildBoard(Msg);

		// Same count as OnAddNormalMsg. Both message kinds share one BoardCount, so mixing
		// them counts toward the same reset at 999.
		if (TownMaster.Instance._GuildViewController.BoardCount < 999)
		{
			TownMaster.Instance._GuildViewController.BoardCount++;
		}
    }

    /// <summary>
    /// Rebuilds the whole request list from GuildManager's cached users, which also refreshes the
    /// applicant badge at its end.
    /// </summary>
    void OnAddRequestUser(WD_GuildStruct.GuildJoinRequsterInfo kUser)
    {
        SettingRequestGuildList();
    }

    // 서버로부터 길드 가입 승인됨.
    void OnAddJoinUser(WD_GuildStruct.GuildUserInfo kInfo)
    {
        // The member list is rebuilt from MyGuildUserList, so it shows whatever GuildManager
        // already stored for this push.
        SettingGuildMemberList();
    }

    // 서버로부터 길드 추방됨.
    void OnRemoveUser(WD_GuildStruct.GuildUserInfo kInfo)
    {
        // A removal likewise rebuilds the list from the cache instead of deleting one row.
        SettingGuildMemberList();
    }

    // 서버로부터 길드원 승급됨.
    void OnChangeMemberType(WD_GuildStruct.GuildUserInfo kInfo)
    {
        // Grade changes also rebuild every member row, which re-applies grade styling and name
        // prefixes.
        SettingGuildMemberList();
    }

    // 서버로부터 길드 엠블렘 바뀜.
    void OnChangeEmblem(int Emblem)
    {
		// Redraws the four emblem sprite layers of the top info bar from the emblem value in the
		// push.
		TownMaster.Instance.SetGuildEmblemImage(ref _Guild_InfoDataView.Spr_EmblemBG, ref _Guild_InfoDataView.Spr_EmblemMark, ref _Guild_InfoDataView.Spr_EmblemFrame, ref _Guild_InfoDataView.Spr_EmblemNation, Emblem);
    }

    // 서버로부터 길드 소개 문구가 바뀜.
    void OnChangeIntroduce(string StrMsg)
    {

    }

    // 서버로부터 길드 공지사항 문구가 바뀜.
    void OnChangeNotice(string StrMsg)
    {

    }

    // 서버로부터 유닛 요청 가능함.
    void OnReceiveSoldier(int nUnitIndex, int nUnitCoun)
    {
        
    }

	/// <summary>
	/// Records the message panel's local position the first time it is called; later calls leave
	/// the stored origin alone, so scrolling never moves it.
	/// </summary>
	void SaveMsgListPos()
	{
		// Only the first call records; the flag below is cleared either way.
		if( IsFirstLoad_Msg == true )
		{
			if( Panel_MsgList != null )
			{
				FirstListPosX_Msg = Panel_MsgList.transform.localPosition.x;
				FirstListPosY_Msg = Panel_MsgList.transform.localPosition.y;
			}
			// Cleared even when the panel is missing, so a missing panel on the first call leaves
			// the origin at 0,0 for good.
			IsFirstLoad_Msg = false;
		}
	}

	/// <summary>
	/// Resets the message list's draggable panel to the saved origin through
	/// TownMaster.InitDragPanel; ReqWriteGuildBoard calls it after each post.
	/// </summary>
	void RepositionMsgList()
	{
		if(Panel_MsgList != null)
		{
			// The UIDraggablePanel sits on the same object as Panel_MsgList; without one nothing
			// is reset.
			UIDraggablePanel DP = Panel_MsgList.gameObject.GetComponent<UIDraggablePanel>();
			if(DP != null)
			{
				// The position passed is the one SaveMsgListPos took on the first board tab visit.
				TownMaster.Instance.InitDragPanel(ref DP, FirstListPosX_Msg, FirstListPosY_Msg);
			}
		}
	}

	/// <summary>
	/// Save-once origin for the support list panel, taken the first time SettingGuildSurport runs.
	/// </summary>
	void SaveSoldierWantListPos()
	{
		if( IsFirstLoad_SoldierWant == true )
		{
			if( Panel_SoldierWantList != null )
			{
				FirstListPosX_SoldierWant = Panel_SoldierWantList.transform.localPosition.x;
				FirstListPosY_SoldierWant = Panel_SoldierWantList.transform.localPosition.y;
			}
			// Cleared even if the panel is missing, matching SaveMsgListPos.
			IsFirstLoad_SoldierWant = false;
		}
	}

	/// <summary>
	/// Snaps the support list back to its saved origin; ReqWantSoldier calls it after a request is
	/// posted.
	/// </summary>
	void RepositionSoldierWantList()
	{
		if(Panel_SoldierWantList != null)
		{
			UIDraggablePanel DP = Panel_SoldierWantList.gameObject.GetComponent<UIDraggablePanel>();
			if(DP != null)
			{
				TownMaster.Instance.InitDragPanel(ref DP, FirstListPosX_SoldierWant, FirstListPosY_SoldierWant);
			}
		}
	}

    // Update is called once per frame
    void Update()
    {
		// Nothing below runs while the guild view is hidden, so grids are not laid out and the
		// cooldown label is not refreshed then.
		if (TownMaster.Instance._GuildViewController.IsViewing == false) { return; }

		// Every grid is re-laid out each frame. Rows removed with Destroy vanish only at the end
		// of the frame, so this pass closes the gaps without each caller repositioning again.
		if (Grid_BoardList != null)
		{
			// repositionNow is set along with the direct Reposition call, so the grid also lays
			// out again on its own next update.
			Grid_BoardList.repositionNow = true;
			Grid_BoardList.Reposition();
		}

		if (Grid_MemberList != null)
		{
			Grid_MemberList.repositionNow = true;
			Grid_MemberList.Reposition();
		}

		if (Grid_RequestList != null)
		{
			Grid_RequestList.repositionNow = true;
			Grid_RequestList.Reposition();
		}

		if (Grid_SurportList != null)
		{			
			Grid_SurportList.repositionNow = true;
			Grid_SurportList.Reposition();
		}

		if (Grid_SearchGuildList != null)
		{
			Grid_SearchGuildList.repositionNow = true;
			Grid_SearchGuildList.Reposition();
		}

		if (Grid_RankGuildList != null)
		{
			Grid_RankGuildList.repositionNow = true;
			Grid_RankGuildList.Reposition();
		}

		// Shows the support request cooldown. With 90 seconds left, the label shows
		// SecondToViewTime(90) in red and the request button is disabled; at 0 or less it shows
		// the table's ready text in green and the button is enabled.
		if (Label_SoldierWantRemainTime != null)
		{
			// GetRequestSoldierSurpportRemainTime is called twice per frame here, once to test and
			// once to format.
			if(GuildTimeController.Instance.GetRequestSoldierSurpportRemainTime() > 0)
			{
				//남은시간이 있을때.
				Label_SoldierWantRemainTime.text = TownMaster.Instance.SecondToViewTime(GuildTimeController.Instance.GetRequestSoldierSurpportRemainTime());
				Label_SoldierWantRemainTime.color = new Color32(255, 0, 0, 255);

				if(Btn_SoldierWantBtn != null)
				{
					// Both the component's enabled flag and NGUI's isEnabled state are set, so the
					// button neither reacts nor looks active.
					Btn_SoldierWantBtn.enabled = false;
					Btn_SoldierWantBtn.isEnabled = false;
				}
			}
			else
			{
				//남은시간이 없을때.
				Label_SoldierWantRemainTime.text = TableManager.GetETCString(350002518);
				// Green marks the ready state, opposite to the red countdown above.
				Label_SoldierWantRemainTime.color = new Color32(0, 255, 0, 255);

				if(Btn_SoldierWantBtn != null)
				{
					Btn_SoldierWantBtn.enabled = true;
					Btn_SoldierWantBtn.isEnabled = true;
				}
			}
		}
    }

	/// <summary>
	/// Full reset used on Awake and when opening guild search. It hides the info bar, member menu
	/// base, all member and search panels and the destroy window, fills the ranking reward preview,
	/// syncs the reward button and closes the grade, kick and edit windows.
	/// </summary>
	public void ViewInit()
	{
		_Guild_InfoDataView.gameObject.SetActive(false);
		GuildEmblemChangeWindow.SetActive(false);
		GuildOutWindow.SetActive(false);
		GuildMemberMenuBaseObj.SetActive(false);
		GuildBoardObj.SetActive(false);
		GuildMemberObj.SetActive(false);
		GuildRankingObj.SetActive(false);
		GuildSurportObj.SetActive(false);
		GuildRequestObj.SetActive(false);
		GuildSearchObj.SetActive(false);
		GuildDestoryWindow.SetActive(false);

		// Only these two tab boxes are unchecked; the others keep their state.
		SearchGuildTap.isChecked = false;
		RankingGuildTap.isChecked = false;

		// 리스트 보상 정보 표시.
		int RewardIndex = TableManager.GetGuildRankingReward(GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade);
		// A -1 index means the grade has no reward row, and an index missing from the mailbox map
		// is skipped too; in both cases icon and amount keep whatever they showed before.
		if( RewardIndex != -1 && TBL.WD_MailBox.MainMailBox.map.ContainsKey(RewardIndex) == true )
		{
			TBL.WD_MailBox.MainMailBox.Values RewardInfo = TBL.WD_MailBox.MainMailBox.map[RewardIndex];

			// The table stores the category as text, and Enum.Parse turns it into GIFT_CATEGORY;
			// text that names no member throws an ArgumentException.
			WD_Define.GIFT_CATEGORY GiftType = (WD_Define.GIFT_CATEGORY)Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), RewardInfo.GiftCategory);

			// Each category sets its icon and amount only when the table amount is not -1. A -1
			// amount, or a category with no case, leaves icon and label unchanged.
			switch( GiftType )
			{
                case WD_Define.GIFT_CATEGORY.GC_GOLD:
					if( RewardInfo.Gold != -1 )
					{
                        Spr_RewardImage.spriteName = "IconGold00";
						Label_Reward.text = RewardInfo.Gold.ToString();
					}
					break;

                case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
					if( RewardInfo.Manastone != -1 )
					{
                        Spr_RewardImage.spriteName = "IconManaStone00";
						Label_Reward.text = RewardInfo.Manastone.ToString();
					}
					break;

                case WD_Define.GIFT_CATEGORY.GC_SOUL:
					if( RewardInfo.Soul != -1 )
					{
                        Spr_RewardImage.spriteName = "IconSoul00";
						Label_Reward.text = RewardInfo.Soul.ToString();
					}
					break;

                case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
					if( RewardInfo.Cash != -1 )
					{
                        Spr_RewardImage.spriteName = "IconCrystal00";
						Label_Reward.text = RewardInfo.Cash.ToString();
					}
					break;

				default:
					break;
			}
			// 미사용 판정.
			if (NFreeSDKManager.Instance.Conf.guildwar_yn == false)
			{
				// With guild war turned off the amount becomes "-" after the switch, but the icon
				// chosen above stays.
				Label_Reward.text = "-";
			}
		}

		// Any value other than 1 disables the button, so 0 and unexpected values behave the same.
		if( GuildManager.Instance.IsGetTopGuildReward == 1 )
		{
			if( Btn_GetTopGuildReward != null )
			{
				Btn_GetTopGuildReward.isEnabled = true;
			}
		}
		else
		{
			if( Btn_GetTopGuildReward != null )
			{
				Btn_GetTopGuildReward.isEnabled = false;
			}
		}

        // The grade-change and kick windows may not be assigned, hence the null checks before
        // closing.
        if (_ChangeMemberClassWindowView != null)
        {
            _ChangeMemberClassWindowView.Close();
        }

        if (_GuildMemberKickOutWindowView != null)
        {
            _GuildMemberKickOutWindowView.Close();
        }
		// Both edit windows are closed on every full reset, whether or not they were open.
		CloseGuildNoticeEditWindow();
		CloseGuildIntroduceEditWindow();
	}

    /// <summary>
    /// Reset run at the start of most tab switches. Unlike ViewInit it also hides the honor shop,
    /// setting and war panels, but leaves the top info bar and member menu base for the caller to
    /// set.
    /// </summary>
    public void ViewInitSmart()
    {
        if (DefaultTap != null)
        {
            // The default tab is optional; without it the tab visuals are left as they are.
            DefaultTap.Init();
        }

        // All content panels are hidden, so the caller's SetActive(true) afterward leaves one
        // visible.
        GuildEmblemChangeWindow.SetActive(false);
        GuildOutWindow.SetActive(false);
        GuildBoardObj.SetActive(false);
        GuildMemberObj.SetActive(false);
        GuildRankingObj.SetActive(false);
        GuildHonorShopObj.SetActive(false);
        GuildSurportObj.SetActive(false);
        GuildRequestObj.SetActive(false);
        GuildSearchObj.SetActive(false);
        GuildSettingObj.SetActive(false);
		GuildWarObj.SetActive(false);
        SearchGuildTap.isChecked = false;
        RankingGuildTap.isChecked = false;

		// Same rule as in ViewInit: the reward button is enabled only when the flag equals 1.
		if (GuildManager.Instance.IsGetTopGuildReward == 1)
		{
			if (Btn_GetTopGuildReward != null)
			{
				Btn_GetTopGuildReward.isEnabled = true;
			}
		}
		else
		{
			if (Btn_GetTopGuildReward != null)
			{
				Btn_GetTopGuildReward.isEnabled = false;
			}
		}
		// The applicant badge is refreshed on every tab switch.
		CheckNewRequestMember();
    }

    /// <summary>
    /// Decides the applicant badge. Visibility follows how many cached users are in GJS_REGISTERING
    /// state; the number shown comes from the count of MyGuildJoinRequesterList.
    /// </summary>
    public void CheckNewRequestMember()
    {
        int RequestCount = 0;

        // Walks every cached guild user; an empty list gives a count of 0 and hides the badge.
        for (int i = 0; i < GuildManager.Instance.MyGuildUserList.elementVector.Count; ++i)
        {
            if (GuildManager.Instance.MyGuildUserList.elementVector[i].m_eJoinState == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
            {
                ++RequestCount;
            }
        }

        // Any registering user, even one, turns the badge on.
        if (RequestCount > 0)
        {
            NewObj.SetActive(true);
            if (Label_NewCount != null)
            {
                // The label is optional and only written when the badge is shown.
                Label_NewCount.text = GuildManager.Instance.MyGuildJoinRequesterList.elementVector.Count.ToString();
            }
        }
        else
        {
            NewObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the info bar and member menu base, then lets only masters and elders see the applicant
    /// tab and member refresh button.
    /// </summary>
    public void OpenGuildMemberMenu()
    {
        _Guild_InfoDataView.gameObject.SetActive(true);
        GuildMemberMenuBaseObj.SetActive(true);

        // Grades with no case here, such as GGT_NONE, leave the tab and button in their earlier
        // state.
        switch (GuildManager.Instance.GetMyGuilderGrade())
        {
            // Masters and elders are treated the same for this menu.
            case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:
            RequestGuildTap.gameObject.SetActive(true);
            Btn_GuildMemberReflesh.gameObject.SetActive(true);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:
            RequestGuildTap.gameObject.SetActive(true);
            Btn_GuildMemberReflesh.gameObject.SetActive(true);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:
            RequestGuildTap.gameObject.SetActive(false);
            Btn_GuildMemberReflesh.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Board tab entry. It hides the setting panel, resets the tabs, opens the member menu, shows
    /// the board panel and fills the notice and introduce texts.
    /// </summary>
    public void SelectGuildBoardMenu()
    {
        if (GuildSettingObj != null)
        {
            GuildSettingObj.SetActive(false);
        }

        // ViewInitSmart hides every content panel first, so the board panel shown next starts
        // alone.
        ViewInitSmart();
        OpenGuildMemberMenu();
        GuildBoardObj.SetActive(true);
        _Guild_InfoDataView.gameObject.SetActive(true);

		// SelectGuildMemberMenu runs ViewInitSmart again, so after it GuildBoardObj is hidden and
		// GuildMemberObj is the panel left visible, with the member tab checked.
		SelectGuildMemberMenu();
		SettingGuildDesc();
        GuildMemberGuildTap.isChecked = true;
        SearchGuildTap.isChecked = false;
        RankingGuildTap.isChecked = false;

        if (Obj_BottomComment != null)
        {
            Obj_BottomComment.SetActive(true);
        }

        MyGuildGuildTap.isChecked = true;

        SettingGuildDesc();

		// Takes the message panel origin on the first visit only; later visits keep the first
		// value.
		SaveMsgListPos();
    }

    /// <summary>
    /// Destroys every child of the grid; a null grid does nothing. Destroy takes effect at the end
    /// of the frame, so childCount stays the same during the loop and the index reaches every
    /// child. Callers clear their matching script list on their own.
    /// </summary>
    public void DeleteList(UIGrid ListGrid)
    {
        // 리스트 자식을 모두 제거.
        if (ListGrid != null)
        {
            // The array only holds each child while it is being destroyed.
            Transform[] childList = new Transform[ListGrid.transform.childCount];
            for (int i = 0; i < ListGrid.transform.childCount; ++i)
            {
                // 자식을 저장할 배열 변수 생성    
                childList[i] = ListGrid.transform.GetChild(i);

                // 게임오브젝트 제거            
                Destroy(childList[i].gameObject);
            }
        }
    }

	/// <summary>
	/// Shows the shared empty marker if it is assigned.
	/// </summary>
	public void OnEmptyGuildBoard()
	{ 
		if( Obj_EmptyBoard != null )
		{
			Obj_EmptyBoard.SetActive(true);
		}
	}

	/// <summary>
	/// Hides the shared empty marker if it is assigned.
	/// </summary>
	public void OffEmptyGuildBoard()
	{
		if( Obj_EmptyBoard != null )
		{
			Obj_EmptyBoard.SetActive(false);
		}
	}

	/// <summary>
	/// Applies new soldier counts to every board row with this MsgSeq. The label is rewritten with
	/// the author and "(current/max)", so 3 of 5 reads "(3/5)", and at 5 of 5 the support button is
	/// turned off.
	/// </summary>
	public void UpdateUnitMsgCount(int nMsgSeq, short sCurCnt, short sMaxCnt)
	{
		// Rows are looked up in GuildManager's board list, not in this view's own lists.
		foreach (Guild_BoardListItemView elementVector in GuildManager.Instance.List_GuildBoard)
		{
			if( nMsgSeq == elementVector.MsgSeq )
			{
				// The counts are cast to byte, which keeps only the low 8 bits, so 300 would be
				// stored as 44; the label below uses the short values as received.
				elementVector.CurrentSoldierCount = (byte) sCurCnt;
				elementVector.MaxSoldierCount = (byte) sMaxCnt;


				// The nickname is wrapped in an NGUI color tag closed by [-], followed by a table
				// text and the counts.
				elementVector.Label_Msg.text = "[64A632]["+ elementVector.UserNickName + "][-] " + TableManager.GetETCString(350001501) + "(" + sCurCnt +"/" + sMaxCnt + ")";
				// Only an exact match of current and max hides the button.
				if( sCurCnt == sMaxCnt )
				{
					elementVector.OffGuildSurportBtn();
				}
			}
		}
		// The empty marker follows the GuildManager board list after the update.
		if( GuildManager.Instance.List_GuildBoard.Count <= 0)
		{
			OnEmptyGuildBoard();
		}
		else
		{
			
			OffEmptyGuildBoard();
		}
	}

    /// <summary>
    /// Adds one board row from cached chat data and names it from BoardCount. When BoardCount is
    /// 998 it becomes 999 and the row is named "0999"; the next call finds 999, clears the grid and
    /// the board list, sets BoardCount to 0 and names its row "0000".
    /// </summary>
    public void AddGuildChatBoardBase(GuildChatData _GuildChatData)
    {
        // Both prefabs must exist; if either is missing the method returns before BoardCount
        // changes.
        if (Prefab_BoardItem == null) { return; }
        if (Prefab_BoardItem_My == null) { return; }

        //리스트 갯수가 999 넘으면 리셋.
		if (TownMaster.Instance._GuildViewController.BoardCount >= 999)
		{
			// The wipe happens before this row is created, so the new row is the first one in the
			// emptied grid.
			TownMaster.Instance._GuildViewController.BoardCount = 0;
			DeleteList(Grid_BoardList);
			GuildManager.Instance.List_GuildBoard.Clear();
		}
		else
		{
			// Otherwise the count rises by one before naming, so a count of 41 names the new row
			// "0042".
			TownMaster.Instance._GuildViewController.BoardCount++;
		}

        // 길드원 글인지, 자신 글인지.
        GameObject TempObj = null;

        // 자기자신.
        if (_GuildChatData.UserNickName == UserDataManager.Instance.GetMyNick())
        {
            // Own posts use the "my" prefab, decided by comparing the author with the player's
            // nickname.
            TempObj = Prefab_BoardItem_My;
        }
        else
        {
            TempObj = Prefab_BoardItem;
        }

        // If the instance cannot be used as a GameObject the method returns, with BoardCount
        // already raised.
        GameObject tempObject = Instantiate(TempObj, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        if (tempObject == null)
        {
            return;
        }

        // A prefab without Guild_BoardListItemView gets no text and is never parented, yet the
        // empty check and reposition below still run.
        Guild_BoardListItemView tempScript = tempObject.GetComponent<Guild_BoardListItemView>();
        if (tempScript != null)
        {
            // The author is stored on the row so later lookups and labels can use it.
            tempScript.UserNickName = _GuildChatData.UserNickName;

            // Normal messages show the filtered text in dark ink; join and leave messages show a
            // table text in a second color; support-request messages and other types keep the
            // prefab's text but are still named and placed.
            switch (_GuildChatData.MsgType)
            {
                case WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE:
					// The message goes through TableManager.TestSlangSmart before display.
					string TestString = TableManager.TestSlangSmart(_GuildChatData.Msg);
                    tempScript.Label_Msg.color = new Color32(39, 29, 29, 255);
					tempScript.Label_Msg.text = "[64A632][" + _GuildChatData.UserNickName + "][-] " + TestString;
					tempScript.Label_MyMemberTime.text = _GuildChatData.WriteTime;
                    // Board rows never show the support button, and the extra object stays hidden.
                    tempScript.OffGuildSurportBtn();
                    tempScript.UnknowObj.SetActive(false);
                    break;
                // Join and leave notices share one color and differ only in the table text.
                case WD_Define.GUILD_MESSAGE_TYPE.GMT_JOIN_MESSAGE:
                    tempScript.Label_Msg.color = new Color32(255, 104, 49, 255);
                    tempScript.Label_Msg.text = "[64A632][" + _GuildChatData.UserNickName + "][-] " + TableManager.GetETCString(350000103);
					tempScript.Label_MyMemberTime.text = _GuildChatData.WriteTime;
                    tempScript.OffGuildSurportBtn();
                    tempScript.UnknowObj.SetActive(false);
                    break;
                case WD_Define.GUILD_MESSAGE_TYPE.GMT_OUT_MESSAGE:
                    tempScript.Label_Msg.color = new Color32(255, 104, 49, 255);
                    tempScript.Label_Msg.text = "[64A632][" + _GuildChatData.UserNickName + "][-] " + TableManager.GetETCString(350000104);
					tempScript.Label_MyMemberTime.text = _GuildChatData.WriteTime;
                    tempScript.OffGuildSurportBtn();
                    tempScript.UnknowObj.SetActive(false);
                    break;
                // Support requests are listed on the support tab; here the row keeps its prefab
                // text.
                case WD_Define.GUILD_MESSAGE_TYPE.GMT_REQUEST_SUPPORT_UNIT:
                    break;
                default:
                    break;
            }

			// The background is resized after the text is set, so it fits the final message.
			tempScript.ResizeMessageBG();
            string TempNumberString = "0000";
			// The "0000" format pads the count to four digits, so 7 becomes "0007" and names
			// follow arrival order; the wrap at 999 keeps them within four digits.
			tempObject.name = TownMaster.Instance._GuildViewController.BoardCount.ToString(TempNumberString);

            // Setting transform.parent keeps the world position, so local position and scale are
            // reset afterwards to put the row at the grid's origin at unit scale.
            tempObject.transform.parent = Grid_BoardList.transform;
            tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // The prefab's own UIPanel is removed, as in the other row builders, so the row does
            // not carry a panel of its own inside the scrolling list's panel.
            if (tempObject.GetComponent<UIPanel>() != null)
            {
                Destroy(tempObject.GetComponent<UIPanel>());
            }
        }
		// The marker follows GuildManager.Instance.List_GuildBoard, which this method does not add
		// to, so chat rows alone do not change it.
		if( GuildManager.Instance.List_GuildBoard.Count <= 0)
		{
			OnEmptyGuildBoard();
		}
		else
		{
			
			OffEmptyGuildBoard();
		}
		// The grid is laid out at once as well as on the next Update.
		Grid_BoardList.repositionNow = true;
		Grid_BoardList.Reposition();
    }

    /// <summary>
    /// Same counting, wrap and naming as AddGuildChatBoardBase, but the row keeps the prefab's
    /// text; only its name, parent, position and scale are set.
    /// </summary>
    public void AddGuildChatBoard(string GuildMemberName, string GuildChatMsg)
    {
        // Missing prefabs stop the call before BoardCount changes.
        if (Prefab_BoardItem == null) { return; }
        if (Prefab_BoardItem_My == null) { return; }

        //리스트 갯수가 999 넘으면 리셋.
		if (TownMaster.Instance._GuildViewController.BoardCount >= 999)
		{
			// Same wrap as the base version: at 999 the grid and GuildManager's board list are
			// emptied and counting restarts at 0.
			TownMaster.Instance._GuildViewController.BoardCount = 0;
			DeleteList(Grid_BoardList);
			GuildManager.Instance.List_GuildBoard.Clear();
		}
		else
		{
			TownMaster.Instance._GuildViewController.BoardCount++;
		}

        // 길드원 글인지, 자신 글인지.
        GameObject TempObj = null;

        // 자기자신.
        if (GuildMemberName == UserDataManager.Instance.GetMyNick())
        {
            TempObj = Prefab_BoardItem_My;
        }
        else
        {
            TempObj = Prefab_BoardItem;
        }

        GameObject tempObject = Instantiate(TempObj, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        if (tempObject == null)
        {
            return;
        }

        // Rows are only placed when the prefab has the item script.
        Guild_BoardListItemView tempScript = tempObject.GetComponent<Guild_BoardListItemView>();
        if (tempScript != null)
        {
            string TempNumberString = "0000";

			// Named from the padded count, like the base version.
			tempObject.name = TownMaster.Instance._GuildViewController.BoardCount.ToString(TempNumberString);

            tempObject.transform.parent = Grid_BoardList.transform;
            tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            if (tempObject.GetComponent<UIPanel>() != null)
            {
                Destroy(tempObject.GetComponent<UIPanel>());
            }
        }
		// The empty marker again follows GuildManager's board list, not the grid.
		if( GuildManager.Instance.List_GuildBoard.Count <= 0)
		{
			OnEmptyGuildBoard();
		}
		else
		{
			
			OffEmptyGuildBoard();
		}
		
		Grid_BoardList.repositionNow = true;
		Grid_BoardList.Reposition();
    }

    // 쪽지 추가.
    public void AddGuildBoard(WD_GuildStruct.GuildMsg _Msg)
    {
        // 쪽지 갱신인지.
        foreach (Guild_BoardListItemView elementVector in GuildManager.Instance.List_GuildBoard)
        {
            // If a row with this MsgSeq already exists, it is updated in place and the method
            // returns before the age limit is checked, so a listed message is refreshed however
            // old it is.
            if (_Msg.m_nMsgSeq == elementVector.MsgSeq)
            {
                string TimeString = TableManager.GetETCString(350001293);

                // A negative elapsed time, for example -5 seconds, is clamped to 0 before
                // formatting.
                if (_Msg.m_nElapsedSec < 0)
				{
					_Msg.m_nElapsedSec = 0;
				}

				// The table text carries a %1 placeholder, replaced with the elapsed time as
				// formatted by TownMaster.SecondToViewTime.
				TimeString = TimeString.Replace("%1", TownMaster.Instance.SecondToViewTime((int)_Msg.m_nElapsedSec));
				
				elementVector.Label_MyMemberTime.text = TimeString;
                // Author and sequence are written back even though the sequence already matched.
                elementVector.UserNickName = _Msg.m_szAuthor;
                elementVector.MsgSeq = _Msg.m_nMsgSeq;
                elementVector.OffGuildSurportBtn();

                // Renaming to the sequence number keeps the name in step with new rows from this
                // overload.
                elementVector.gameObject.name = _Msg.m_nMsgSeq.ToString();
                return;
            }
        }

        // 표시할 기간이 지난 쪽지일 경우.
        if (_Msg.m_nElapsedSec > LimitBoardTime) { return; }

        // 길드원 글인지, 자신 글인지.
        GameObject TempObj = null;

        // 자기자신.
        if (_Msg.m_szAuthor == UserDataManager.Instance.GetMyNick())
        {
            // Own messages use the "my" prefab, as in the chat builders.
            TempObj = Prefab_BoardItem_My;
        }
        else
        {
            TempObj = Prefab_BoardItem;
        }

        // Rows from this overload are named by MsgSeq and do not touch BoardCount, so they never
        // take part in the 999 wrap.
        GameObject tempObject = Instantiate(TempObj, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        Guild_BoardListItemView tempScript = tempObject.GetComponent<Guild_BoardListItemView>();

        // Author and sequence are stored so later updates and UpdateUnitMsgCount can find this
        // row.
        tempScript.UserNickName = _Msg.m_szAuthor;
        tempScript.MsgSeq = _Msg.m_nMsgSeq;
        tempScript.OffGuildSurportBtn();

        string NewTimeString = TableManager.GetETCString(350001293);
        // The same clamp as the update path: negative elapsed times become 0.
        if (_Msg.m_nElapsedSec < 0) { _Msg.m_nElapsedSec = 0; }
        NewTimeString = NewTimeString.Replace("%1", TownMaster.Instance.SecondToViewTime((int)_Msg.m_nElapsedSec));
        tempScript.Label_MyMemberTime.text = NewTimeString;

        // The extra object on the row stays hidden for board messages.
        tempScript.UnknowObj.SetActive(false);

		// The sequence number is used as the name without padding.
		tempObject.name = _Msg.m_nMsgSeq.ToString();

        // Parent first, then reset local position and scale, since changing the parent keeps the
        // world transform.
        tempObject.transform.parent = Grid_BoardList.transform;
        tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // UIScrollView - panel 이랑 충돌나서 제거해준다.
        if (tempObject.GetComponent<UIPanel>() != null)
        {
            // Removes the row's own panel, as the Korean note above explains.
            Destroy(tempObject.GetComponent<UIPanel>());
        }
        // Adding to GuildManager's board list lets the update path and UpdateUnitMsgCount find
        // this row by MsgSeq, and makes the board count as not empty.
        GuildManager.Instance.List_GuildBoard.Add(tempScript);


		// Laid out at once so the new row appears in place this frame.
		Grid_BoardList.repositionNow = true;
		Grid_BoardList.Reposition();
    }

    /// <summary>
    /// Adds or refreshes one support request row from a guild message. A MsgSeq already in
    /// List_SurportList is updated in place; otherwise a row is built if the message is no older
    /// than LimitBoardTime. Own requests also restart the local request cooldown, and other
    /// members' requests get a live support button until the request is full.
    /// </summary>
    public void AddGuildSurport(WD_GuildStruct.GuildMsg _Msg)
    {
        // 쪽지 갱신인지.
        foreach (Guild_BoardListItemView elementVector in List_SurportList)
        {
            // Existing rows are matched by MsgSeq and updated without an age check.
            if (_Msg.m_nMsgSeq == elementVector.MsgSeq)
            {
                string TimeString = TableManager.GetETCString(350001293);

				// Negative elapsed times are clamped to 0 before formatting and before the
				// cooldown math below.
				if (_Msg.m_nElapsedSec < 0)
				{
					_Msg.m_nElapsedSec = 0;
				}            

				// %1 in the table text becomes the formatted elapsed time.
				TimeString = TimeString.Replace("%1", TownMaster.Instance.SecondToViewTime((int)_Msg.m_nElapsedSec));
				
				elementVector.Label_MyMemberTime.text = TimeString;
                elementVector.UserNickName = _Msg.m_szAuthor;
                elementVector.MsgSeq = _Msg.m_nMsgSeq;
                elementVector.OffGuildSurportBtn();

                elementVector.gameObject.name = _Msg.m_nMsgSeq.ToString();

                // The soldier counts are kept on the row for the send window and later updates.
                elementVector.CurrentSoldierCount = _Msg.m_nCurrent;
                elementVector.MaxSoldierCount = _Msg.m_nMax;

                // For own requests the cooldown restarts at the table request time minus the
                // elapsed time; a table value of 600 with 120 seconds elapsed leaves 480 seconds.
                if (_Msg.m_szAuthor == UserDataManager.Instance.GetMyNick())
                {
                    elementVector.Label_Msg.text = "[64A632][ " + UserDataManager.Instance.GetMyNick()  + " ][-] " + TableManager.GetETCString(350001501) + "(" + _Msg.m_nCurrent + "/" + _Msg.m_nMax + ")";

                    // 섭밭타이머 연출 추가.
                    GuildTimeController.Instance.StartRequestSoldierSurpport((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_REQUESTTIME).GlobalTypeValue - _Msg.m_nElapsedSec);
                    // Own requests never show a support button.
                    elementVector.OffGuildSurportBtn();
                }
                else
                {
                    // Other members' requests show the support button, and its message target is
                    // pointed at this object.
                    elementVector.Label_Msg.text = "[64A632][ " + _Msg.m_szAuthor + " ][-] " + TableManager.GetETCString(350001501) + "(" + _Msg.m_nCurrent + "/" + _Msg.m_nMax + ")";
                    elementVector.OnGuildSurportBtn();
                    elementVector.Msg_Request.target = this.gameObject;
                }

                // A full request, such as 5 of 5, hides the button even for other members' rows.
                if (_Msg.m_nCurrent == _Msg.m_nMax)
                {
                    elementVector.OffGuildSurportBtn();
                }
                return;
            }
        }

        // 표시할 기간이 지난 쪽지일 경우.
        if (_Msg.m_nElapsedSec > LimitBoardTime) { return; }

        // 길드원 글인지, 자신 글인지.
        GameObject TempObj = null;

        // 자기자신.
        if (_Msg.m_szAuthor == UserDataManager.Instance.GetMyNick())
        {
            // The instance itself is held in TempObj here, unlike the board builders, which keep
            // the prefab in TempObj.
            TempObj = (GameObject)Instantiate(Prefab_SurportListItem_My, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        }
        else
        {
            // Requests from other members use the general support prefab.
            TempObj = (GameObject)Instantiate(Prefab_SurportListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        }

        // The row script gets author, sequence and counts before any label text.
        Guild_BoardListItemView tempScript = TempObj.GetComponent<Guild_BoardListItemView>();
        tempScript.UserNickName = _Msg.m_szAuthor;
        tempScript.MsgSeq = _Msg.m_nMsgSeq;
        tempScript.OffGuildSurportBtn();

        // Counts are copied as received from the message.
        tempScript.CurrentSoldierCount = _Msg.m_nCurrent;
        tempScript.MaxSoldierCount = _Msg.m_nMax;
        
        // Own requests get the player's own nickname in the label and restart the local cooldown.
        if (_Msg.m_szAuthor == UserDataManager.Instance.GetMyNick())
        {
            tempScript.Label_Msg.text = "[64A632][ " + UserDataManager.Instance.GetMyNick() + " ][-] " + TableManager.GetETCString(350001501) + "(" + _Msg.m_nCurrent + "/" + _Msg.m_nMax + ")";

            // 섭밭타이머 연출 추가.
            GuildTimeController.Instance.StartRequestSoldierSurpport((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_REQUESTTIME).GlobalTypeValue - _Msg.m_nElapsedSec);
            // Own rows keep the support button off.
            tempScript.OffGuildSurportBtn();
        }
        else
        {
            // Other rows show author and counts, with the button on unless the request is already
            // full.
            tempScript.Label_Msg.text = "[64A632][ " + _Msg.m_szAuthor + " ][-] " + TableManager.GetETCString(350001501) + "(" + _Msg.m_nCurrent + "/" + _Msg.m_nMax + ")";
            // The button's message goes to this object.
            tempScript.OnGuildSurportBtn();
            tempScript.Msg_Request.target = this.gameObject;
        }

        // Checked last so a full request always ends with the button off.
        if (_Msg.m_nCurrent == _Msg.m_nMax)
        {
            tempScript.OffGuildSurportBtn();
        }

        // The time label uses the same table text and clamp as the update path.
        string NewTimeString = TableManager.GetETCString(350001293);
        if (_Msg.m_nElapsedSec < 0) { _Msg.m_nElapsedSec = 0; }
        NewTimeString = NewTimeString.Replace("%1", TownMaster.Instance.SecondToViewTime((int)_Msg.m_nElapsedSec));
        tempScript.Label_MyMemberTime.text = NewTimeString;

        // The extra object on support rows stays hidden.
        tempScript.UnknowObj.SetActive(false);

        // Rows are named by Int32.MaxValue minus the elapsed seconds. With 100 seconds elapsed the
        // name is 2147483547, so newer messages, having fewer seconds elapsed, get larger names.
        string TempNumberString = "00000000";
        // Elapsed seconds are clamped to 0 or more above, so the difference never goes past
        // Int32.MaxValue; the eight-digit format only pads values shorter than eight digits.
        TempNumberString = (System.Int32.MaxValue - _Msg.m_nElapsedSec).ToString(TempNumberString);

        // The name is the only ordering key this row gets.
        TempObj.name = TempNumberString;

        // Parented to the support grid with its local transform reset.
        TempObj.transform.parent = Grid_SurportList.transform;
        TempObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        TempObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // UIScrollView - panel 이랑 충돌나서 제거해준다.
        if (TempObj.GetComponent<UIPanel>() != null)
        {
            Destroy(TempObj.GetComponent<UIPanel>());
        }

        // The row joins List_SurportList, so a later message with the same MsgSeq updates it.
        List_SurportList.Add(tempScript);

        // The support grid is laid out right away.
        Grid_SurportList.repositionNow = true;
        Grid_SurportList.Reposition();
    }

    // 쪽지 추가.
    public void AddGuildBoard(WD_GuildStruct.GuildMsg_Normal _Msg)
    {
        // 쪽지 갱신인지.
        foreach (Guild_BoardListItemView elementVector in GuildManager.Instance.List_GuildBoard)
        {
            // For a normal message already listed, only the time label is rewritten; text, color
            // and author stay as they were.
            if (_Msg.m_nMsgSeq == elementVector.MsgSeq)
            {
				string TimeString = TableManager.GetETCString(350001293);

				// The table text's %1 is replaced with the formatted elapsed time.
				TimeString = TimeString.Replace("%1", TownMaster.Instance.SecondToViewTime((int)_Msg.m_nElapsedSec));
				elementVector.Label_MyMemberTime.text = TimeString;

                // Returning here skips the age check and row creation.
                return;
            }
        }

        // 표시할 기간이 지난 쪽지일 경우.
		if (_Msg.m_nElapsedSec > LimitBoardTime) { return; }

        // 길드원 글인지, 자신 글인지.
        GameObject TempObj = null;

        // 자기자신.
        if (_Msg.m_szAuthor == UserDataManager.Instance.GetMyNick())
        {
            // Own messages use the "my" prefab.
            TempObj = Prefab_BoardItem_My;
        }
        else
        {
            TempObj = Prefab_BoardItem;
        }

        // A new board row for a normal message, named by MsgSeq like the GuildMsg overload.
        GameObject tempObject = Instantiate(TempObj, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
        Guild_BoardListItemView tempScript = tempObject.GetComponent<Guild_BoardListItemView>();
        // The sequence is stored so the update path above can find this row later.
        tempScript.MsgSeq = _Msg.m_nMsgSeq;

        // Normal messages show the author and message text in dark ink; join and leave messages
        // show a table text in the second color; other types keep the prefab text.
        switch( _Msg.m_eMessageType )
        {
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE:
                tempScript.Label_Msg.color = new Color32(39, 29, 29, 255);
				// The author is wrapped in the NGUI color tag used on all board rows.
				tempScript.Label_Msg.text = "[64A632][" + _Msg.m_szAuthor + "][-] " + _Msg.m_szMessage;
                break;
            // Join and leave messages ignore the message body and show a table text.
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_JOIN_MESSAGE:
                tempScript.Label_Msg.color = new Color32(255, 104, 49, 255);
				tempScript.Label_Msg.text = "[64A632][" + _Msg.m_szAuthor + "][-] " + TableManager.GetETCString(350000103);
                break;
            case WD_Define.GUILD_MESSAGE_TYPE.GMT_OUT_MESSAGE:
                tempScript.Label_Msg.color = new Color32(255, 104, 49, 255);
				tempScript.Label_Msg.text = "[64A632][" + _Msg.m_szAuthor + "][-] " + TableManager.GetETCString(350000104);
				break;
            default:
                    break;
        }

		// Negative elapsed times are clamped to 0 before formatting.
		string NewTimeString = TableManager.GetETCString(350001293);
        if( _Msg.m_nElapsedSec < 0 ){ _Msg.m_nElapsedSec = 0;}
		NewTimeString = NewTimeString.Replace("%1", TownMaster.Instance.SecondToViewTime((int)_Msg.m_nElapsedSec));
        tempScript.Label_MyMemberTime.text = NewTimeString;
        
        tempScript.UnknowObj.SetActive(false);
        tempScript.OffGuildSurportBtn();
        // The background is resized after the text is final.
        tempScript.ResizeMessageBG();

        // Named by the plain sequence number.
        tempObject.name = _Msg.m_nMsgSeq.ToString();

        tempObject.transform.parent = Grid_BoardList.transform;
        tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // UIScrollView - panel 이랑 충돌나서 제거해준다.
        if (tempObject.GetComponent<UIPanel>() != null)
        {
            Destroy(tempObject.GetComponent<UIPanel>());
        }

        // The row joins GuildManager's board list, so later updates find it. No reposition happens
        // here; Update lays the grid out on the next frame.
        GuildManager.Instance.List_GuildBoard.Add(tempScript);
    }

    public void AddGuildBoard(WD_GuildStruct.GuildMsg_Unit _Msg)
    {

    }

    public void UpdateGuildBoard()
    {
    }

    /// <summary>
    /// Rebuilds the board from GuildManager's cached chat data. The grid is cleared, BoardCount
    /// starts again at 0, and each usable entry goes through AddGuildChatBoardBase, so rows are
    /// named "0001", "0002" and so on in list order.
    /// </summary>
    public void SettingGuildBoard()
    {
        // Only the grid is cleared here; GuildManager's board list is left as it was.
        DeleteList(Grid_BoardList);

        if (TownMaster.Instance != null)
        {
            // With BoardCount at 0, the first added row raises it to 1 and is named "0001".
            TownMaster.Instance._GuildViewController.BoardCount = 0;
        }

        // Entries are added in cached order, and each add may also wrap the count at 999.
        for(int i = 0; i < GuildManager.Instance.List_GuildChatData.Count; ++i)
        {
            // Entries still of type GMT_MAX (no message type set) are skipped and get no row.
            if (GuildManager.Instance.List_GuildChatData[i].MsgType == WD_Define.GUILD_MESSAGE_TYPE.GMT_MAX)
            {
                continue;
            }

            // The base builder picks the prefab, the text style and the name for each entry.
            AddGuildChatBoardBase(GuildManager.Instance.List_GuildChatData[i]);
        }

		// The empty marker here depends on the cached chat data count, so a list made only of
		// GMT_MAX entries still counts as not empty.
		if( GuildManager.Instance.List_GuildChatData.Count <= 0)
		{
			OnEmptyGuildBoard();
		}
		else
		{
			
			OffEmptyGuildBoard();
		}

		// The grid is laid out once after all rows are added.
		Grid_BoardList.repositionNow = true;
		Grid_BoardList.Reposition();
    }

    /// <summary>
    /// Removes a member from GuildManager's data first, then its row and entry in this view.
    /// </summary>
    public void RemoveGuildMember(string NickName)
    {
        // The data removal comes first, so anything that reads GuildManager afterwards no longer
        // sees the member.
        GuildManager.Instance.RemoveMyGuildMember(NickName);
        RemoveGuildMemberList(NickName);
    }

    /// <summary>
    /// Rebuilds the support tab from GuildManager's message list. Rows and List_SurportList are
    /// cleared, every cached message goes through AddGuildSurport, and the shared empty marker then
    /// follows the support row count.
    /// </summary>
    public void SettingGuildSurport()
    {
        DeleteList(Grid_SurportList);
        List_SurportList.Clear();

        // Messages older than LimitBoardTime get no row; the rest each start or refresh one row.
        foreach (WD_GuildStruct.GuildMsg Msg in GuildManager.Instance.MyGuildMsgList.elementVector)
        {
            AddGuildSurport(Msg);
        }

        // The shared empty marker now reflects the support list instead of the board.
        if (List_SurportList.Count <= 0)
        {
            OnEmptyGuildBoard();
        }
        else
        {

            OffEmptyGuildBoard();
        }

		// Records the support panel's origin the first time this tab is filled.
		SaveSoldierWantListPos();

        // Laid out at once after the rebuild.
        Grid_SurportList.repositionNow = true;
        Grid_SurportList.Reposition();
    }

	/// <summary>
	/// Fills the introduce and notice fields and labels. Each empty stored text is replaced by its
	/// own table placeholder; the two are handled separately, so one may show a placeholder while
	/// the other shows stored text.
	/// </summary>
	public void SettingGuildDesc()
	{
		// The compare is with string.Empty, so a null stored value is not treated as empty and is
		// assigned as it is.
		if (GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce == string.Empty)
		{
			Input_GuildIntroduce.text = TableManager.GetETCString(350001432);
			Label_GuildIntroduce.text = TableManager.GetETCString(350001432);
		}
		else
		{
			Input_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
			Label_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
		}

		// The notice follows the same rule with its own placeholder text.
		if (GuildManager.Instance.MyGuildDetailInfo.m_szNotice == string.Empty)
		{
			Input_GuildNotice.text = TableManager.GetETCString(350001458);
			Label_GuildNotice.text = TableManager.GetETCString(350001458);
		}
		else
		{
			Input_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
			Label_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
		}
	}

    // 부대 요청.
    public void RequestSoldier()
    {
        //! 길드닷이 없으면.
        if (!CheckHaveGuardian())
        {
            // Without a guardian building, the request is refused with a table warning and nothing
            // is sent.
            TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350001502));
            return;
        }

        //멥섭타이머 체크해서 문자 보내기.
        if (GuildTimeController.Instance.IsRequestSoldierSurpportOK())
        {
            // Once GuildTimeController says the cooldown is over, the request is sent.
            ReqWantSoldier();
        }
        else
        {
            // Otherwise the warning text's %1 is filled with the remaining cooldown, for example
            // SecondToViewTime(45) with 45 seconds left.
            string TimeStr = TableManager.GetETCString(350002437);
			// The remaining time is read again here to format the message.
			TimeStr = TimeStr.Replace("%1", TownMaster.Instance.SecondToViewTime(GuildTimeController.Instance.GetRequestSoldierSurpportRemainTime()));


            TownMaster.Instance.OnWarnningMessage(TimeStr);
            return;
        }
    }

    // 길드닷이 있는지 체크 필요.
    public bool CheckHaveGuardian()
    {
        // Scans every building the player owns and returns true at the first whose table type is
        // the guardian; an empty building list returns false.
        foreach(WD_Struct.BuildingInfo elementVector in UserDataManager.Instance.MyBuildingList.elementVector)
        {
            // Looks up the building's table row by its index.
            var tempBuilding = TableManager.GetBuildingBaseByTableIndex(elementVector.m_nBuildingIndex);
            // Buildings with no table row are skipped rather than failing the search.
            if (tempBuilding == null) { continue; }

            // The table stores the type as text, so it must match the enum member name BT_GUARDIAN
            // exactly.
            if( tempBuilding.BuildingType == WD_Define.BUILDING_TYPE.BT_GUARDIAN.ToString() )
            {
                return true;
            }
        }

        // Reached only when no building matched.
        return false;
    }

    // 부대 보내기 창.
    public void OpenSendSoldierWindow(GameObject Btn)
    {
        // 정보 셋팅.
        Guild_BoardListItemView _SurportView = Btn.transform.parent.parent.GetComponent<Guild_BoardListItemView>();
        // The pressed button sits two levels below the row root; if that layout changes, the
        // lookup finds nothing and no window opens.
        if (_SurportView != null)
        {
            // The send window gets the whole support row, including its MsgSeq and soldier counts.
            TownMaster.Instance._GuildViewController._Guild_SendSoldierView.OpenSendSoldierView(_SurportView);
        }
    }
    /// <summary>
    /// Closing is delegated to the send-soldier view under the guild view controller.
    /// </summary>
    public void CloseSendSoldierWindow()
    {
        TownMaster.Instance._GuildViewController._Guild_SendSoldierView.CloseSendSoldierView();
    }

    /// <summary>
    /// Opens the send view's notice that the sending slots are full.
    /// </summary>
    public void OpenNoticeSlotFull()
    {
        TownMaster.Instance._GuildViewController._Guild_SendSoldierView.OpenNoticeSlotFull();
    }

    /// <summary>
    /// Closes that notice again.
    /// </summary>
    public void CloseNoticeSlotFull()
    {
        TownMaster.Instance._GuildViewController._Guild_SendSoldierView.CloseNoticeSlotFull();
    }

    // 부대 보내기 목록 추가.
    public void SendSoldier(GameObject Btn)
    {
        // The soldier item script is on the button's parent.
        Guild_SendSoldierListItemView tempScript = Btn.transform.parent.GetComponent<Guild_SendSoldierListItemView>();
        // Items with no soldiers left, or with no item script, ignore the press.
        if (tempScript != null && tempScript.HaveSoldierCount > 0)
        {
            // Adding must not push the queued population past the cap. With a cap of 20, 18
            // already queued and a unit population of 3, 21 exceeds 20 and the full notice shows;
            // a total of exactly 20 is allowed. The unit's population is read at refinement level
            // 1.
            if (TableManager.GetSoldierBase(tempScript.SoldierIndex, 1).Population + TownMaster.Instance._GuildViewController._Guild_SendSoldierView.NowSendUnitPop > TownMaster.Instance._GuildViewController._Guild_SendSoldierView.MaxSendUnitPop)
            {
                // The unit is not added when the cap would be exceeded.
                OpenNoticeSlotFull();
                return;
            }

            // Queues the unit by soldier index; population tracking is left to the send view.
            TownMaster.Instance._GuildViewController._Guild_SendSoldierView.AddSendSoldierList(tempScript.SoldierIndex);
        }
    }

    // 부대 보내기 목록 제거.
    public void CancelSendSoldier(GameObject Btn)
    {
        // Finds the item the same way as SendSoldier.
        Guild_SendSoldierListItemView tempScript = Btn.transform.parent.GetComponent<Guild_SendSoldierListItemView>();
        // Items with a zero soldier count are ignored here too.
        if (tempScript != null && tempScript.HaveSoldierCount > 0)
        {
            // Removes the unit from the send queue by soldier index.
            TownMaster.Instance._GuildViewController._Guild_SendSoldierView.DeleteSendSoldierList(tempScript.SoldierIndex);
        }
    }

    /// <summary>
    /// Works out the honor points the queued soldiers would earn, shows the total, and then asks
    /// for confirmation when guild war is enabled or sends at once when it is not.
    /// </summary>
    public void OpenSendSoldierPopup()
    {
        // 명예 포인트 계산.
        if (TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList != null)
        {
            // Honor is summed over every queued entry; an empty queue leaves it at 0.
            int GetHonorPoint = 0;

            // With no queued entries, the label shows 0.
            if (TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList.Count > 0)
            {
                for (int i = 0; i < TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList.Count; i++)
                {
                    int SoldierIndex = TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList[i].SoldierIndex;
                    // Unlike the cap check in SendSoldier, population here is read at the player's
                    // refinement level of each soldier.
                    int RefineLevel = UserDataManager.Instance.GetSoldierRefinementLevel(SoldierIndex);
                    int ListUnitCount = TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList[i].HaveSoldierCount;
                    // Total population of one entry is the unit's population times how many of
                    // that unit are queued; a population of 2 with 5 queued gives 10.
                    int TotalPop = TableManager.GetSoldierBase(SoldierIndex, RefineLevel).Population * ListUnitCount;

                    // Each population point is worth the table's honor factor; 10 population at a
                    // factor of 3 gives 30 honor.
                    int Soldier_HP = TotalPop * TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_HONORPOINT_SOLDIER).GlobalTypeValue;

                    GetHonorPoint += Soldier_HP;
                }
            }
            
            // The sum of all entries is written to the send view's honor label.
            TownMaster.Instance._GuildViewController._Guild_SendSoldierView.Label_SendSoldierHonorPoint.text = GetHonorPoint.ToString();
        }

		// 미사용 판정.
		if (NFreeSDKManager.Instance.Conf.guildwar_yn)
		{
			// With guild war enabled, the confirm popup decides whether to send.
			TownMaster.Instance._GuildViewController._Guild_SendSoldierView.Obj_SendSoldierPopup.SetActive(true);
		}
		else
		{
			// With guild war disabled there is no popup and the soldiers are sent right away.
			SendSoldierExe();
		}
    }
    /// <summary>
    /// Closes the confirm popup; the send reply also calls this.
    /// </summary>
    public void CloseSendSoldierPopup()
    {
        TownMaster.Instance._GuildViewController._Guild_SendSoldierView.Obj_SendSoldierPopup.SetActive(false);
    }
    /// <summary>
    /// Builds a GuildSupportUnitList from the queued entries and sends it for the support row
    /// chosen in the send view. A null or empty queue sends nothing.
    /// </summary>
    private void SendSoldierExe()
    {
        // Nothing happens if the send view has no list.
        if (TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList != null)
        {
			if( TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList.Count > 0 )
			{
				// One unit entry is made for each queued item.
				WD_GuildStruct.GuildSupportUnitList NewSendSoldierList = new WD_GuildStruct.GuildSupportUnitList();
				foreach(Guild_SendSoldierListItemView elementList in TownMaster.Instance._GuildViewController._Guild_SendSoldierView.SendSoldierViewList)
				{
					WD_GuildStruct.GuildSupportUnitInfo TempInfo = new WD_GuildStruct.GuildSupportUnitInfo();

					TempInfo.m_nUnitIndex = elementList.SoldierIndex;
					// The count is cast to byte, which keeps the low 8 bits, so 300 would become
					// 44.
					TempInfo.m_nUnitCount = (byte)elementList.HaveSoldierCount;

					NewSendSoldierList.elementVector.Add(TempInfo);
				}

				// The target request is the MsgSeq of the support row the send window was opened
				// for.
				ReqSendSoldier(TownMaster.Instance._GuildViewController._Guild_SendSoldierView._SelectGuild_BoardListItemView.MsgSeq, NewSendSoldierList);
				
			}
        }
    }

    /// <summary>
    /// Member tab entry: picks the member background, resets the tabs, shows the member panel,
    /// rebuilds the rows and asks the view controller to start its member refresh.
    /// </summary>
    public void SelectGuildMemberMenu()
    {
        // The member background is on and the support background off for this tab.
        Spr_MemberScrollBack.enabled = true;
        Spr_SurportScrollBack.enabled = false;

        // The reset comes before the member menu and panel are turned on, so they end visible.
        ViewInitSmart();
        OpenGuildMemberMenu();
        GuildMemberObj.SetActive(true);

		// The rows are rebuilt from cached data every time the tab opens.
		SettingGuildMemberList();
        GuildMemberGuildTap.isChecked = true;
        SearchGuildTap.isChecked = false;
        RankingGuildTap.isChecked = false;

        // Each visit calls the controller's StartRefreshMemberList.
        TownMaster.Instance._GuildViewController.StartRefreshMemberList();
	}

    /// <summary>
    /// Removes one member row and its list entry by nickname; only the first match of each is
    /// removed.
    /// </summary>
    public void RemoveGuildMemberList(string NickName)
    {
        // The array holds each child while its name is checked.
        Transform[] childList = new Transform[Grid_MemberList.transform.childCount];
        for (int i = 0; i < Grid_MemberList.transform.childCount; ++i)
        {
            childList[i] = Grid_MemberList.transform.GetChild(i);
            // Rows are matched by the nickname on their label, not by object name.
            if( childList[i].GetComponent<Guild_MemberListItemView>().Label_MemberName.text == NickName )
            {
                Destroy(childList[i].gameObject);
                break;
            }
        }

        // The script list is searched separately from the grid.
        foreach (Guild_MemberListItemView elementVector in List_MemberList)
        {
            if (elementVector.Label_MemberName.text == NickName)
            {
                // Removing while enumerating a List would throw on the next step of the foreach,
                // so the loop stops right after the removal.
                List_MemberList.Remove(elementVector);
                break;
            }
        }
    }

    /// <summary>
    /// Re-applies grade data to existing member rows after a grade change, without rebuilding them.
    /// Each row is paired with the cached user of the same nickname, and its menu button, grade
    /// style and name are set again; an elder named Abc becomes "1_Abc".
    /// </summary>
    public void UpdateGuildMemberList()
    {
        // 변경된 클래스로 수정.
        foreach (Guild_MemberListItemView elementVector in List_MemberList)
        {
            // Every row is compared with every cached user, so the cost grows with rows times
            // users.
            foreach (WD_GuildStruct.GuildUserInfo elementVector2 in GuildManager.Instance.MyGuildUserList.elementVector)
            {
                // Rows pair with users by nickname.
                if (elementVector._GuildUserInfo.m_szUserNick == elementVector2.m_szUserNick)
                {
                    // 길드원이 아닌경우에만 옵션 활성화, 내 이름이 아닐 경우에만 (추방, 승급)
                    if (GuildManager.Instance.GetMyGuilderGrade() == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
                    {
                        // A master can open the menu on every row except their own.
                        if (elementVector2.m_szUserNick == UserDataManager.Instance.GetMyNick())
                        {
                            elementVector.Msg_MemberMenu.gameObject.SetActive(false);
                        }
                        else
                        {
                            elementVector.Msg_MemberMenu.target = this.gameObject;
                        }
                    }
                    else
                    {
                        // Elders and members never get the member menu.
                        elementVector.Msg_MemberMenu.gameObject.SetActive(false);
                    }


                    // 길드 마스터인지
                    if (elementVector2.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
                    {
                        // Masters get the "0_" prefix, elders "1_" and everyone else "2_", so
                        // names put masters first, then elders, then members.
                        elementVector.SetGuildMaster();
                        elementVector.gameObject.name = "0_";
                    }
                    // 길드 부마스터인지
                    else if(elementVector2.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER)
                    {
                        elementVector.SetGuildElder();
                        elementVector.gameObject.name = "1_";
                    }
                    // 멤버.
                    else
                    {
                        elementVector.SetGuildMember();
                        elementVector.gameObject.name = "2_";
                    }
                    // A component's name is its GameObject's name, so this appends the nickname to
                    // the grade prefix just set.
                    elementVector.name += elementVector2.m_szUserNick.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Builds one member row under the given grid and records it in List_MemberList. It sets the
    /// leader hero, battle points, login time, level, the friend keys, the grade style and the
    /// buttons allowed for this viewer.
    /// </summary>
    public void AddGuildMemberList(WD_GuildStruct.GuildUserInfo _User, UIGrid Grid, int TotalGP)
    {
        // 리스트 추가.
        GameObject tempObject = (GameObject)Instantiate(Prefab_MemberListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
        // The row script takes the whole user record, which AddFriendConfirm reads later.
        Guild_MemberListItemView tempGuildMemberScript = tempObject.GetComponent<Guild_MemberListItemView>();
        tempGuildMemberScript._GuildUserInfo = _User;

		// The player's own row gets the highlight color and a leader hero taken from local user
		// data.
		if (_User.m_szUserNick == UserDataManager.Instance.GetMyNick())
		{
			// The highlight color comes from the row prefab's MyListColor.
			tempGuildMemberScript.Spr_BG.color = tempGuildMemberScript.MyListColor;
			TownMaster.Instance.SetSpriteImage(ref tempGuildMemberScript.Spr_LeaderHero, TableManager.GetHeroResource(UserDataManager.Instance.GetLeaderHeroIndex()).SpriteName1, TableManager.GetHeroResource(UserDataManager.Instance.GetLeaderHeroIndex()).AtlasName);
			TBL.WD_Hero.HeroBase.Values TempHeroBaseInfo = TableManager.GetHeroBase(UserDataManager.Instance.GetLeaderHeroIndex());
			string TempClassString = string.Empty;
			// The class label is one "&" per class level, so class 3 gives "&&&".
			for (int j = 0; j < TempHeroBaseInfo.Class; j++)
			{
				TempClassString += "&";
			}
			tempGuildMemberScript.Label_LeaderHeroClass.text = TempClassString.ToString();
			tempGuildMemberScript.Label_LeaderHeroLevel.text = UserDataManager.Instance.GetLeaderHeroLevel().ToString();
		}

        // When the server record has a leader hero index above 0, its hero overwrites the sprite,
        // class and level, so for the player's own row server values win when present.
        if (tempGuildMemberScript.Spr_LeaderHero != null && _User.m_nLeaderHeroIndex > 0)
        {
            // 리더 히어로 이미지 갱신.
            TownMaster.Instance.SetSpriteImage(ref tempGuildMemberScript.Spr_LeaderHero, TableManager.GetHeroResource(_User.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(_User.m_nLeaderHeroIndex).AtlasName);

            // Same class string rule as above, using the server hero's class.
            TBL.WD_Hero.HeroBase.Values TempHeroBaseInfo = TableManager.GetHeroBase(_User.m_nLeaderHeroIndex);
            string TempClassString = string.Empty;
            // One "&" for each class level.
            for (int j = 0; j < TempHeroBaseInfo.Class; j++)
            {
                TempClassString += "&";
            }
            tempGuildMemberScript.Label_LeaderHeroClass.text = TempClassString.ToString();
            tempGuildMemberScript.Label_LeaderHeroLevel.text = _User.m_nLeaderHeroLevel.ToString();
        }

        // Battle points come straight from the server record.
        tempGuildMemberScript.Label_BP.text = _User.m_nBattlePoint.ToString();
        // A login at most RightNowTime seconds ago shows the "now" text; later logins show the
        // elapsed time in the table text's %1.
        if (_User.m_nLoginElapsedSec <= RightNowTime)
        {
            tempGuildMemberScript.Label_LoginTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string TimeString = TableManager.GetETCString(350001293);
            TimeString = TimeString.Replace("%1", TownMaster.Instance.SecondToViewTime(_User.m_nLoginElapsedSec));
            tempGuildMemberScript.Label_LoginTime.text = TimeString;
        }
        tempGuildMemberScript.Label_MemberName.text = _User.m_szUserNick;
        tempGuildMemberScript.Label_MemberLevel.text = _User.m_nLevel.ToString();
        // Kept on the row so AddFriendConfirm can pass them to the confirm popup.
        tempGuildMemberScript.FriendSeq = _User.m_nIdentity;
        tempGuildMemberScript.FriendServerSeq = _User.m_byDBIndex;

        // 길드원이 아닌경우에만 옵션 활성화, 내 이름이 아닐 경우에만 (추방, 승급)
        if (GuildManager.Instance.GetMyGuilderGrade() == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
        {
            // Only a master gets the member menu, and never on their own row.
            if (_User.m_szUserNick == UserDataManager.Instance.GetMyNick())
            {
                tempGuildMemberScript.Msg_MemberMenu.gameObject.SetActive(false);
            }
            else
            {
                tempGuildMemberScript.Msg_MemberMenu.target = this.gameObject;
            }
        }
        else
        {
            // Non-masters have the menu button hidden on every row.
            tempGuildMemberScript.Msg_MemberMenu.gameObject.SetActive(false);
        }

        // 길드 마스터인지
        if (_User.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
        {
            tempGuildMemberScript.SetGuildMaster();
            // Grade prefix for sorting by name: "0_" for master, "1_" for elder, "2_" for the
            // rest, followed by the nickname below.
            tempObject.name = "0_";
        }
        // 길드 부마스터인지
        else if (_User.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER)
        {
            tempGuildMemberScript.SetGuildElder();
            // Elders get the middle prefix.
            tempObject.name = "1_";
        }
        // 멤버.
        else
        {
            tempGuildMemberScript.SetGuildMember();
            // Members and any other grade get the last prefix.
            tempObject.name = "2_";
        }

        // The add-friend button is hidden for existing friends and for the player's own row;
        // otherwise it calls AddFriendConfirm on this object.
        if (TownMaster.Instance.IsMyFriend(_User.m_szUserNick) || _User.m_szUserNick == UserDataManager.Instance.GetMyNick() )
        {
            tempGuildMemberScript.Msg_AddFriend.gameObject.SetActive(false);
        }
        else
        {
            // The function name is set here, since the prefab's value would otherwise be used.
            tempGuildMemberScript.Msg_AddFriend.target = this.gameObject;
            tempGuildMemberScript.Msg_AddFriend.functionName = "AddFriendConfirm";
        }

        // Visiting is offered for every member except the player, and is handled by the guild view
        // controller.
        if (_User.m_szUserNick == UserDataManager.Instance.GetMyNick())
        {
            tempGuildMemberScript.Msg_Visit.gameObject.SetActive(false);
        }
        else
        {
            // The visit message goes to the controller, not to this view.
            tempGuildMemberScript.Msg_Visit.target = TownMaster.Instance._GuildViewController.gameObject;
        }
        // The refuse button belongs to applicant rows and is always hidden on member rows.
        tempGuildMemberScript.Msg_Refuse.gameObject.SetActive(false);

        // Appends the nickname to the grade prefix, for example "2_" becomes "2_Abc".
        tempObject.name += _User.m_szUserNick.ToString();

        // Parent first, then reset local transform, since reparenting keeps world values.
        tempObject.transform.parent = Grid.transform;
        tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // UIScrollView - panel 이랑 충돌나서 제거해준다.
        if (tempObject.GetComponent<UIPanel>() != null)
        {
            Destroy(tempObject.GetComponent<UIPanel>());
        }

        // The script is kept so removals and grade updates can find it by nickname.
        List_MemberList.Add(tempGuildMemberScript);
    }

    /// <summary>
    /// Rebuilds all member rows from GuildManager's cached user list, leaving out applicants.
    /// </summary>
    public void SettingGuildMemberList()
    {
        // 리스트 정리.
        DeleteList(Grid_MemberList);
        List_MemberList.Clear();

        // The running total starts at 0 on each rebuild.
        TotalGP = 0;

        // Cached order decides the order rows are created in.
        foreach (WD_GuildStruct.GuildUserInfo _User in GuildManager.Instance.MyGuildUserList.elementVector)
        {
            // Users still in GJS_REGISTERING state belong to the applicant list and get no member
            // row.
            if (_User.m_eJoinState == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
            {
                continue;
            }

            // Each joined user becomes one row in the member grid.
            AddGuildMemberList(_User, Grid_MemberList, TotalGP);
        }
    }

    /// <summary>
    /// Applicant tab entry: member background, tab reset, member menu, applicant panel, rebuilt
    /// rows and the controller's member refresh.
    /// </summary>
    public void SelectGuildRequestMenu()
    {
        Spr_MemberScrollBack.enabled = true;
        Spr_SurportScrollBack.enabled = false;

        // The reset hides the other panels before the applicant panel is shown.
        ViewInitSmart();
        OpenGuildMemberMenu();
        GuildRequestObj.SetActive(true);

		SettingRequestGuildList();
        RequestGuildTap.isChecked = true;
        SearchGuildTap.isChecked = false;
        RankingGuildTap.isChecked = false;

        // Opening this tab also calls StartRefreshMemberList on the controller.
        TownMaster.Instance._GuildViewController.StartRefreshMemberList();
    }

    /// <summary>
    /// Rebuilds the applicant rows from the cached users, keeping only those in GJS_REGISTERING
    /// state, and then updates the empty marker and the badge.
    /// </summary>
    public void SettingRequestGuildList()
    {
        // 리스트 정리.
        DeleteList(Grid_RequestList);
        List_RequestList.Clear();

        // Uses the same cached list as the member rows, with the opposite filter.
        foreach (WD_GuildStruct.GuildUserInfo _User in GuildManager.Instance.MyGuildUserList.elementVector)
        {
            // Joined users are skipped here, so no user shows in both lists.
            if (_User.m_eJoinState != WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
            {
                continue;
            }

            // Each applicant gets a fresh row from the request prefab.
            GameObject tempObject = (GameObject)Instantiate(Prefab_RequestListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            Guild_RequestListItemView tempGuildMemberScript = tempObject.GetComponent<Guild_RequestListItemView>();

            // The leader hero is filled only for an index above 0; otherwise the prefab's default
            // stays.
            if (_User.m_nLeaderHeroIndex > 0)
            {
                // 리더 히어로 이미지 갱신.
                TownMaster.Instance.SetSpriteImage(ref tempGuildMemberScript.Spr_LeaderHero, TableManager.GetHeroResource(_User.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(_User.m_nLeaderHeroIndex).AtlasName);

                TBL.WD_Hero.HeroBase.Values TempHeroBaseInfo = TableManager.GetHeroBase(_User.m_nLeaderHeroIndex);
                string TempClassString = string.Empty;
                for (int j = 0; j < TempHeroBaseInfo.Class; j++)
                {
                    TempClassString += "&";
                }
                tempGuildMemberScript.Label_LeaderHeroClass.text = TempClassString.ToString();
                tempGuildMemberScript.Label_LeaderHeroLevel.text = _User.m_nLeaderHeroLevel.ToString();
            }

            tempGuildMemberScript.Label_BP.text = _User.m_nBattlePoint.ToString();
            // Same login rule as member rows: at most RightNowTime seconds shows the "now" text.
            if (_User.m_nLoginElapsedSec <= RightNowTime)
            {
                tempGuildMemberScript.Label_LoginTime.text = TableManager.GetETCString(350001292);
            }
            else
            {
                string TimeString = TableManager.GetETCString(350001293);
                TimeString = TimeString.Replace("%1", TownMaster.Instance.SecondToViewTime(_User.m_nLoginElapsedSec));
                tempGuildMemberScript.Label_LoginTime.text = TimeString;
            }

            // Identity and database index are stored on the row.
            tempGuildMemberScript.UserSeq = _User.m_nIdentity;
            tempGuildMemberScript.byServerSeq = _User.m_byDBIndex;
            tempGuildMemberScript.Label_MemberName.text = _User.m_szUserNick;
            tempGuildMemberScript.Label_MemberLevel.text = _User.m_nLevel.ToString();

            // Accept and refuse presses reach AcceptGuildMember and RefuseGuildMember on this
            // object.
            tempGuildMemberScript.Msg_Accept.target = this.gameObject;
            tempGuildMemberScript.Msg_Refuse.target = this.gameObject;
            // Visiting an applicant is handled by the guild view controller.
            tempGuildMemberScript.Msg_Visit.target = TownMaster.Instance._GuildViewController.gameObject;

            // Named by plain nickname; removal later matches the label text, not this name.
            tempObject.name = _User.m_szUserNick.ToString();

            tempObject.transform.parent = Grid_RequestList.transform;
            tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // UIScrollView - panel 이랑 충돌나서 제거해준다.
            if (tempObject.GetComponent<UIPanel>() != null)
            {
                Destroy(tempObject.GetComponent<UIPanel>());
            }

            List_RequestList.Add(tempGuildMemberScript);
        }

        // The empty marker shows when no applicant row was built.
        if (List_RequestList.Count == 0)
        {
            if (Obj_EmptyRequest != null)
            {
                Obj_EmptyRequest.SetActive(true);
            }
        }
        else 
        {
            if (Obj_EmptyRequest != null) {  Obj_EmptyRequest.SetActive(false); }
        }

        // The badge is refreshed once the list is complete.
        CheckNewRequestMember();
    }

    /// <summary>
    /// Support tab entry: shows the support background, hides the setting panel, refreshes the
    /// message list if allowed, then resets tabs and rebuilds the support rows from cached
    /// messages.
    /// </summary>
    public void SelectGuildSurportMenu()
    {
        Spr_MemberScrollBack.enabled = false;
        Spr_SurportScrollBack.enabled = true;

        // 쪽지를 강제로 호출 후 이 메뉴 호출.
        if (GuildSettingObj != null)
        {
            GuildSettingObj.SetActive(false);
        }

		// IsMsgRefreshOk is false while RefreshBtnControll_Msg holds the refresh lock, so opening
		// the tab during the lock skips the server refresh.
		if( TownMaster.Instance._GuildViewController.IsMsgRefreshOk )
		{
			// The refresh goes through the view controller's StartRefreshMsgList.
			RefreshGuildMsgList();
		}

        // Reset comes after the refresh call and before the support panel is shown.
        ViewInitSmart();
        OpenGuildMemberMenu();
		GuildSurportObj.SetActive(true);
        _Guild_InfoDataView.gameObject.SetActive(true);

		// The rows come from the messages already cached in GuildManager at this moment.
		SettingGuildSurport();
        SurportGuildTap.isChecked = true;
        SearchGuildTap.isChecked = false;
        RankingGuildTap.isChecked = false;

        if (Obj_BottomComment != null)
        {
            Obj_BottomComment.SetActive(true);
        }

		// Notice and introduce texts are refreshed on this tab too.
		SettingGuildDesc();
    }

    // 길드 엠블렘 수정.
    public void GuildEmblemEdit()
    {
        // 골드 소모 팝업 활성화.
        OpenEditEmblemWarning();
    }

    // 길드 소개 수정.
    public void GuildNoticeEdit()
    {
    }

    // 길드 메세지 수정.
    public void GuildMessageEdit()
    {
    }

    // 길드 해체 팝업오픈.
    public void GuildDestoryOpen()
    {
        // 길드 해체 팝업창.
        OpenGuildDestoryPopup();
    }

    /// <summary>
    /// Setting tab entry: hides both list backgrounds, resets the tabs, shows the info bar and the
    /// setting menu that matches the player's grade, then shows the setting panel.
    /// </summary>
    public void OpenGuildSettingMenu()
    {
        Spr_MemberScrollBack.enabled = false;
        Spr_SurportScrollBack.enabled = false;

        // The reset hides GuildSettingObj, which is turned back on at the end.
        ViewInitSmart();

        SettingGuildTap.isChecked = true;
        // The member menu base and ranking panel are hidden on this tab.
        GuildMemberMenuBaseObj.SetActive(false);
		_Guild_InfoDataView.gameObject.SetActive(true);
        GuildRankingObj.SetActive(false);

        if (Obj_BottomComment != null)
        {
            Obj_BottomComment.SetActive(true);
        }

        // Only one of the three setting menus is left on.
        switch (GuildManager.Instance.GetMyGuilderGrade())
        {
            case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:
                GuildSetting_MasterMenu.SetActive(true);
                GuildSetting_ElderMenu.SetActive(false);
                GuildSetting_MemberMenu.SetActive(false);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:
                GuildSetting_MasterMenu.SetActive(false);
                GuildSetting_ElderMenu.SetActive(true);
                GuildSetting_MemberMenu.SetActive(false);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:
                GuildSetting_MasterMenu.SetActive(false);
                GuildSetting_ElderMenu.SetActive(false);
                GuildSetting_MemberMenu.SetActive(true);
                break;
            // A player with no grade gets the member menu, the same as a plain member.
            case WD_Define.GUILDER_GRADE_TYPE.GGT_NONE:
                GuildSetting_MasterMenu.SetActive(false);
                GuildSetting_ElderMenu.SetActive(false);
                GuildSetting_MemberMenu.SetActive(true);
                break;
        }

        // The setting panel is optional and shown last.
        if (GuildSettingObj != null)
        {
            GuildSettingObj.SetActive(true);
        }
    }
    
    /// <summary>
    /// Ranking tab entry, available only while guild war is enabled; otherwise a table notice is
    /// shown and nothing changes.
    /// </summary>
    public void OpenGuildRankingMenu()
    {
		// The guild war flag gates the whole tab.
		if (NFreeSDKManager.Instance.Conf.guildwar_yn)
		{
			Spr_MemberScrollBack.enabled = false;
			Spr_SurportScrollBack.enabled = false;

			if (GuildSettingObj != null)
			{
				GuildSettingObj.SetActive(false);
			}

			// The reset hides every panel before the ranking panel is shown.
			ViewInitSmart();
			GuildMemberMenuBaseObj.SetActive(false);
			// The ranking tab hides the top info bar.
			_Guild_InfoDataView.gameObject.SetActive(false);
			GuildRankingObj.SetActive(true);

			// If the cached ranking list is empty it is requested from the server, whose reply
			// fills the cache and the rows; otherwise the cached list is shown without a request.
			if (GuildManager.Instance.MyGuildRankInfoList.elementVector.Count < 1)
			{
				// The reply handler in ReqGuildRankingList builds the rows once the list arrives.
				ReqGuildRankingList(UserDataManager.Instance.GetUserDBKey());
			}
			else
			{
				// Built from the cache together with the player's own guild details.
				SettingGuildRankingList(GuildManager.Instance.MyGuildRankInfoList, GuildManager.Instance.MyGuildDetailInfo);
			}

			RankingGuildTap.isChecked = true;

			if (Obj_BottomComment != null)
			{
				Obj_BottomComment.SetActive(false);
			}

			// The guide opens only while its stored flag is 0, and the flag is set to 1 right
			// after, so it shows once.
			if (GlobalData.Instance.m_PlayerPrefs_GuildGuide == 0)
			{
				TownMaster.Instance._GuildViewController.OpenGuildGuide();
				GlobalData.Instance.m_PlayerPrefs_GuildGuide = 1;
			}
		}
		else
		{
			// With guild war disabled only a notice appears.
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
		}
    }

    /// <summary>
    /// Builds the ranking rows and the fixed row for the player's own guild. Each row gets name,
    /// rank, rank icon, emblem, class image, points, member counts and an info button aimed at the
    /// guild view controller.
    /// </summary>
    public void SettingGuildRankingList(WD_GuildStruct.GuildRankInfoList List, WD_GuildStruct.GuildDetailInfo MyGuild)
    {
        // 리스트 정리.
		DeleteList(Grid_RankGuildList);
		// The script list is cleared together with the grid.
		List_RankGuildList.Clear();

        // Rows follow the order of the list passed in.
        foreach (WD_GuildStruct.GuildRankInfo elementVector in List.elementVector)
        {
            GameObject tempObject = (GameObject)Instantiate(Prefab_RankListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            Guild_NoGuildRankListItemView tempGuildRankerScript = tempObject.GetComponent<Guild_NoGuildRankListItemView>();
            tempGuildRankerScript._GuildRankInfo = elementVector;
            tempGuildRankerScript.Label_Name.text = elementVector.m_szGuildName;
            tempGuildRankerScript.Label_Rank.text = elementVector.m_nRank.ToString();

            if (tempGuildRankerScript.Spr_Rank != null)
            {
                // Ranks 1, 2 and 3 each get their own icon; every other rank, including 0 or a
                // negative rank, shares the fourth.
                if (elementVector.m_nRank == 1)
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank00";
                }
                else if (elementVector.m_nRank == 2)
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank01";
                }
                else if (elementVector.m_nRank == 3)
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank02";
                }
                else
                {
                    // Fourth icon for all ranks outside 1 to 3.
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank03";
                }
            }

            // The player's own guild is found by name and highlighted.
            if (tempGuildRankerScript.Spr_Background != null && elementVector.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
            {
                tempGuildRankerScript.Spr_Background.color = tempGuildRankerScript.MyListColor;
            }

            // Current and previous rank are both handed to the row.
            tempGuildRankerScript.SetRank(elementVector.m_nRank, elementVector.m_nPreRanking);
			TownMaster.Instance.SetGuildEmblemImage(ref tempGuildRankerScript.Spr_Emblem1, ref tempGuildRankerScript.Spr_Emblem2, ref tempGuildRankerScript.Spr_Emblem3, ref tempGuildRankerScript.Spr_Emblem4, elementVector.m_nEmblem);
			// Class images for list rows use the entry's m_nGrade.
			TownMaster.Instance.SetGuildClassImage(ref tempGuildRankerScript.Spr_Class1, ref tempGuildRankerScript.Spr_Class2, elementVector.m_nGrade);
            tempGuildRankerScript.Label_GP.text = elementVector.m_nGuildPoint.ToString();

            // For the player's own guild the member count comes from live local data; other guilds
            // use the count in the ranking entry.
            if (elementVector.m_szGuildName == GuildManager.Instance.GetMyGuildDetailInfo().m_szName)
            {
                tempGuildRankerScript.Label_NowMember.text = GuildManager.Instance.GetGuildNowMemberCount().ToString();
            }
            else
            {
                tempGuildRankerScript.Label_NowMember.text = elementVector.m_nCurUserCnt.ToString();
            }

            // The maximum shown is the table member limit, the same for every guild.
            tempGuildRankerScript.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
            tempGuildRankerScript.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;

            string TempNumberString = "00000000";
            // Rank padded to eight digits, so rank 12 becomes "00000012".
            tempObject.name = elementVector.m_nRank.ToString(TempNumberString);

            tempObject.transform.parent = Grid_RankGuildList.transform;
            tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // UIScrollView - panel 이랑 충돌나서 제거해준다.
            if (tempObject.GetComponent<UIPanel>() != null)
            {
                Destroy(tempObject.GetComponent<UIPanel>());
            }

            List_RankGuildList.Add(tempGuildRankerScript);
        }

        // The fixed row uses the detail info passed in, not an entry from the list.
        MyGuildRanking.Label_Name.text = MyGuild.m_szName;
        MyGuildRanking.Label_Rank.text = MyGuild.m_nRank.ToString();
        if (MyGuildRanking.Spr_Rank != null)
        {
            if (MyGuild.m_nRank == 1)
            {
                MyGuildRanking.Spr_Rank.spriteName = "IconRank00";
            }
            else if (MyGuild.m_nRank == 2)
            {
                MyGuildRanking.Spr_Rank.spriteName = "IconRank01";
            }
            else if (MyGuild.m_nRank == 3)
            {
                MyGuildRanking.Spr_Rank.spriteName = "IconRank02";
            }
            else
            {
                MyGuildRanking.Spr_Rank.spriteName = "IconRank03";
            }
        }
		TownMaster.Instance.SetGuildEmblemImage(ref MyGuildRanking.Spr_Emblem1, ref MyGuildRanking.Spr_Emblem2, ref MyGuildRanking.Spr_Emblem3, ref MyGuildRanking.Spr_Emblem4, MyGuild.m_nEmblem);
		// Here class images use m_nCurrentGrade of the detail info.
		TownMaster.Instance.SetGuildClassImage(ref MyGuildRanking.Spr_Class1, ref MyGuildRanking.Spr_Class2, MyGuild.m_nCurrentGrade);
        // The fixed row always shows the live local member count.
        MyGuildRanking.Label_NowMember.text = GuildManager.Instance.GetGuildNowMemberCount().ToString();
        MyGuildRanking.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
        MyGuildRanking.Label_GP.text = MyGuild.m_nGuildPoint.ToString();

        // Its info button also goes to the guild view controller.
        MyGuildRanking.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
    }

    // 명예의 상정.
    public void SettingGuildHonorShopList()
    {
        // Init runs before the list is filled.
        _Guild_HonorShopView.Init();

        // Filling the honor shop list is left to the honor shop view.
        _Guild_HonorShopView.SettingHonorShopList();
    }

    /// <summary>
    /// Search entry: a full reset, then a request for suggested guilds; the search panel is shown
    /// by the request itself.
    /// </summary>
    public void OpenSearchGuildMenu()
    {
        // ViewInit, not ViewInitSmart, so the info bar and member menu base are hidden as well.
        ViewInit();
        // The send delegate shows GuildSearchObj and the reply fills the grid.
        ReqSuggestList(UserDataManager.Instance.GetUserDBKey());

        SearchGuildTap.isChecked = true;
    }

    // 길드 찾기.
    public void SettingFindGuildList(WD_GuildStruct.GuildRankInfoList List)
    {
        // 리스트 정리.
		DeleteList(Grid_SearchGuildList);
		// Find results share the search grid and list with suggestions, so each replaces the
		// other. Find rows get no rank icon, and their join request button is hidden.
		List_SearchGuildList.Clear();

        // One row per entry; a find reply carries a single entry.
        foreach (WD_GuildStruct.GuildRankInfo elementVector in List.elementVector)
        {
            GameObject tempObject = (GameObject)Instantiate(Prefab_SearchListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            Guild_NoGuildRankListItemView tempGuildRankerScript = tempObject.GetComponent<Guild_NoGuildRankListItemView>();
            tempGuildRankerScript._GuildRankInfo = elementVector;
            tempGuildRankerScript.Label_Name.text = elementVector.m_szGuildName;
            tempGuildRankerScript.Label_Rank.text = elementVector.m_nRank.ToString();

            // The player's own guild is highlighted by name.
            if (tempGuildRankerScript.Spr_Background != null && elementVector.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
            {
                tempGuildRankerScript.Spr_Background.color = tempGuildRankerScript.MyListColor;
            }

			TownMaster.Instance.SetGuildEmblemImage(ref tempGuildRankerScript.Spr_Emblem1, ref tempGuildRankerScript.Spr_Emblem2, ref tempGuildRankerScript.Spr_Emblem3, ref tempGuildRankerScript.Spr_Emblem4, elementVector.m_nEmblem);
			TownMaster.Instance.SetGuildClassImage(ref tempGuildRankerScript.Spr_Class1, ref tempGuildRankerScript.Spr_Class2, elementVector.m_nGrade);
            tempGuildRankerScript.Label_GP.text = elementVector.m_nGuildPoint.ToString();
            // Member count always comes from the result entry here.
            tempGuildRankerScript.Label_NowMember.text = elementVector.m_nCurUserCnt.ToString();
            tempGuildRankerScript.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
            tempGuildRankerScript.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
            // The request button on search rows is hidden.
            tempGuildRankerScript.Msg_Request.gameObject.SetActive(false);

            // Rows are named by guild name.
            tempObject.name = elementVector.m_szGuildName;

            tempObject.transform.parent = Grid_SearchGuildList.transform;
            tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // UIScrollView - panel 이랑 충돌나서 제거해준다.
            if (tempObject.GetComponent<UIPanel>() != null)
            {
                Destroy(tempObject.GetComponent<UIPanel>());
            }

            List_SearchGuildList.Add(tempGuildRankerScript);
        }
    }

    // 추천 길드 리스트.
    public void SettingSuggestGuildList(WD_GuildStruct.GuildRankInfoList List)
    {
        // 리스트 정리.
		DeleteList(Grid_SearchGuildList);
		// Suggestion rows, built like find rows but with rank icons and the live member count for
		// the player's own guild.
		List_SearchGuildList.Clear();

        foreach (WD_GuildStruct.GuildRankInfo elementVector in List.elementVector)
        {
            GameObject tempObject = (GameObject)Instantiate(Prefab_SearchListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            Guild_NoGuildRankListItemView tempGuildRankerScript = tempObject.GetComponent<Guild_NoGuildRankListItemView>();
            tempGuildRankerScript._GuildRankInfo = elementVector;
            tempGuildRankerScript.Label_Name.text = elementVector.m_szGuildName;
            tempGuildRankerScript.Label_Rank.text = elementVector.m_nRank.ToString();
            // Same icon rule as the ranking list: ranks 1 to 3 get their own icon, the rest share
            // one.
            if (tempGuildRankerScript.Spr_Rank != null)
            {
                if (elementVector.m_nRank == 1)
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank00";
                }
                else if (elementVector.m_nRank == 2)
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank01";
                }
                else if (elementVector.m_nRank == 3)
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank02";
                }
                else
                {
                    tempGuildRankerScript.Spr_Rank.spriteName = "IconRank03";
                }
            }

            if (tempGuildRankerScript.Spr_Background != null && elementVector.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
            {
                tempGuildRankerScript.Spr_Background.color = tempGuildRankerScript.MyListColor;
            }

			TownMaster.Instance.SetGuildEmblemImage(ref tempGuildRankerScript.Spr_Emblem1, ref tempGuildRankerScript.Spr_Emblem2, ref tempGuildRankerScript.Spr_Emblem3, ref tempGuildRankerScript.Spr_Emblem4, elementVector.m_nEmblem);
			TownMaster.Instance.SetGuildClassImage(ref tempGuildRankerScript.Spr_Class1, ref tempGuildRankerScript.Spr_Class2, elementVector.m_nGrade);
            tempGuildRankerScript.Label_GP.text = elementVector.m_nGuildPoint.ToString();

            // The player's own guild shows the local member count, others the suggested count.
            if (elementVector.m_szGuildName == GuildManager.Instance.GetMyGuildDetailInfo().m_szName)
            {
                tempGuildRankerScript.Label_NowMember.text = GuildManager.Instance.GetGuildNowMemberCount().ToString();
            }
            else
            {
                tempGuildRankerScript.Label_NowMember.text = elementVector.m_nCurUserCnt.ToString();
            }

            tempGuildRankerScript.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
            tempGuildRankerScript.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
            // The request button is hidden on suggestion rows too.
            tempGuildRankerScript.Msg_Request.gameObject.SetActive(false);

            // Named by guild name like find rows.
            tempObject.name = elementVector.m_szGuildName;

            tempObject.transform.parent = Grid_SearchGuildList.transform;
            tempObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            tempObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // UIScrollView - panel 이랑 충돌나서 제거해준다.
            if (tempObject.GetComponent<UIPanel>() != null)
            {
                Destroy(tempObject.GetComponent<UIPanel>());
            }

            List_SearchGuildList.Add(tempGuildRankerScript);
        }
    }

    // 길드 해체.
    public void OpenGuildDestoryPopup()
    {
        // With more than one cached user, the notice opens instead of the disband popup. The
        // cached list also holds applicants in GJS_REGISTERING state, so a lone master with one
        // pending applicant gets the notice too.
        if (GuildManager.Instance.MyGuildUserList.elementVector.Count > 1)
        {
            OpenGuildDestroyNotice();
            return;
        }

        // The disband popup opens only when the cached list has at most one entry.
        GuildDestoryWindow.SetActive(true);

        // The close method is registered with BackButtonManager by name together with this object.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildDestoryPopup", null);
    }

    // "길드원이 남아 있으면 해체할 수 없습니다." 창.
    public void OpenGuildDestroyNotice()
    {
        // The notice window is optional; without it the call does nothing.
        if (GuildDestoryNoticeWindow != null)
        {
            GuildDestoryNoticeWindow.SetActive(true);

            // Registers the notice's close method with BackButtonManager.
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildDestroyNotice", null);
        }
    }

    // "길드원이 남아 있으면 해체할 수 없습니다." 창.
    public void CloseGuildDestroyNotice()
    {
        // Hides the notice if it exists.
        if (GuildDestoryNoticeWindow != null)
        {
            GuildDestoryNoticeWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the disband popup.
    /// </summary>
    public void CloseGuildDestoryPopup()
    {
        GuildDestoryWindow.SetActive(false);
    }

    // 길드 엠블렘 수정.
    public void OpenEditEmblemWarning()
    {
        // The price comes from the table's emblem-change gold value, formatted for display.
        Label_EmblemChangePrice.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_CHANGE_EMBLEM_NEED_GOLD).GlobalTypeValue);

        // Shown after the price is filled, with a back-button close registered.
        GuildEmblemChangeWindow.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseEditEmblemWarning", null);
    }

    /// <summary>
    /// Hides the emblem price warning.
    /// </summary>
    public void CloseEditEmblemWarning()
    {
        GuildEmblemChangeWindow.SetActive(false);
    }
    

    /// <summary>
    /// Opens the emblem editor on the view controller, then hides the warning.
    /// </summary>
    public void OpenEditGuildEmblemWindow()
    {
        // The editor opens before the warning is closed.
        TownMaster.Instance._GuildViewController.OpenEditEmblem();
        CloseEditEmblemWarning();
    }

    // 길드 찾기.
    public void SearchGuild()
    {
        // Searches with the name label's current text as typed.
        ReqFindGuildList(UserDataManager.Instance.GetUserDBKey(), Label_FindGuildName.text);
    }

    

    /// <summary>
    /// Re-applies the grade badges on the top info bar for the player's grade.
    /// </summary>
    public void UpdateGuildInfoData()
    {
        switch (GuildManager.Instance.GetMyGuilderGrade())
        {
            case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:
                _Guild_InfoDataView.Obj_MasterType.SetActive(true);
                _Guild_InfoDataView.Obj_ElderType.SetActive(false);
                _Guild_InfoDataView.Obj_MemberType.SetActive(false);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:
                _Guild_InfoDataView.Obj_MasterType.SetActive(false);
                _Guild_InfoDataView.Obj_ElderType.SetActive(true);
                _Guild_InfoDataView.Obj_MemberType.SetActive(false);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:
                _Guild_InfoDataView.Obj_MasterType.SetActive(false);
                _Guild_InfoDataView.Obj_ElderType.SetActive(false);
                _Guild_InfoDataView.Obj_MemberType.SetActive(true);
                break;
            // With no grade the badges keep their earlier state.
            case WD_Define.GUILDER_GRADE_TYPE.GGT_NONE:
                break;
        }
    }

    /// <summary>
    /// Fills the whole top info bar from MyGuildDetailInfo and GuildManager counts; it returns at
    /// once if the info bar is not assigned.
    /// </summary>
    public void SettingGuildInfoData()
    {
        // All the fields below live on the info bar view.
        if (_Guild_InfoDataView == null) { return; }

        _Guild_InfoDataView.Label_GuildName.text = GuildManager.Instance.MyGuildDetailInfo.m_szName;
        // Guild points are shown only while guild war is enabled; otherwise "-".
        if (NFreeSDKManager.Instance.Conf.guildwar_yn)
        {
            _Guild_InfoDataView.Label_NowGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();
        }
        else
        {
            _Guild_InfoDataView.Label_NowGP.text = "-";
        }

        // The rank follows the same guild war rule.
        if (NFreeSDKManager.Instance.Conf.guildwar_yn)
        {
            _Guild_InfoDataView.Label_Rank.text = GuildManager.Instance.MyGuildDetailInfo.m_nRank.ToString();
        }
        else
        {
            _Guild_InfoDataView.Label_Rank.text = "-";
        }

        // Same badge rule as UpdateGuildInfoData.
        switch (GuildManager.Instance.GetMyGuilderGrade())
        {
            case WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER:
                _Guild_InfoDataView.Obj_MasterType.SetActive(true);
                _Guild_InfoDataView.Obj_ElderType.SetActive(false);
                _Guild_InfoDataView.Obj_MemberType.SetActive(false);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER:
                _Guild_InfoDataView.Obj_MasterType.SetActive(false);
                _Guild_InfoDataView.Obj_ElderType.SetActive(true);
                _Guild_InfoDataView.Obj_MemberType.SetActive(false);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER:
                _Guild_InfoDataView.Obj_MasterType.SetActive(false);
                _Guild_InfoDataView.Obj_ElderType.SetActive(false);
                _Guild_InfoDataView.Obj_MemberType.SetActive(true);
                break;
            case WD_Define.GUILDER_GRADE_TYPE.GGT_NONE:
                break;
        }

		// Emblem layers come from the stored emblem value.
		TownMaster.Instance.SetGuildEmblemImage(ref _Guild_InfoDataView.Spr_EmblemBG, ref _Guild_InfoDataView.Spr_EmblemMark, ref _Guild_InfoDataView.Spr_EmblemFrame, ref _Guild_InfoDataView.Spr_EmblemNation, GuildManager.Instance.MyGuildDetailInfo.m_nEmblem);
		// Class images and class name both use the guild's current grade.
		TownMaster.Instance.SetGuildClassImage(ref _Guild_InfoDataView.Spr_GuildClassBase, ref _Guild_InfoDataView.Spr_GuildClassTier, GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade);
		_Guild_InfoDataView.Label_ClassName.text = TableManager.GetGuildClassName(GuildManager.Instance.MyGuildDetailInfo.m_nCurrentGrade);
        _Guild_InfoDataView.Label_GuildMasterName.text = GuildManager.Instance.MyGuildDetailInfo.m_szMasterNick;
        // Current and maximum member counts come from GuildManager.
        _Guild_InfoDataView.Label_NowMember.text = GuildManager.Instance.GetGuildNowMemberCount().ToString();
        // The maximum member count is GuildManager's value, not the table limit used on ranking
        // rows.
        _Guild_InfoDataView.Label_MaxMember.text = GuildManager.Instance.GetGuildMaxMemberCount().ToString();

        // Same placeholder rule as SettingGuildDesc for the introduce and notice fields.
        if (GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce == string.Empty)
        {
            Input_GuildIntroduce.text = TableManager.GetETCString(350001432);
            Label_GuildIntroduce.text = TableManager.GetETCString(350001432);
        }
        else
        {
			Input_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
            Label_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
        }

        if (GuildManager.Instance.MyGuildDetailInfo.m_szNotice == string.Empty)
        {
            Input_GuildNotice.text = TableManager.GetETCString(350001458);
            Label_GuildNotice.text = TableManager.GetETCString(350001458);
        }
        else
        {
			Input_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
            Label_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
        }
    }

    public void SettingGuildSkillList_V3(short ClassIndex, UIGrid ParentGrid, GameObject ListPrefab)
    {

    }

    public void SettingGuildSkillList(short ClassIndex, UIGrid ParentGrid, GameObject ListPrefab)
    {
        
    }

    // 길드 해체(강제탈퇴 버튼 누를 시)로 인해 팝업창 출력.
    public void OpenGuildOutWindow()
    {
        // Shows the leave popup with a back-button close registered.
        GuildOutWindow.SetActive(true);

        // Registers CloseGuildOutWindow by name with BackButtonManager.
        BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildOutWindow", null);
    }

    // 길드 해체(강제탈퇴 버튼 누를 시)로 인해 팝업창 숨김.
    public void CloseGuildOutWindow()
    {
        // Hides the leave popup.
        GuildOutWindow.SetActive(false);
    }

    // 길드 해체(강제탈퇴 버튼 누를 시).
    public void GuildOut()
    {
        // Nothing is sent without a GuildManager.
        if (GuildManager.Instance == null)
        {
            return;
        }

        // The request is sent with the player's database key.
        ReqGuildOut(UserDataManager.Instance.GetUserDBKey());
    }

    // 길드 해체(길드원이 없을 경우).
    public void GuildDestory()
    {
        // Sends the disband request; OpenGuildDestoryPopup opens its popup only when the cached
        // user list has at most one entry.
        ReqDestoryGuild(UserDataManager.Instance.GetUserDBKey());
    }

    // 길드 소개 수정.
    public void SelectGuildIntroduce()
    {
        // Gives the introduce input focus.
        Input_GuildIntroduce.selected = true;
    }

    // 길드 공지사항 수정.
    public void SelectGuildNotice()
    {
        // Gives the notice input focus.
        Input_GuildNotice.selected = true;
    }

    // 길드 공지사항 수정.
    public void EditGuildNotice()
    {
		// The notice must be at least the table's guild name minimum length. With a minimum of 2,
		// "a" fails: a notice with the minimum in %1 appears, input and label return to the stored
		// notice, and nothing is sent. Length counts UTF-16 units.
		if (Input_GuildNotice.text.Length < TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue)
        {
            string TempErrorString = TableManager.GetETCString(350002134);
			// The minimum is written into the error text's %1.
			TempErrorString = TempErrorString.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue.ToString());
            TownMaster.Instance.OnNoticeMessage(TempErrorString);
			
			// Restores the stored notice so the rejected text does not stay on screen.
			Input_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
			Label_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;

            return;
        }

        // The text is passed through TableManager.TestSlangSmart before sending.
        string TestString = TableManager.TestSlangSmart(Input_GuildNotice.text);
        // The stored notice changes only when the server acknowledges.
        ReqEditNotice(UserDataManager.Instance.GetUserDBKey(), TestString);
    }

    // 길드 소개 수정.
    public void EditGuildComment()
    {
		// Same minimum length rule for the introduce, restoring the stored introduce when it
		// fails.
		if (Input_GuildIntroduce.text.Length < TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue)
        {
			string TempErrorString = TableManager.GetETCString(350002134);
			TempErrorString = TempErrorString.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue.ToString());
            TownMaster.Instance.OnNoticeMessage(TempErrorString);
            
            // Restores the stored introduce after a too-short edit.
            Input_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
            Label_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
            return;
        }

        // Filtered in the same way before sending.
        string TestString = TableManager.TestSlangSmart(Input_GuildIntroduce.text);
        ReqEditIntroduce(UserDataManager.Instance.GetUserDBKey(), TestString);
    }

    public void CloseGuildMasterMenu()
    {
    }

    public void WriteGuildBoard()
    {
		// The input check runs only when Input_GuildMsg is assigned.
		if( Input_GuildMsg != null )
		{
			// If the input was never selected since the last post, the minimum-length notice is
			// shown and nothing is sent.
			if( Input_GuildMsg.IsFirstSelect == false )
			{
				// The error names the same table minimum as the length check.
				string TempErrorString = TableManager.GetETCString(350002134);
				TempErrorString = TempErrorString.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue.ToString());
				TownMaster.Instance.OnNoticeMessage(TempErrorString);
				return;
			}
		}

        //最低
        if (Label_GuildBoardText.text.Length < TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue)
        {
            // Text shorter than the table minimum is rejected with the minimum in %1.
            string TempErrorString = TableManager.GetETCString(350002134);
			TempErrorString = TempErrorString.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDNAME_MIN_LENGTH).GlobalTypeValue.ToString());
            TownMaster.Instance.OnNoticeMessage(TempErrorString);
            return;
        }
        //最大
        if (Label_GuildBoardText.text.Length > TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_WORDLIMIT).GlobalTypeValue)
        {
            // Text longer than the board word limit is rejected; with a limit of 100, 101
            // characters fail and exactly 100 pass.
            string TempErrorString = TableManager.GetETCString(350002135);
			TempErrorString = TempErrorString.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_WORDLIMIT).GlobalTypeValue.ToString());
            TownMaster.Instance.OnNoticeMessage(TempErrorString);
            return;
        }

		// The message refresh lock is started before the post is sent.
		TownMaster.Instance._GuildViewController.StartRefreshMsgList();
        // The post is filtered by TestSlangSmart.
        string TestString = TableManager.TestSlangSmart(Label_GuildBoardText.text);
        // Posting goes through GuildSocket chat, not AsyncSocket.
        ReqWriteGuildBoard(UserDataManager.Instance.GetUserDBKey(), TestString);
    }

    // 길드원 정보.
    public void OpenMemberMenu(GameObject Btn)
    {
        // 선택한 길드원을 기준으로 정보 셋팅을 한다.
        Guild_MemberListItemView tempScript = Btn.transform.parent.GetComponent<Guild_MemberListItemView>();
        // Only a press from inside a member row opens the menu.
        if (tempScript != null)
        {
            // The label's nickname becomes the target for grade change and kick-out.
            SelectUserNick = tempScript.Label_MemberName.text;
            // The member menu itself belongs to the guild view controller.
            TownMaster.Instance._GuildViewController.OpenGuildMemberMenu();
        }
    }

    // 길드 가입.
    public void AcceptGuildMember(GameObject Btn)
    {
        // The applicant row script is on the button's parent.
        Guild_RequestListItemView tempScript = Btn.transform.parent.GetComponent<Guild_RequestListItemView>();
        if (tempScript != null)
        {
            // Stored so ReqGuildAccept knows whom to accept once OK is pressed.
            szSelectGuildMemberName = tempScript.Label_MemberName.text;

            // OK is rewired each time; it calls ReqGuildAccept by name through a message, which
            // can reach private methods.
            guildConfirmPopupView.Btn_OK.target = this.gameObject;
            // The function name replaces any name left by an earlier use of the popup.
            guildConfirmPopupView.Btn_OK.functionName = "ReqGuildAccept";

            // The level is parsed from the row's level label with int.Parse; non-numeric text
            // would throw a FormatException.
            guildConfirmPopupView.OnGuildConfirmView(TableManager.GetETCString(350003119),
                                                      TableManager.GetETCString(350003120),
                                                      string.Empty, tempScript.Label_MemberName.text, int.Parse(tempScript.Label_MemberLevel.text));
        }
    }

    /// <summary>
    /// Accept with flag 1, using the nickname saved when the popup opened.
    /// </summary>
    void ReqGuildAccept()
    {
        // ReqGuildJoinAccept ignores this call while another accept or refuse is pending.
        ReqGuildJoinAccept(UserDataManager.Instance.GetUserDBKey(), szSelectGuildMemberName, 1);
    }

    // 길드 거절.
    public void RefuseGuildMember(GameObject Btn)
    {
        // Refuse mirrors accept, with its own table texts.
        Guild_RequestListItemView tempScript = Btn.transform.parent.GetComponent<Guild_RequestListItemView>();
        if (tempScript != null)
        {
            szSelectGuildMemberName = tempScript.Label_MemberName.text;

            guildConfirmPopupView.Btn_OK.target = this.gameObject;
            // OK now calls ReqGuildRefuse instead.
            guildConfirmPopupView.Btn_OK.functionName = "ReqGuildRefuse";

            guildConfirmPopupView.OnGuildConfirmView(TableManager.GetETCString(350003121),
                                                      TableManager.GetETCString(350003122),
                                                      string.Empty, tempScript.Label_MemberName.text, int.Parse(tempScript.Label_MemberLevel.text));
        }
    }

    /// <summary>
    /// Refuse with flag 0 for the saved nickname.
    /// </summary>
    void ReqGuildRefuse()
    {
        ReqGuildJoinAccept(UserDataManager.Instance.GetUserDBKey(), szSelectGuildMemberName, 0);
    }

    // 길드 직책 변경.
    public void ChangeGuildMemberType(GameObject Btn)
    {
        // The pressed button carries BtnIndex: 1 picks master, 2 elder and 3 member; any other
        // index keeps NextMemberType from the previous call.
        ButtonObjectController tempScript = Btn.GetComponent<ButtonObjectController>();
        // Without the grade window nothing happens.
        if (tempScript != null && _ChangeMemberClassWindowView != null)
        {
            // The current grade is taken from the cached user with the selected nickname; with no
            // match, NowMemberType keeps its earlier value.
            foreach (WD_GuildStruct.GuildUserInfo elementVector in GuildManager.Instance.MyGuildUserList.elementVector)
            {
                // Matching is by SelectUserNick, set when the member menu opened.
                if (elementVector.m_szUserNick == SelectUserNick )
                {
                    NowMemberType = elementVector.m_eGuilderGrade;
                }
            }

            // Only indexes 1 to 3 change the target grade.
            switch (tempScript.BtnIndex)
            {
                case 1: NextMemberType = WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER; break;
                case 2: NextMemberType = WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER; break;
                case 3: NextMemberType = WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER; break;
            }

            // 부마스터를 추가하려 할 때.
            if (NextMemberType == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER)
            {
                // Promotion to elder is refused once the elder count reaches the table limit. With
                // a limit of 2 and 2 elders the notice shows, and the count includes the selected
                // member if already an elder.
                int ElderCount = 0;
                // Every cached user is counted, whatever their join state.
                foreach (WD_GuildStruct.GuildUserInfo elementVector in GuildManager.Instance.MyGuildUserList.elementVector)
                {
                    if (elementVector.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER)
                    {
                        ++ElderCount;
                    }
                }

                // 부길마 최대 인원 초과시.
                if (ElderCount >=  TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_ELDER_LIMIT).GlobalTypeValue)
                {
                    // At the limit, a notice appears and the window does not open.
                    TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002085));
                    return;
                }
            }

            // The window shows current and target grade; the request is sent later through
            // DoGuildMemberClass.
            _ChangeMemberClassWindowView.SettingView(NowMemberType, NextMemberType);
            _ChangeMemberClassWindowView.Open();
        }
    }

    // 길드 길드원 승급 요청.
    public void DoGuildMemberClass()
    {
        // Sends NextMemberType for SelectUserNick.
        ReqChangeUserType(UserDataManager.Instance.GetUserDBKey(), SelectUserNick, NextMemberType);
    }

    // 길드 강제 추방.
    public void KickOutGuildMember(GameObject Btn)
    {
        // 확인 메세지 표시.
        OpenKickOutWindow();
    }

    /// <summary>
    /// Opens the kick confirmation for the selected member, if the window is assigned.
    /// </summary>
    public void OpenKickOutWindow()
    {
        if (_GuildMemberKickOutWindowView != null)
        {
            // The window shows the nickname of the selected member.
            _GuildMemberKickOutWindowView.SettingView(SelectUserNick);
            _GuildMemberKickOutWindowView.Open();
        }
    }

    // 길드 추방.
    public void DoKickOut()
    {
        // An empty selection sends nothing.
        if (SelectUserNick == string.Empty) { return; }

        // The kick request names the selected member.
        ReqKickOutUser(UserDataManager.Instance.GetUserDBKey(), SelectUserNick);
    }

    // 길드 보상 수령.
    public void GetTopGuildReward()
    {
        // Requests the ranking reward for the player's guild.
        ReqTopGuildReward();
    }

	/// <summary>
	/// Starts the message refresh through the view controller.
	/// </summary>
	public void RefreshGuildMsgListFirst()
	{
		TownMaster.Instance._GuildViewController.StartRefreshMsgList();
	}

    /// <summary>
    /// Same as RefreshGuildMsgListFirst, but guarded against a missing controller.
    /// </summary>
    public void RefreshGuildMsgList()
    {
        // Without the controller no refresh happens.
        if (TownMaster.Instance._GuildViewController != null)
        {
            TownMaster.Instance._GuildViewController.StartRefreshMsgList();
        }
    }

    /// <summary>
    /// Calls StartRefreshMemberList and then asks the server for the member list through the
    /// controller.
    /// </summary>
    public void RefreshGuildMemberList()
    {
        if (TownMaster.Instance._GuildViewController != null)
        {
            // Called before the member list request.
            TownMaster.Instance._GuildViewController.StartRefreshMemberList();
            
            // The list request itself is sent by the controller.
            TownMaster.Instance._GuildViewController.ReqGuildUserList();
        }
    }

    //새로고침버튼전용.
    public void EnableRefreshButton(ref UIImageButton Btn, string FuncName)
    {
        // Re-enables a refresh button and points its UIButtonMessage back at FuncName, so presses
        // reach that method again.
        Btn.enabled = true;
        Btn.isEnabled = true;
        // The message component and the target sprite are both optional.
        UIButtonMessage TempBtn = Btn.GetComponent<UIButtonMessage>();
        UISprite TempSpr = Btn.target;
        if (TempBtn != null)
        {
            // Restoring the function name undoes DisableRefreshButton, which empties it.
            TempBtn.functionName = FuncName;
        }

        if (TempSpr != null)
        {
           TempSpr.color = new Color(1, 1, 1, 1);
        }
    }

    //새로고침버튼전용.
	public void DisableRefreshButton(ref UIImageButton Btn)
    {
        // Disables a refresh button by emptying the message's function name, dimming its sprite
        // and turning off the button itself.
        UIButtonMessage TempBtn = Btn.GetComponent<UIButtonMessage>();
        UISprite TempSpr = Btn.target;
        if (TempBtn != null)
        {
            // With an empty function name a press has no method to call.
            TempBtn.functionName = string.Empty;
        }

        if (TempSpr != null)
        {
            // The sprite is dimmed to 30 percent gray.
            TempSpr.color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }

        // Disabled last, after the message and sprite changes.
        Btn.isEnabled = false;
        Btn.enabled = false;
    }

	/// <summary>
	/// Greys out and disables the board write button, if it exists.
	/// </summary>
	public void LockMsgBtn()
	{
		if( Btn_GuildWriteMsg != null )
		{
			// Both the component and NGUI's enabled state are turned off.
			Btn_GuildWriteMsg.enabled = false;
			Btn_GuildWriteMsg.isEnabled = false;
			Btn_GuildWriteMsg.target.color = new Color32(130, 130, 130, 255);
		}
	}

	/// <summary>
	/// Restores the write button with full white color.
	/// </summary>
	public void UnLockMsgBtn()
	{
		if( Btn_GuildWriteMsg != null )
		{
			Btn_GuildWriteMsg.enabled = true;
			Btn_GuildWriteMsg.isEnabled = true;
			Btn_GuildWriteMsg.target.color = new Color(1, 1, 1, 1);
		}
	}

    /// <summary>
    /// Coroutine that locks message refresh, board writing and the recruit button for the table
    /// board refresh time plus ClientDelayTime, for example 30 + 2 = 32 seconds, and then unlocks
    /// them.
    /// </summary>
    IEnumerator RefreshBtnControll_Msg()
    {
        // If any of the three buttons is missing, it only waits and leaves IsMsgRefreshOk
        // unchanged.
        if (Btn_GuildMsgReflesh != null && Btn_GuildWantSoldier != null && Btn_GuildWriteMsg != null)
        {
			// While this is false, SelectGuildSurportMenu skips its refresh.
			TownMaster.Instance._GuildViewController.IsMsgRefreshOk = false;
            DisableRefreshButton(ref Btn_GuildMsgReflesh);
            DisableRefreshButton(ref Btn_GuildWriteMsg);

            // The recruit button is turned off directly rather than through DisableRefreshButton.
            Btn_GuildWantSoldier.isEnabled = false;
            Btn_GuildWantSoldier.enabled = false;

            // The wait uses scaled time, the table interval plus the client delay.
            yield return new WaitForSeconds((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_REFRESHTIME).GlobalTypeValue + ClientDelayTime);

			// The flag is set back before the buttons return.
			TownMaster.Instance._GuildViewController.IsMsgRefreshOk = true;
            EnableRefreshButton(ref Btn_GuildMsgReflesh, "RefreshGuildMsgList");
            EnableRefreshButton(ref Btn_GuildWriteMsg, "WriteGuildBoard");

            Btn_GuildWantSoldier.isEnabled = true;
            Btn_GuildWantSoldier.enabled = true;
        }
        else
        {
            // The wait still runs without the buttons, so the coroutine lasts as long either way.
            yield return new WaitForSeconds((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDBOARD_REFRESHTIME).GlobalTypeValue + ClientDelayTime);
        }
    }

    /// <summary>
    /// Coroutine that locks both member refresh buttons for the table member refresh time plus
    /// ClientDelayTime.
    /// </summary>
    IEnumerator RefreshBtnControll_Member()
    {
        // Both buttons must exist for the lock to apply.
        if (Btn_GuildMemberReflesh != null && Btn_GuildApplyReflesh != null)
        {
            DisableRefreshButton(ref Btn_GuildMemberReflesh);
            DisableRefreshButton(ref Btn_GuildApplyReflesh);

            // Wait is the table member refresh time plus the client delay.
            yield return new WaitForSeconds((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_MEMBERS_REFRESHTIME).GlobalTypeValue + ClientDelayTime);

            // Both buttons call RefreshGuildMemberList again afterward.
            EnableRefreshButton(ref Btn_GuildMemberReflesh, "RefreshGuildMemberList");
            EnableRefreshButton(ref Btn_GuildApplyReflesh, "RefreshGuildMemberList");
        }
        else
        {
            // Without the buttons it only waits.
            yield return new WaitForSeconds((float)TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILD_MEMBERS_REFRESHTIME).GlobalTypeValue + ClientDelayTime);
        }
    }


    // 길드 쪽지 접근 제한 창 처리.
    public void OpenGuildNoticeEditWindow()
    {
        // Shows the notice edit window with a back-button close registered, if the window exists.
        if (Obj_GuildNoticeEditWindow != null)
        {
            Obj_GuildNoticeEditWindow.SetActive(true);

            // Registers CloseGuildNoticeEditWindow by name.
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildNoticeEditWindow", null);
        }
    }

    // 길드 쪽지 접근 제한 창 처리.
    public void CloseGuildNoticeEditWindow()
    {
        // Also called by ViewInit and after the notice is acknowledged.
        if (Obj_GuildNoticeEditWindow != null)
        {
            Obj_GuildNoticeEditWindow.SetActive(false);
        }
    }

    // 길드 소개 접근 제한 창 처리.
    public void OpenGuildIntroduceEditWindow()
    {
        // Introduce edit window, handled like the notice window.
        if (Obj_GuildIntroduceEditWindow != null)
        {
            Obj_GuildIntroduceEditWindow.SetActive(true);

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildIntroduceEditWindow", null);
        }
    }

    // 길드 소개 접근 제한 창 처리.
    public void CloseGuildIntroduceEditWindow()
    {
        // Closed by ViewInit and after the introduce is acknowledged.
        if (Obj_GuildIntroduceEditWindow != null)
        {
            Obj_GuildIntroduceEditWindow.SetActive(false);
        }
    }

    // 길드 마스터 권한 창.
    public void OpenMasterOnlyWindow()
    {
        // Master-only window with a back-button close registered.
        if (Obj_GuildMasterOnlyWindow != null)
        {
            Obj_GuildMasterOnlyWindow.SetActive(true);

            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseMasterOnlyWindow", null);
        }
    }

    // 길드 마스터 권한 창.
    public void CloseMasterOnlyWindow()
    {
        // Hides the master-only window if it exists.
        if (Obj_GuildMasterOnlyWindow != null)
        {
            Obj_GuildMasterOnlyWindow.SetActive(false);
        }
    }

    // 길드 전쟁 입장 메뉴(탭).
    public void OpenGuildWarMenu()
    {
		if (NFreeSDKManager.Instance.Conf.guildwar_yn)
		{
			// With guild war enabled, the panels are reset and the war panel is shown without the
			// info bar or member menu.
			ViewInitSmart();
			GuildMemberMenuBaseObj.SetActive(false);
			_Guild_InfoDataView.gameObject.SetActive(false);

			if( Obj_BottomComment != null )
			{
				Obj_BottomComment.SetActive(false);
			}

			GuildWarObj.SetActive(true);
			GuildWarTap.isChecked = true;
			// The war view is initialized and its camp view closed each time the tab opens.
			_Guild_GuildWar.InitGuildWar();
			_Guild_GuildWar.CloseGuildCamp();

			// The war guide shows once, guarded by a stored flag set to 1 right after.
			if( GlobalData.Instance.m_PlayerPrefs_GuildGuideWar == 0 )
			{
				_Guild_GuildWar.OpenGuildWarGuide();
				GlobalData.Instance.m_PlayerPrefs_GuildGuideWar = 1;
			}
		}
		else
		{
			// With guild war disabled, only a notice.
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
		}
    }

    // 길드 전쟁 입장 메뉴(탭) - 직행 기능.
    public void OpenGuildWarMenuDirect()
    {
		// Same as OpenGuildWarMenu, but the war view uses InitGuildWarDirect.
		if (NFreeSDKManager.Instance.Conf.guildwar_yn)
		{
			ViewInitSmart();
			GuildMemberMenuBaseObj.SetActive(false);
			_Guild_InfoDataView.gameObject.SetActive(false);

			if( Obj_BottomComment != null )
			{
				Obj_BottomComment.SetActive(false);
			}

			GuildWarObj.SetActive(true);
			GuildWarTap.isChecked = true;
			// The direct variant differs only in this init call.
			_Guild_GuildWar.InitGuildWarDirect();
			_Guild_GuildWar.CloseGuildCamp();

			if( GlobalData.Instance.m_PlayerPrefs_GuildGuideWar == 0 )
			{
				_Guild_GuildWar.OpenGuildWarGuide();
				GlobalData.Instance.m_PlayerPrefs_GuildGuideWar = 1;
			}
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
		}
    }

    // 길드 명예의 상점(탭).
    public void OpenHonorShopGuildMenu()
    {
		// Honor shop tab, available only while guild war is enabled.
		if (NFreeSDKManager.Instance.Conf.guildwar_yn)
		{
			// Resets the panels before showing the shop.
			ViewInitSmart();

			Spr_MemberScrollBack.enabled = false;
			Spr_SurportScrollBack.enabled = false;

			GuildMemberMenuBaseObj.SetActive(false);
			_Guild_InfoDataView.gameObject.SetActive(false);
			Obj_BottomComment.SetActive(false);

			GuildHonorShopObj.SetActive(true);
			HonorShopGuildTap.isChecked = true;
			// The shop list is rebuilt each time the tab opens.
			SettingGuildHonorShopList();

			// The shop guide shows once, with a stored flag.
			if( GlobalData.Instance.m_PlayerPrefs_GuildGuideHonorShop == 0 )
			{
				_Guild_HonorShopView.OpenGuildHonorShopGuide();
				GlobalData.Instance.m_PlayerPrefs_GuildGuideHonorShop = 1;
			}
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
		}
    }

    // 정보 출력 창 전부 가리기.
    public void CloseGuildWarResultPopup()
    {
        // Hides the win, lose and draw popups together.
        Obj_GuildWarResultWin.SetActive(false);
        Obj_GuildWarResultLose.SetActive(false);
        Obj_GuildWarResultDraw.SetActive(false);
    }

    // 친구 추가 확인창.
    public void AddFriendConfirm(GameObject obj)
    {
        // The member row script is on the pressed button's parent; without it no popup opens.
        Guild_MemberListItemView tempScript = obj.transform.parent.GetComponent<Guild_MemberListItemView>();
        if (tempScript != null)
        {
            // OK goes to the controller's AddFriend method instead of this view.
            guildConfirmPopupView.Btn_OK.target = TownMaster.Instance._GuildViewController.gameObject;
            guildConfirmPopupView.Btn_OK.functionName = "AddFriend";
            // The popup keeps the pressed button and the target's keys for the controller to use.
            guildConfirmPopupView.Btn_AddFriend = obj;
            guildConfirmPopupView.FriendSeq = tempScript.FriendSeq;
            guildConfirmPopupView.FriendServerSeq = tempScript.FriendServerSeq;
            // The popup shows table texts with the member's nickname and level.
            guildConfirmPopupView.OnGuildConfirmView(TableManager.GetETCString(350001757),
                                                      TableManager.GetETCString(350001243),
                                                      TableManager.GetETCString(350001244), tempScript._GuildUserInfo.m_szUserNick, tempScript._GuildUserInfo.m_nLevel);
        }
    }

    // 서버 전송.
    public void ReqDestoryGuild(long UserDBKey)
    {
        // All server requests here use the same three delegates: send, reply and error.
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        // The send delegate creates the request and passes recv_proc so the reply reaches
        // Post_Process.
        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_DESTROY_GUILD_REQ ReqMsg = WD_ProtocolGuild.CGS_DESTROY_GUILD_REQ.CreateInstance();

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        // The reply is told apart by its repository id string, ACK or NAK.
        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the board is reset, the guild socket connections are cleared, GuildManager
            // drops the guild, every popup closes and the guild UI is turned back on.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK")
            {
                WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK Msg = (WD_ProtocolGuild.GSC_DESTROY_GUILD_ACK)recv_packet;

                // The disband is logged before local state is cleared.
                PjwdLogUtility.Guild_Destroy();

				// BoardCount, the board grid and the board, chat and message caches are all
				// cleared, so a later guild starts from an empty board.
				TownMaster.Instance._GuildViewController.BoardCount = 0;
				DeleteList(Grid_BoardList);
				GuildManager.Instance.List_GuildBoard.Clear();
				GuildManager.Instance.List_GuildChatData.Clear();
				GuildManager.Instance.MyGuildMsgList.elementVector.Clear();

                // Guild socket connections are cleared before GuildManager destroys the guild
                // data.
                GuildSocket.Instance.ClearConnections(true);
                // After this, the cached guild data is gone.
                GuildManager.Instance.DestroyMyGuild();

                CloseGuildOutWindow();
                CloseGuildDestroyNotice();
                CloseGuildDestoryPopup();

                // Two back-button entries are removed.
                BackButtonManager.Instance.DeleteBackMessage();
                BackButtonManager.Instance.DeleteBackMessage();

                // 길드 탈퇴 시 UI 연출 추가.
                TownMaster.Instance._GuildViewController.UIOn();
            }
            // A NAK only shows the warning for its error code.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK")
            {
                WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK Msg = (WD_ProtocolGuild.GSC_DESTROY_GUILD_NAK)recv_packet;

                // The error code is looked up under the guild protocol name.
                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        // AsyncProcess runs the send and reply delegates built above.
        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Posts a board message over the guild socket; with no socket nothing happens and the typed
    /// text stays.
    /// </summary>
    public void ReqWriteGuildBoard(long UserDBKey, string Message)
    {
        // The socket must exist before anything is sent or cleared.
        if (GuildSocket.Instance != null)
        {
            // The text sent has already passed the slang filter.
            GuildSocket.Instance.SendChatToServer(Message);
            // The typed text is cleared only after sending.
            Label_GuildBoardText.text = string.Empty;
			if( Input_GuildMsg != null )
			{
				// Resetting IsFirstSelect means the next post requires selecting the input again.
				Input_GuildMsg.IsFirstSelect = false;
			}
			// The message list snaps back to its saved origin.
			RepositionMsgList();
			// Starts the view controller's board lock after posting.
			TownMaster.Instance._GuildViewController.StartGuildBoardMsgLock();
        }
    }

    public void OpenHonorShop()
    {
        // Shows only a table notice.
        TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
    }

    // 서버 전송.
    public void ReqSuggestList(long UserDBKey)
    {
        // Requests suggested guilds and shows them in the search grid.
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ ReqMsg = WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ.CreateInstance();

            // The search panel is shown as the request is sent, before the reply.
            GuildSearchObj.SetActive(true);
            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the suggestion list fills the shared search grid.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK")
            {
                WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK Msg = (WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK)recv_packet;

                GuildSearchObj.SetActive(true);
                // Rows are built from the reply's suggestion list.
                SettingSuggestGuildList(Msg.m_kSuggestList);
            }
            // A NAK shows only the warning.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK")
            {
                WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK Msg = (WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK)recv_packet;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        // Runs the request through AsyncSocket.
        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);

    }

    /// <summary>
    /// Requests the guild ranking. On ACK the cached ranking is replaced, the refresh timers are
    /// set and the rows are rebuilt.
    /// </summary>
    public void ReqGuildRankingList(long UserDBKey)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILD_RANK_REQ ReqMsg = WD_ProtocolGuild.CGS_GUILD_RANK_REQ.CreateInstance();

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // The reply's list becomes the new cached ranking.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_RANK_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_RANK_ACK Msg = (WD_ProtocolGuild.GSC_GUILD_RANK_ACK)recv_packet;

                // 랭킹 정보 갱신.
                GuildManager.Instance.MyGuildRankInfoList.elementVector.Clear();
                // The old list's entries are cleared and the reference then points to the reply's
                // list.
                GuildManager.Instance.MyGuildRankInfoList = Msg.m_kHighRankList;

                // A remaining time of 0 or less is replaced by 300 seconds; 120 stays 120.
                if (Msg.m_nRemainRankingSec <= 0)
                {
                    // 수치 정보 이상할 겨웅 300 설정.
                    TownMaster.Instance._GuildViewController.SettingRankingRefreshRemainTime(300, Msg.m_nRemainRewardSec);
                }
                else
                {
                    // Valid remaining times are passed through with the reward timer.
                    TownMaster.Instance._GuildViewController.SettingRankingRefreshRemainTime(Msg.m_nRemainRankingSec, Msg.m_nRemainRewardSec);
                }

                // Starts the controller's ranking refresh countdown.
                TownMaster.Instance._GuildViewController.OnRankingRefreshRemainTime();

                // 리스트 갱신 시키기.
                SettingGuildRankingList(Msg.m_kHighRankList, GuildManager.Instance.MyGuildDetailInfo);
            }
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_RANK_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_RANK_NAK Msg = (WD_ProtocolGuild.GSC_GUILD_RANK_NAK)recv_packet;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Searches a guild by name and shows the result as one row.
    /// </summary>
    public void ReqFindGuildList(long UserDBKey, string GuildName)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_FIND_GUILD_REQ ReqMsg = WD_ProtocolGuild.CGS_FIND_GUILD_REQ.CreateInstance();
            // The name is sent exactly as typed.
            ReqMsg.m_szGuildName = GuildName;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // A found guild becomes a single-entry rank list.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_FIND_GUILD_ACK")
            {
                // The found guild is shown as the one row of SettingFindGuildList.
                WD_ProtocolGuild.GSC_FIND_GUILD_ACK Msg = (WD_ProtocolGuild.GSC_FIND_GUILD_ACK)recv_packet;

                // Only name, rank, grade, emblem, points and member count are copied; other fields
                // of the new entry keep their defaults.
                WD_GuildStruct.GuildRankInfo FindGuild = new WD_GuildStruct.GuildRankInfo();
                FindGuild.m_szGuildName = Msg.m_kInfo.m_szGuildName;
                FindGuild.m_nRank = Msg.m_kInfo.m_nRank;
                FindGuild.m_nGrade = Msg.m_kInfo.m_nGrade;
                FindGuild.m_nEmblem = Msg.m_kInfo.m_nEmblem;
                FindGuild.m_nGuildPoint = Msg.m_kInfo.m_nGuildPoint;
                FindGuild.m_nCurUserCnt = Msg.m_kInfo.m_nCurUserCnt;

                WD_GuildStruct.GuildRankInfoList FindList = new WD_GuildStruct.GuildRankInfoList();
                FindList.elementVector.Add(FindGuild);
                // Replaces the shared search grid with this one row.
                SettingFindGuildList(FindList);

                // 스크롤 처리.
                Grid_SearchGuildList.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
            }
            // A NAK shows the warning, and the earlier rows stay.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_FIND_GUILD_NAK")
            {
                WD_ProtocolGuild.GSC_FIND_GUILD_NAK Msg = (WD_ProtocolGuild.GSC_FIND_GUILD_NAK)recv_packet;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    // 소켓으로 들어온 유저를 리스트에 출력.
    public void GuildMemberAdd(string NickName, short UserLevel, byte DBIndex, long Identity)
    {
        // Appends a joined member to GuildManager's cached users without touching any row.
        WD_GuildStruct.GuildUserInfo NewMember = new WD_GuildStruct.GuildUserInfo();

        NewMember.m_byDBIndex = DBIndex;
        NewMember.m_nIdentity = Identity;
        // An elapsed time of 0 means the member shows as "now" once rows are rebuilt.
        NewMember.m_nLoginElapsedSec = 0;
        // The new member starts as joined with the plain member grade.
        NewMember.m_eJoinState = WD_Define.GUILD_JOIN_STATE.GJS_JOINED;
        NewMember.m_eGuilderGrade = WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER;
        NewMember.m_szUserNick = NickName;
        NewMember.m_nLevel = UserLevel;

        // Only the cache changes here.
        GuildManager.Instance.MyGuildUserList.elementVector.Add(NewMember);
    }

    /// <summary>
    /// Handles a join pushed over the socket: marks the member joined, refreshes the counts and
    /// points on the info bar, and removes the applicant entry, badge count and row.
    /// </summary>
    public void GuildMemberAddUpdate(string NickName)
    {
        // JoinMyGuildMember updates the cached user first, so the counts below include the new
        // member.
        GuildManager.Instance.JoinMyGuildMember(NickName);
        // Counts are refreshed from GuildManager.
        _Guild_InfoDataView.Label_NowMember.text = GuildManager.Instance.GetGuildNowMemberCount().ToString();
        _Guild_InfoDataView.Label_MaxMember.text = GuildManager.Instance.GetGuildMaxMemberCount().ToString();

        if (NFreeSDKManager.Instance.Conf.guildwar_yn)
        {
            _Guild_InfoDataView.Label_NowGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();
        }
        else
        {
            _Guild_InfoDataView.Label_NowGP.text = "-";
        }
        // 리스트 정리.
        foreach (Guild_RequestListItemView elementVector in List_RequestList)
        {
            // The applicant entry is matched by label nickname.
            if (elementVector.Label_MemberName.text == NickName)
            {
                // Stops right after removal, since continuing the foreach would throw once the
                // list changed.
                List_RequestList.Remove(elementVector);
                break;
            }
        }

        // Here the badge count comes from List_RequestList.
        if (List_RequestList.Count > 0)
        {
            NewObj.SetActive(true);
            Label_NewCount.text = List_RequestList.Count.ToString();
        }
        else
        {
            NewObj.SetActive(false);
        }

        if (Grid_RequestList != null)
        {
            // Finds the applicant row by nickname and destroys it.
            Transform[] childList = new Transform[Grid_RequestList.transform.childCount];
            for (int i = 0; i < Grid_RequestList.transform.childCount; ++i)
            {
                childList[i] = Grid_RequestList.transform.GetChild(i);

                Guild_RequestListItemView tempScript = childList[i].GetComponent<Guild_RequestListItemView>();
                if (tempScript != null && tempScript.Label_MemberName.text == NickName)
                {
                    // Destroyed at the end of the frame; the grid is asked to lay out again.
                    Destroy(childList[i].gameObject);
                    Grid_RequestList.repositionNow = true;
                    Grid_RequestList.Reposition();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sends an accept (Type 1) or refuse (Type 0) for an applicant. Refuse removes the applicant
    /// locally; accept moves them into the member list and broadcasts over the guild socket; a NAK
    /// reporting the applicant no longer waiting removes them too.
    /// </summary>
    public void ReqGuildJoinAccept(long UserDBKey, string NickName, byte Type)
    {
        // While a previous accept or refuse is pending, further calls are ignored.
        if( IsServerRequest ){ return; }

        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        // The guard is set only when the request is actually sent.
        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ ReqMsg = WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ.CreateInstance();

            ReqMsg.m_szTargetNick = NickName;
            ReqMsg.m_bAccept = Type;
            // Cleared again by ACK, NAK and error.
            IsServerRequest = true;
            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        // Both accept and refuse replies arrive as the same ACK type.
        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK")
            {
                WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK Msg = (WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_ACK)recv_packet;

                // The confirm popup closes first.
                guildConfirmPopupView.OffGuildConfirmView();

                // 거부되었을 시(즉시 해당 인원 삭제).
                if (Type == 0)
                {
                    // A refused applicant is removed from the cached users, the list and the grid.
                    GuildManager.Instance.RemoveMyGuildMember(NickName);
                    // Accept and refuse are logged through the same call, with its last argument
                    // differing.
                    PjwdLogUtility.Guild_AcceptJoin(GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, GuildManager.Instance.GetMyGuildDetailInfo().m_szName, NickName, true);

                    // 리스트 정리.
                    foreach (Guild_RequestListItemView elementVector in List_RequestList)
                    {
                        if (elementVector.Label_MemberName.text == NickName)
                        {
                            List_RequestList.Remove(elementVector);
                            break;
                        }
                    }

                    if (Grid_RequestList != null)
                    {
                        // Row removal by nickname, as in GuildMemberAddUpdate.
                        Transform[] childList = new Transform[Grid_RequestList.transform.childCount];
                        for (int i = 0; i < Grid_RequestList.transform.childCount; ++i)
                        {
                            childList[i] = Grid_RequestList.transform.GetChild(i);

                            Guild_RequestListItemView tempScript = childList[i].GetComponent<Guild_RequestListItemView>();
                            if (tempScript != null && tempScript.Label_MemberName.text == NickName)
                            {
                                Destroy(childList[i].gameObject);
                                Grid_RequestList.repositionNow = true;
                                Grid_RequestList.Reposition();
                                break;
                            }
                        }
                    }
                }
                // 허가되었을 시(서버로 정보 보냄).
                else if (Type == 1)
                {
                    // 서버로 정보 전송.
                    int _tempDbIndex = 0;
                    // Identity and level of the applicant are taken from the cache, defaulting to
                    // 0 and 1 if the nickname is missing.
                    short _tempLevel = 1;
                    foreach (WD_GuildStruct.GuildUserInfo elementVector in GuildManager.Instance.MyGuildUserList.elementVector)
                    {
                        if (elementVector.m_szUserNick == NickName)
                        {
                            // The long identity is cast to int, which keeps only its low 32 bits.
                            _tempDbIndex = (int)elementVector.m_nIdentity;
                            _tempLevel = elementVector.m_nLevel;
                        }
                    }

                    // 리스트 정리.
                    foreach (Guild_RequestListItemView elementVector in List_RequestList)
                    {
                        if (elementVector.Label_MemberName.text == NickName)
                        {
                            List_RequestList.Remove(elementVector);
                            break;
                        }
                    }

                    // The empty marker is updated here in the accept branch.
                    if (List_RequestList.Count == 0)
                    {
                        if (Obj_EmptyRequest != null) { Obj_EmptyRequest.SetActive(true); }
                    }
                    else 
                    {
                        if (Obj_EmptyRequest != null) { Obj_EmptyRequest.SetActive(false); }
                    }

                    if (Grid_RequestList != null)
                    {
                        Transform[] childList = new Transform[Grid_RequestList.transform.childCount];
                        for (int i = 0; i < Grid_RequestList.transform.childCount; ++i)
                        {
                            childList[i] = Grid_RequestList.transform.GetChild(i);
                            Guild_RequestListItemView tempScript = childList[i].GetComponent<Guild_RequestListItemView>();
                            if (tempScript != null && tempScript.Label_MemberName.text == NickName)
                            {
                                Destroy(childList[i].gameObject);
                                Grid_RequestList.repositionNow = true;
                                Grid_RequestList.Reposition();
                                break;
                            }
                        }
                    }

                    // JoinMyGuildMember runs before the rebuild, so the new member leaves the
                    // registering state and shows among members.
                    GuildManager.Instance.JoinMyGuildMember(NickName);
                    // Rebuilding the member list also drops the applicant from any member filter.
                    SettingGuildMemberList();
                    // The join is broadcast over the guild socket with identity, nickname and
                    // level.
                    GuildSocket.Instance.SendGuildAcceptToServer(_tempDbIndex, NickName, (short)_tempLevel);
                    PjwdLogUtility.Guild_AcceptJoin(GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, GuildManager.Instance.GetMyGuildDetailInfo().m_szName, NickName, false);
                }

                // The badge is refreshed after either branch.
                if (List_RequestList.Count > 0)
                {
                    NewObj.SetActive(true);
                    Label_NewCount.text = List_RequestList.Count.ToString();
                }
                else
                {
                    NewObj.SetActive(false);
                }
                // Cleared at the end of the ACK so another accept or refuse can be sent.
                IsServerRequest = false;
            }
            // On NAK the guard is released before the warning.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK")
            {
                WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK Msg = (WD_ProtocolGuild.GSC_ACCEPT_JOIN_GUILD_NAK)recv_packet;

                // Cleared before any other handling of the NAK.
                IsServerRequest = false;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");

                // The error code is matched by its enum name.
                if (((WD_ProtocolGuild.eNetResultGuild)Msg.m_wErrorCode).ToString() == "eFailure_NotJoinedGuild")
                {
                    // That applicant is removed from the cache, list, badge and grid.
                    GuildManager.Instance.RemoveMyGuildMember(NickName);

                    // 리스트 정리.
                    foreach (Guild_RequestListItemView elementVector in List_RequestList)
                    {
                        if (elementVector.Label_MemberName.text == NickName)
                        {
                            List_RequestList.Remove(elementVector);
                            break;
                        }
                    }

                    if (List_RequestList.Count > 0)
                    {
                        NewObj.SetActive(true);
                        Label_NewCount.text = List_RequestList.Count.ToString();
                    }
                    else
                    {
                        NewObj.SetActive(false);
                    }

                    // Row removal by nickname again.
                    if (Grid_RequestList != null)
                    {
                        Transform[] childList = new Transform[Grid_RequestList.transform.childCount];
                        for (int i = 0; i < Grid_RequestList.transform.childCount; ++i)
                        {
                            childList[i] = Grid_RequestList.transform.GetChild(i);

                            Guild_RequestListItemView tempScript = childList[i].GetComponent<Guild_RequestListItemView>();
                            if (tempScript != null && tempScript.Label_MemberName.text == NickName)
                            {
                                Destroy(childList[i].gameObject);
                                Grid_RequestList.repositionNow = true;
                                Grid_RequestList.Reposition();
                                break;
                            }
                        }
                    }
                }
            }
        };

        // A socket error also releases the guard, so it does not stay set.
        Error_Process = delegate (Exception error)
        {
            IsServerRequest = false;
        };

        // The request goes through AsyncSocket.
        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    // 소켓 전송.
    public void ReqGuildOutNTF()
    {
        // Tells the guild socket that the player left, if the socket exists.
        if (GuildSocket.Instance != null)
        {
            GuildSocket.Instance.SendGuildOutToServer();
        }
    }

    /// <summary>
    /// Leaves the guild. On ACK it notifies the guild socket, logs the leave, lets GuildManager
    /// drop the membership, closes the popups and returns to the main town view.
    /// </summary>
    public void ReqGuildOut(long UserDBKey)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILD_OUT_REQ ReqMsg = WD_ProtocolGuild.CGS_GUILD_OUT_REQ.CreateInstance();

            ReqMsg.m_byType = 1;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK, local state follows the server.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_OUT_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_OUT_ACK Msg = (WD_ProtocolGuild.GSC_GUILD_OUT_ACK)recv_packet;

                // The socket notice and the log both run before GuildManager.GuildOut is called,
                // while the guild identity and name are still cached.
                ReqGuildOutNTF();

                // The log reads identity and name from the cached guild details.
                PjwdLogUtility.Guild_Leave(GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, GuildManager.Instance.GetMyGuildDetailInfo().m_szName, "1");

                // GuildManager drops the membership after the log.
                GuildManager.Instance.GuildOut();
                CloseGuildOutWindow();
                CloseGuildDestroyNotice();
                CloseGuildDestoryPopup();

                // 길탈퇴 후 길드 길드 연맹으로 점프.
                TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Main, false);
            }
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_OUT_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_OUT_NAK Msg = (WD_ProtocolGuild.GSC_GUILD_OUT_NAK)recv_packet;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Sends a new introduce. The stored value and label change only on ACK; a NAK puts input and
    /// label back to the stored introduce.
    /// </summary>
    public void ReqEditIntroduce(long UserDBKey, string Msg)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILD_INTRODUCE_REQ ReqMsg = WD_ProtocolGuild.CGS_GUILD_INTRODUCE_REQ.CreateInstance();
            ReqMsg.m_szIntroduce = Msg;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the sent text becomes the stored introduce.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK AckMsg = (WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK)recv_packet;

                // The stored value is the filtered text captured by the delegate.
                GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce = Msg;
                Label_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
				CloseGuildIntroduceEditWindow();
            }
            // A NAK restores the old text before the warning.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK NakMsg = (WD_ProtocolGuild.GSC_GUILD_INTRODUCE_NAK)recv_packet;

				// Input and label show the stored introduce again.
				Input_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
				Label_GuildIntroduce.text = GuildManager.Instance.MyGuildDetailInfo.m_szIntroduce;
                TownMaster.Instance.DetectTownWarnning(NakMsg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Notice edit, with the same ACK and NAK handling as the introduce.
    /// </summary>
    public void ReqEditNotice(long UserDBKey, string Msg)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ ReqMsg = WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ.CreateInstance();
            ReqMsg.m_szMessage = Msg;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK")
            {

                WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK AckMsg = (WD_ProtocolGuild.GSC_WRITE_NOTICE_ACK)recv_packet;

                // The stored notice becomes the filtered text that was sent.
                GuildManager.Instance.MyGuildDetailInfo.m_szNotice = Msg;
                Label_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
				CloseGuildNoticeEditWindow();
            }
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK")
            {
                WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK NakMsg = (WD_ProtocolGuild.GSC_WRITE_NOTICE_NAK)recv_packet;
				// On NAK the stored notice is shown again.
				Input_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
				Label_GuildNotice.text = GuildManager.Instance.MyGuildDetailInfo.m_szNotice;
                TownMaster.Instance.DetectTownWarnning(NakMsg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Changes a member's grade. On ACK the old and new grade names are logged, the cache is
    /// updated, a master handover also makes the player a plain member, and the rows and menus are
    /// refreshed.
    /// </summary>
    public void ReqChangeUserType(long UserDBKey, string NickName, WD_Define.GUILDER_GRADE_TYPE Type)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ ReqMsg = WD_ProtocolGuild.CGS_CHANGE_GUILD_USER_CLASS_REQ.CreateInstance();

            ReqMsg.m_szTargetNick = NickName;
            ReqMsg.m_eGuilderGrade = Type;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the cache follows the server.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK")
            {
                WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK Msg = (WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK)recv_packet;

                // "0" is logged for the old grade if the nickname is not cached.
                string BeforeGrade = "0";
                string AfterGrade = "0";
                // The old grade is read before it is overwritten below.
                foreach (WD_GuildStruct.GuildUserInfo elementVector in GuildManager.Instance.MyGuildUserList.elementVector)
                {
                    if (elementVector.m_szUserNick == NickName)
                    {
                        BeforeGrade = elementVector.m_eGuilderGrade.ToString();
                    }
                }

                // The new grade is logged by its enum name.
                AfterGrade = Type.ToString();
                PjwdLogUtility.Guild_MemberGrade(NickName, BeforeGrade, AfterGrade);

                // Every cached user with this nickname gets the new grade.
                foreach (WD_GuildStruct.GuildUserInfo elementVector in GuildManager.Instance.MyGuildUserList.elementVector)
                {
                    if (elementVector.m_szUserNick == NickName)
                    {
                        elementVector.m_eGuilderGrade = Type;
                    }
                }

                // 마스터 유저를 바꾼경우 기존 마스터 유저를 변경한다.
                if (Type == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
                {
                    // Handing over mastership updates the master name in the details and on the
                    // info bar.
                    GuildManager.Instance.MyGuildDetailInfo.m_szMasterNick = NickName;
                    _Guild_InfoDataView.Label_GuildMasterName.text = NickName;

                    // The player's own cached grade is then set to plain member.
                    foreach (WD_GuildStruct.GuildUserInfo elementVector in GuildManager.Instance.MyGuildUserList.elementVector)
                    {
                        if (elementVector.m_szUserNick == UserDataManager.Instance.GetMyNick() )
                        {
                            elementVector.m_eGuilderGrade = WD_Define.GUILDER_GRADE_TYPE.GGT_GUILDER;
                        }
                    }

                    // Grade badges on the info bar follow the player's new grade.
                    UpdateGuildInfoData();
                }

                // Rows are restyled in place, and the menu then re-applies tab visibility for the
                // player's new grade.
                UpdateGuildMemberList();
                // A player who is no longer master or elder loses the applicant tab here.
                OpenGuildMemberMenu();
                // The member menu of the view controller closes.
                TownMaster.Instance._GuildViewController.CloseGuildMemberMenu();
                
                if (_ChangeMemberClassWindowView != null)
                {
                    _ChangeMemberClassWindowView.Close();
                }

                // Success notice.
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001503));
            }
            // A NAK shows only the warning.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK")
            {
                WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK Msg = (WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_NAK)recv_packet;
                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Sends the kick over the guild socket using only the kicked member's identity.
    /// </summary>
    public void ReqGuildKickNTF(long UserDBKey, long GuildIdentity, long KickUserIdentity)
    {
        if (GuildSocket.Instance != null)
        {
            // Only this identity reaches the socket.
            GuildSocket.Instance.SendGuildKickToServer(KickUserIdentity);
        }
    }

    /// <summary>
    /// Kicks a member. On ACK the row is removed, the points label refreshed, windows closed, the
    /// kick logged and broadcast, and the member removed from the cache.
    /// </summary>
    public void ReqKickOutUser(long UserDBKey, string NickName)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ ReqMsg = WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ.CreateInstance();

            ReqMsg.m_szTargetNick = NickName;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the local view follows the kick.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK")
            {
                WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK Msg = (WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK)recv_packet;

                // Success notice before the cleanup.
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001504));

                // 수동으로 멤버 제거.
                RemoveGuildMemberList(NickName);
                // Guild points shown only while guild war is enabled.
                if (NFreeSDKManager.Instance.Conf.guildwar_yn)
                {
                    _Guild_InfoDataView.Label_NowGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();
                }
                else
                {
                    _Guild_InfoDataView.Label_NowGP.text = "-";
                }

                // The member menu and kick window close.
                TownMaster.Instance._GuildViewController.CloseGuildMemberMenu();
                _GuildMemberKickOutWindowView.Close();

                // The log reads the cached guild details.
                PjwdLogUtility.Guild_KickOut(GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, GuildManager.Instance.GetMyGuildDetailInfo().m_szName, NickName);

                // The identity is looked up before RemoveMyGuildMember, since after removal the
                // nickname could no longer be found; 0 is used if it is missing.
                long TempKickGuildIdentity = 0;
                for (int i = 0; i < GuildManager.Instance.MyGuildUserList.elementVector.Count; i++ )
                {
                    if(NickName == GuildManager.Instance.MyGuildUserList.elementVector[i].m_szUserNick)
                    {
                        TempKickGuildIdentity = GuildManager.Instance.MyGuildUserList.elementVector[i].m_nIdentity;
                    }
                }

                // The socket broadcast uses that identity.
                ReqGuildKickNTF(UserDataManager.Instance.GetUserDBKey(), GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, TempKickGuildIdentity);
                // The member is removed from the cache last.
                GuildManager.Instance.RemoveMyGuildMember(NickName);
            }
            // A NAK shows only the warning.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK")
            {
                WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK Msg = (WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_NAK)recv_packet;
                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Broadcasts a new support request over the guild socket.
    /// </summary>
    public void ReqWantSoldierNTF(int MsgIdentity, int CurCount, int MaxCount)
    {
        if (GuildSocket.Instance != null)
        {
            if (GuildManager.Instance != null)
            {
                // Counts are cast to byte, keeping the low 8 bits, so 300 would go out as 44.
                GuildSocket.Instance.SendGuildSoldierWantToServer(MsgIdentity, UserDataManager.Instance.GetMyNick(), (byte)CurCount, (byte)MaxCount);
            }
        }
    }

    /// <summary>
    /// Posts a support request. On ACK it refreshes the message list, restarts the request timer,
    /// totals the population of support soldiers the player already holds and broadcasts the
    /// request with that total.
    /// </summary>
    public void ReqWantSoldier()
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ ReqMsg = WD_ProtocolGuild.CGS_WRITE_UNIT_BOARD_REQ.CreateInstance();

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the server has stored the request.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK")
            {
                WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK Msg = (WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_ACK)recv_packet;

                // The message list refresh goes through the view controller.
                RefreshGuildMsgList();

                if (GuildTimeController.Instance != null)
                {
                    // The cooldown is restarted through GuildTimeController with 0.
                    GuildTimeController.Instance.StartRequestSoldierSurpport(0);
                }

                // 보유중, 스톡중인 길드 지원병 UNIT INDEX COUNT, 인구수.
                int CalSoldierPop = 0;
                // Population held is the sum of each unit's population at level 1 times its count;
                // 3 units of population 2 plus 1 of population 4 gives 10.
                for (int i = 0; i < UserDataManager.Instance.MyGuildSoldierList.elementVector.Count; i++)
                {
                    // Population is read at refinement level 1 for every unit.
                    int GivePop = TableManager.GetSoldierBase(UserDataManager.Instance.MyGuildSoldierList.elementVector[i].m_nUnitIndex, 1).Population;
                    // Each entry adds population times count.
                    CalSoldierPop += GivePop * UserDataManager.Instance.MyGuildSoldierList.elementVector[i].m_nCount;
                }

                // 소켓으로 주문 내용 전달.
                ReqWantSoldierNTF(Msg.m_nMsgSeq, CalSoldierPop, UserDataManager.Instance.GetGuildSurportSoldierMaxCount());
                // The support list snaps back to its saved origin.
                RepositionSoldierWantList();
            }
            // A NAK shows only the warning.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK")
            {
                WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK Msg = (WD_ProtocolGuild.GSC_WRITE_UNIT_BOARD_NAK)recv_packet;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Broadcasts a soldier delivery over the guild socket; all counts are cast to byte.
    /// </summary>
    public void ReqSendSoldierNTF(int MsgIdentity, string UserName, int CurCount, int MaxCount, int UserGuildPoint)
    {
        if (GuildSocket.Instance != null)
        {
            if (GuildManager.Instance != null)
            {
                // Byte casts keep the low 8 bits of each value.
                GuildSocket.Instance.SendGuildSoldierSendToServer(MsgIdentity, UserName, (byte)CurCount, (byte)MaxCount, (byte)UserGuildPoint);
            }
        }
    }

    /// <summary>
    /// Sends queued soldiers to a support request. On ACK it updates honor and counts, clears the
    /// queue, reduces the player's soldiers, broadcasts and logs; on NAK it reloads the messages
    /// and closes the send window.
    /// </summary>
    public void ReqSendSoldier(int MsgSeq, WD_GuildStruct.GuildSupportUnitList SendSoldierList)
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            // The request names the target message and carries the unit list.
            WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ ReqMsg = WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ.CreateInstance();
            ReqMsg.m_nMsgSeq = MsgSeq;
            ReqMsg.m_kList = SendSoldierList;

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the old honor total is kept only for the log below.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK")
            {
                WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK Msg = (WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK)recv_packet;

                // 로그용 기존 명예 수치.
                int OldHonor = UserDataManager.Instance.GetUserData().m_nHonorPoint;

                // 저장해둔 명예 수치 갱신.
                UserDataManager.Instance.SetHonor(Msg.m_nTotHonorPoint);

                // UI에 표시하는 명예 수치 갱신.
                Label_GuildHonorPoint.text = TownMaster.Instance.NumberFormatConverter(Msg.m_nTotHonorPoint);

                // The confirm popup closes before the counts change.
                CloseSendSoldierPopup();

				// GuildManager's copy of the request is updated first, then the rows here.
				GuildManager.Instance.UpdateUnitMsgCount(MsgSeq,Msg.m_wCurCount,Msg.m_wMaxCount, true);
				// The rows show the new counts and may hide the support button.
				UpdateUnitMsgCount(MsgSeq,Msg.m_wCurCount,Msg.m_wMaxCount);

				// The send queue is emptied.
				TownMaster.Instance._GuildViewController._Guild_SendSoldierView.ClearSendSoldierList();
                // Guild points shown only while guild war is enabled.
                if (NFreeSDKManager.Instance.Conf.guildwar_yn)
                {
                    _Guild_InfoDataView.Label_NowGP.text = GuildManager.Instance.MyGuildDetailInfo.m_nGuildPoint.ToString();
                }
                else
                {
                    _Guild_InfoDataView.Label_NowGP.text = "-";
                }
                // Soldier buildings are refreshed once the soldiers are gone.
                TownMaster.Instance.UpdateProductSoldierBuilding();
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002058));

                // 내 닉네임.
                string TempNickNameString = string.Empty;
                // The author of the target request is looked up for the log; it stays empty if the
                // message is not cached.
                foreach (WD_GuildStruct.GuildMsg elementVector in GuildManager.Instance.MyGuildMsgList.elementVector)
                {
                    if (elementVector.m_nMsgSeq == MsgSeq)
                    {
                        TempNickNameString = elementVector.m_szAuthor;
                    }
                }

                // 기존 보유량 차감.
                foreach (WD_GuildStruct.GuildSupportUnitInfo elementVector in SendSoldierList.elementVector)
                {
                    // Each sent unit is deducted from the player's soldiers.
                    UserDataManager.Instance.DecreaseSoldierCount(elementVector.m_nUnitIndex, (short)elementVector.m_nUnitCount);
                }

                // The broadcast uses the server's counts and a point value of 0.
                ReqSendSoldierNTF(MsgSeq, UserDataManager.Instance.GetMyNick(), Msg.m_wCurCount, Msg.m_wMaxCount, 0);

                // 로그 삽입 전 임시 메모리 처리.
                List<int> TempSendUnitIndex = new List<int>();
                List<int> TempSendUnitCount = new List<int>();

                // The log takes exactly four unit slots: with two sent entries, slots three and
                // four are logged as 0 and 0, and entries past four are not logged.
                for (int i = 0; i < 4; ++i)
                {
                    if (SendSoldierList.elementVector.Count > i)
                    {
                        TempSendUnitIndex.Add(SendSoldierList.elementVector[i].m_nUnitIndex);
                        TempSendUnitCount.Add((int)SendSoldierList.elementVector[i].m_nUnitCount);
                    }
                    else
                    {
                        TempSendUnitIndex.Add(0);
                        TempSendUnitCount.Add(0);
                    }
                }

                // Logs the four slots with the request author.
                PjwdLogUtility.Guild_Support(TempNickNameString, TempSendUnitIndex[0], TempSendUnitCount[0],
                                                TempSendUnitIndex[1], TempSendUnitCount[1],
                                                TempSendUnitIndex[2], TempSendUnitCount[2],
                                                TempSendUnitIndex[3], TempSendUnitCount[3]);

                // Honor gained is the new total minus the old, so 1500 after 1200 logs a gain of
                // 300.
                PjwdLogUtility.GetGuildHonorPoint(Msg.m_nTotHonorPoint, Msg.m_nTotHonorPoint - OldHonor);
            }
            // On NAK, after the warning, the message list is requested again and the send window
            // is closed.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK")
            {
                WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK Msg = (WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK)recv_packet;

                // The warning comes first.
                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");

                // 도착지가 사라진 경우.
                // 한명의 정보를 갱신시킨다.
                if (TownMaster.Instance._GuildViewController != null)
                {
                    // The message list is requested again through the controller, with 0 as the
                    // last argument.
                    TownMaster.Instance._GuildViewController.ReqGuildMsgList(UserDataManager.Instance.GetUserDBKey(), GuildManager.Instance.GetMyGuildDetailInfo().m_szName, 0);
                }

                // 부대 보내기창은 닫힌다.
                CloseSendSoldierWindow();
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }

    /// <summary>
    /// Claims the ranking reward. On ACK the gifts are added to the gift box, each is logged, and
    /// the reward flag is set to 0.
    /// </summary>
    public void ReqTopGuildReward()
    {
        AsyncSocketBase.Send_Process Prev_Process = null;
        AsyncSocketBase.Recv_Process Post_Process = null;
        AsyncSocketBase.Error_Process Error_Process = null;

        Prev_Process = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ ReqMsg = WD_ProtocolGuild.CGS_GUILD_RANK_REWARD_REQ.CreateInstance();

            AsyncSocket.Instance.Send(ReqMsg, recv_proc);
        };

        Post_Process = delegate (object protocol)
        {
            ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

            // On ACK the gifts arrive in the reply's list.
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK")
            {
                WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK Msg = (WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_ACK)recv_packet;

                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002074));

                // Each gift is added to the player's gift list.
                for (int i = 0; i < Msg.m_kGiftList.elementVector.Count; i++ )
                {
                    UserDataManager.Instance.AddMyGiftList(Msg.m_kGiftList.elementVector[i]);
                }
                if (TownMaster.Instance != null)
                {
                    // The present box checks for new gifts.
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
                }

                // One log entry per gift.
                for (int i = 0; i < Msg.m_kGiftList.elementVector.Count; i++)
                {
                    PjwdLogUtility.Guild_RankingReward(GuildManager.Instance.GetMyGuildDetailInfo().m_nGuildPoint, GuildManager.Instance.GetMyGuildDetailInfo().m_nRank, Msg.m_kGiftList.elementVector[i].m_nMailBoxIndex);
                }

                // With the flag set to 0 here, the check below takes the else branch, disabling
                // the button and setting all four sprite states to Button03.
                GuildManager.Instance.IsGetTopGuildReward = 0;

                // Sprite names are set for every button state, not just the current one.
                if (GuildManager.Instance.IsGetTopGuildReward == 1)
                {
                    if (Btn_GetTopGuildReward != null)
                    {
                        Btn_GetTopGuildReward.isEnabled = true;
                        Btn_GetTopGuildReward.hoverSprite = "Button00";
                        Btn_GetTopGuildReward.normalSprite = "Button00";
                        Btn_GetTopGuildReward.pressedSprite = "Button00";
                        Btn_GetTopGuildReward.disabledSprite = "Button00";
                    }
                }
                else
                {
                    if (Btn_GetTopGuildReward != null)
                    {
                        Btn_GetTopGuildReward.isEnabled = false;
                        Btn_GetTopGuildReward.hoverSprite = "Button03";
                        Btn_GetTopGuildReward.normalSprite = "Button03";
                        Btn_GetTopGuildReward.pressedSprite = "Button03";
                        Btn_GetTopGuildReward.disabledSprite = "Button03";
                    }
                }
            }
            if (recv_packet.repository_id() == "WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK")
            {
                WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK Msg = (WD_ProtocolGuild.GSC_GUILD_RANK_REWARD_NAK)recv_packet;

                TownMaster.Instance.DetectTownWarnning(Msg.m_wErrorCode, "WD_ProtocolGuild");
            }
        };

        Error_Process = delegate (Exception error)
        {
        };

        AsyncSocket.Instance.AsyncProcess(Prev_Process, Post_Process, Error_Process);
    }
}
