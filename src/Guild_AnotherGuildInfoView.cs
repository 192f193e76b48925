/*
 * Fills a window that shows another guild's details: header labels, a message board list and a
 * member list. SettingGuildInfoWindow is the entry point. It writes the header, then either asks
 * the guild view controller for page 1 of the board or clears the board and shows the wait marker,
 * then rebuilds the member rows. Each list is rebuilt the same way: reset its drag panel, clear
 * its grid, then create one prefab row per record. Update re-lays out both grids every frame while
 * the guild view is showing. AddFriendConfirm is the click target wired onto member rows, and it
 * fills the shared confirm popup.
 */
using System;
using UnityEngine;

public class Guild_AnotherGuildInfoView : MonoBehaviour
{
	/// <summary>
	/// Equals 604800 seconds. The board methods skip a record only when its elapsed time is greater
	/// than this, so a record exactly 604800 seconds old is still shown.
	/// </summary>
	public int LimitBoardTime = 7 * 24 * 60 * 60;	//7일(초) 이내에 글만 나옴
	//  1분(60초) 내에 접속시 "현재 접속중" 문구 출력
	public int RightNowTime = 60;

	/// <summary>
	/// The board and member containers are shown one at a time by the Select*Tap methods.
	/// </summary>
	public GameObject BoardObj;
	public GameObject MemberObj;

    public UILabel			Label_Rank;
    public UISprite			Spr_Emblem1;
    public UISprite			Spr_Emblem2;
    public UISprite			Spr_Emblem3;
    public UISprite			Spr_Emblem4;
    public UISprite			Spr_Class1;
    public UISprite			Spr_Class2;
    public UILabel			Label_ClassName;
    public UILabel			Label_Name;
    public UILabel			Label_MasterName;
    public UILabel			Label_GP;
    public UILabel			Label_NowMember;
    public UILabel			Label_MaxMember;
    public UILabel			Label_StartDate;
    public UILabel			Label_GuildMsg;
    public UILabel			Label_GuildNotice;
    public UIGrid			Grid_GuildSkill;
    public GameObject		Prefab_GuildSkill;

	public UIGrid			Grid_GuildBoard;
	public GameObject		Prefab_GuildBoard;
	public UIDraggablePanel	DPanel_BoardList;

	public UIGrid			Grid_GuildMember;
	public GameObject		Prefab_GuildMember;
	public UIDraggablePanel	DPanel_MemberList;

    public UICheckbox		CheckBox_Board;
    public UICheckbox		CheckBox_Member;

	/// <summary>
	/// Shown by OnReloadObj and hidden before each board request. Every use is null-checked, so
	/// this may be left unassigned.
	/// </summary>
	public 	GameObject		Obj_RefewshWait;
	public 	UIImageButton	Btn_Reload;
	public 	GameObject		Obj_EmptyBoard;

	/// <summary>
	/// Must be assigned, because AddFriendConfirm writes into it without a null check.
	/// </summary>
	public GuildConfirmPopupView guildConfirmPopupView;

	public void		Open()
	{
		gameObject.SetActive(true);
		// Registers this object with the back button manager under the method name Close.
		BackButtonManager.Instance.AddBackMessage(gameObject, "Close", null);
	}

	public void		Close()
	{
		gameObject.SetActive(false);
	}

    void Update()
    {
        // Skips layout while the guild view is hidden. Otherwise both grids are repositioned every
        // frame, so rows added or destroyed by the Set methods get laid out without any caller
        // repositioning.
        if (TownMaster.Instance._GuildViewController.IsViewing == false)
            return;

        if (Grid_GuildBoard != null) { Grid_GuildBoard.Reposition(); }
        if (Grid_GuildMember != null) { Grid_GuildMember.Reposition(); }
    }

	public void		SelectBoardTap()
	{
		MemberObj.SetActive(false);
		BoardObj.SetActive(true);
		CheckBox_Board.isChecked = true;
	}
	public void		SelectGuildMemberTap()
	{
		MemberObj.SetActive(true);
        BoardObj.SetActive(false);
		CheckBox_Member.isChecked = true;
	}
	/// <summary>
	/// Has the same effect as SelectGuildMemberTap.
	/// </summary>
	public void		SelectMemberTap()
	{
		BoardObj.SetActive(false);
		MemberObj.SetActive(true);
		CheckBox_Member.isChecked = true;
	}

	public void		OnReloadObj()
	{
		if(Obj_RefewshWait != null)
		{
			Obj_RefewshWait.SetActive(true);
		}
	}

	public void		OffReloadObj()
	{
		if(Obj_RefewshWait != null)
		{
			Obj_RefewshWait.SetActive(false);
		}
	}
	/// <summary>
	/// Requests page 1 of the board for the guild whose name is currently in Label_Name.
	/// SetGuildBaseInfo must therefore have run first.
	/// </summary>
	public void		ReloadMsgList()
	{
		OffReloadObj();

		TownMaster.Instance._GuildViewController.StartRefreshMsgList();
		TownMaster.Instance._GuildViewController.ReqGuildMsgList(UserDataManager.Instance.GetUserDBKey(), Label_Name.text, 1);
	}

	public void		SettingGuildInfoWindow(WD_GuildStruct.GuildDetailInfo GuildInfo, WD_GuildStruct.GuildUserList UserList, WD_GuildStruct.GuildNormalMsgList NormalMsgList, WD_GuildStruct.GuildUnitMsgList UnitMsgList)
	{
		//길드 정보 베이스 셋팅
		SetGuildBaseInfo(GuildInfo, UserList);

		// 길드 게시판 리스트 갱신
		if(TownMaster.Instance._GuildViewController._Guild_MyMenuView.Btn_GuildWantSoldier.isEnabled)
		{//지원 버튼이 활성되있으면 지원할 수 있는 것.. 지원불가 상태일 때는 타인의 길드를 보고 있는 것
			// This is the path that requests the board from the server. The wait marker is hidden
			// before the request is sent.
			OffReloadObj();
			TownMaster.Instance._GuildViewController.StartRefreshMsgList();
			TownMaster.Instance._GuildViewController.ReqGuildMsgList(UserDataManager.Instance.GetUserDBKey(), GuildInfo.m_szName, 1);
		}
		else
		{
			// An empty list clears the board rows and turns on the empty marker (its count is 0).
			// The wait marker is then shown so the player can reload.
			WD_GuildStruct.GuildMsgList ThisMsgList = new WD_GuildStruct.GuildMsgList();
			SetGuildBoard(ThisMsgList);
			OnReloadObj();
		}
		// 길드원 리스트 갱신
		SetGuildMemberList(UserList);
	}

	/// <summary>
	/// Writes the header labels from the detail record. The member count is the number of user list
	/// entries, so it comes from the list passed in, not from the guild record.
	/// </summary>
	public void		SetGuildBaseInfo(WD_GuildStruct.GuildDetailInfo _GuildInfo,
				WD_GuildStruct.GuildUserList _UserList)
    {
        // 길드 기본 정보

        // 길드랭킹
        Label_Rank.text = _GuildInfo.m_nRank.ToString();

        // 엠블렘
        TownMaster.Instance.SetGuildEmblemImage(ref Spr_Emblem1, ref Spr_Emblem2, ref Spr_Emblem3, ref Spr_Emblem4, _GuildInfo.m_nEmblem);

        // 길드등급
        TownMaster.Instance.SetGuildClassImage(ref Spr_Class1, ref Spr_Class2, _GuildInfo.m_nCurrentGrade);
		Label_ClassName.text = TableManager.GetGuildClassName(_GuildInfo.m_nCurrentGrade);

        // 길드반장
        Label_MasterName.text = _GuildInfo.m_szMasterNick;

        // 길드명
        Label_Name.text = _GuildInfo.m_szName;

		Label_GP.text = _GuildInfo.m_nGuildPoint.ToString();
        Label_NowMember.text = _UserList.elementVector.Count.ToString();
		// The member limit comes from a global community table, not from the guild record, so
		// every guild shows the same maximum. SetGuildMemberList rewrites both count labels the
		// same way.
		Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();

		// 창설일
		String date = TableManager.GetETCString(350001500);
		// The table string carries %1, %2 and %3 placeholders. They are filled with the creation
		// year, month and day in that order.
		date = date.Replace("%1", _GuildInfo.m_nCreatedYear.ToString());
		date = date.Replace("%2", _GuildInfo.m_nCreatedMonth.ToString());
		date = date.Replace("%3", _GuildInfo.m_nCreatedDate.ToString());
		Label_StartDate.text = date;

        // 길드 소개
        Label_GuildMsg.text = _GuildInfo.m_szIntroduce;

        // 길드 공지
        Label_GuildNotice.text = _GuildInfo.m_szNotice;
    }

	public void 	SettingGuildSkillList_V3(Int16 ClassIndex, UIGrid ParentGrid, GameObject ListPrefab)
	{
		
	}

    public void		SettingGuildSkillList(Int16 ClassIndex, UIGrid ParentGrid, GameObject ListPrefab)
    {
    }

	public void OnEmptyGuildBoard()
	{
		if(Obj_EmptyBoard != null)
		{
			Obj_EmptyBoard.SetActive(true);
		}
	}

	public void OffEmptyGuildBoard()
	{
		if(Obj_EmptyBoard != null)
		{
			Obj_EmptyBoard.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the board from a plain message list. Each row gets the elapsed-time text, the
	/// outsider layout and a hidden support button.
	/// </summary>
	public void		SetGuildBoard(WD_GuildStruct.GuildMsgList _GuildMsgList)
	{
		TownMaster.Instance.InitDragPanel(ref DPanel_BoardList);
		TownMaster.Instance.DeleteGridList(Grid_GuildBoard);
		foreach(WD_GuildStruct.GuildMsg Record in _GuildMsgList.elementVector)
		{
			// 일주일이 지난 게시물은 보여주지 않음
			if (Record.m_nElapsedSec > LimitBoardTime)
				continue;

			// Rows are created at the origin and positioned after they are reparented below.
			GameObject Obj = (GameObject)Instantiate(Prefab_GuildBoard, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			Guild_BoardListItemView GuildBoard = Obj.GetComponent<Guild_BoardListItemView>();

			// %1 in the table string is replaced with the elapsed seconds converted by
			// SecondToViewTime.
			String timeString = TableManager.GetETCString(350001293);
			timeString = timeString.Replace("%1", TownMaster.Instance.SecondToViewTime(Record.m_nElapsedSec));
			GuildBoard.Label_UnknowTime.text = timeString;
			
			// Rows use the outsider layout: UnknowObj is on and MyMemberObj is off.
			GuildBoard.UnknowObj.SetActive(true);
			GuildBoard.MyMemberObj.SetActive(false);
			GuildBoard.OffGuildSurportBtn();
			
			String timeString2 = "00000000";
			Record.m_nElapsedSec.ToString(timeString2);
			// Each row is named by its message sequence number.
			Obj.name = Record.m_nMsgSeq.ToString();
			
			// In Unity, assigning parent keeps the world transform. Local position and scale are
			// reset afterwards so each row sits at the grid origin at unit scale, and the grid
			// then moves it.
			Obj.transform.parent = Grid_GuildBoard.transform;
			Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Removes any UIPanel on the prefab so the row does not form its own panel inside the
			// list.
			if(Obj.GetComponent<UIPanel>() != null)
			{
				Destroy(Obj.GetComponent<UIPanel>());
			}
		}

		// This uses the unfiltered count. A list whose records are all older than LimitBoardTime
		// therefore shows no rows and also keeps the empty marker hidden.
		if(_GuildMsgList.elementVector.Count <=0)
		{
			OnEmptyGuildBoard();
		}
		else
		{
			OffEmptyGuildBoard();
		}
	}


	/// <summary>
	/// Does the same rebuild as the other overload, but takes two lists. Normal messages are added
	/// first and unit messages after them, into the same grid.
	/// </summary>
	public void		SetGuildBoard(WD_GuildStruct.GuildNormalMsgList _NormalMsgList,
		WD_GuildStruct.GuildUnitMsgList _UnitMsgList)
	{
		TownMaster.Instance.InitDragPanel(ref DPanel_BoardList);
		TownMaster.Instance.DeleteGridList(Grid_GuildBoard);
		foreach(WD_GuildStruct.GuildMsg_Normal Record in _NormalMsgList.elementVector)
		{
			// 일주일이 지난 게시물은 보여주지 않음
			if (Record.m_nElapsedSec > LimitBoardTime)
				continue;

			GameObject Obj = (GameObject)Instantiate(Prefab_GuildBoard, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			Guild_BoardListItemView GuildBoard = Obj.GetComponent<Guild_BoardListItemView>();

			// Text and color depend on the message type. The author is wrapped in an NGUI color
			// tag, [64A632]...[-]. Any other type leaves Label_Msg as the prefab set it.
			switch(Record.m_eMessageType)
			{
				case WD_Define.GUILD_MESSAGE_TYPE.GMT_NORMAL_MESSAGE:
					GuildBoard.Label_Msg.color = new Color32(39, 29, 29, 255);
					GuildBoard.Label_Msg.text	= "[64A632][" + Record.m_szAuthor + "][-] " + Record.m_szMessage;
					break;

				case WD_Define.GUILD_MESSAGE_TYPE.GMT_JOIN_MESSAGE:
					GuildBoard.Label_Msg.color = new Color32(255, 104, 49, 255);
					// Join and leave rows show a table string after the author instead of the
					// message body.
					GuildBoard.Label_Msg.text	= "[64A632][" + Record.m_szAuthor + "][-] " + TableManager.GetETCString(350000103);
					break;

				case WD_Define.GUILD_MESSAGE_TYPE.GMT_OUT_MESSAGE:
					GuildBoard.Label_Msg.color = new Color32(255, 104, 49, 255);
					GuildBoard.Label_Msg.text	= "[64A632][" + Record.m_szAuthor + "][-] " + TableManager.GetETCString(350000104);
					break;
			}

			String timeString = TableManager.GetETCString(350001293);
			timeString = timeString.Replace("%1", TownMaster.Instance.SecondToViewTime(Record.m_nElapsedSec));
			GuildBoard.Label_UnknowTime.text = timeString;
			
			GuildBoard.UnknowObj.SetActive(true);
			GuildBoard.MyMemberObj.SetActive(false);
			GuildBoard.OffGuildSurportBtn();
			
			// Called after the text is set, so it acts on the final message.
			GuildBoard.ResizeMessageBG();
			
			String timeString2 = "00000000";
			Record.m_nElapsedSec.ToString(timeString2);
			Obj.name = Record.m_nMsgSeq.ToString();
			
			Obj.transform.parent = Grid_GuildBoard.transform;
			Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			if(Obj.GetComponent<UIPanel>() != null)
			{
				Destroy(Obj.GetComponent<UIPanel>());
			}
		}

		// Only the normal list is counted. A board that holds only unit messages still shows the
		// empty marker.
		if(_NormalMsgList.elementVector.Count <=0)
		{
			OnEmptyGuildBoard();
		}
		else
		{
			OffEmptyGuildBoard();
		}

		// Unit messages get only a color on Label_Msg, and their text stays as the prefab has it.
		// Their age filter and naming match the normal rows.
		foreach(WD_GuildStruct.GuildMsg_Unit Record in _UnitMsgList.elementVector)
		{
			// 일주일이 지난 게시물은 보여주지 않음
			if (Record.m_nElapsedSec > LimitBoardTime)
				continue;

			GameObject Obj = (GameObject)Instantiate(Prefab_GuildBoard, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			Guild_BoardListItemView GuildBoard = Obj.GetComponent<Guild_BoardListItemView>();
			GuildBoard.Label_Msg.color = new Color32(246, 191, 40, 255);

			String timeString = TableManager.GetETCString(350001293);
			timeString = timeString.Replace("%1", TownMaster.Instance.SecondToViewTime(Record.m_nElapsedSec));
			GuildBoard.Label_UnknowTime.text = timeString;
			GuildBoard.OffGuildSurportBtn();
			
			GuildBoard.UnknowObj.SetActive(true);
			GuildBoard.MyMemberObj.SetActive(false);

			GuildBoard.ResizeMessageBG();

			String timeString2 = "00000000";
			Record.m_nElapsedSec.ToString(timeString2);
			Obj.name = Record.m_nMsgSeq.ToString();

			Obj.transform.parent = Grid_GuildBoard.transform;
			Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			if(Obj.GetComponent<UIPanel>() != null)
			{
				Destroy(Obj.GetComponent<UIPanel>());
			}
		}
	}

	/// <summary>
	/// Rebuilds the member rows and rewrites the member count labels. Each row stores its record
	/// and friend ids for AddFriendConfirm.
	/// </summary>
	public void		SetGuildMemberList(WD_GuildStruct.GuildUserList _UserList)
	{
		TownMaster.Instance.InitDragPanel(ref DPanel_MemberList);
		TownMaster.Instance.DeleteGridList(Grid_GuildMember);
		Label_NowMember.text = _UserList.elementVector.Count.ToString();
		Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
		foreach(WD_GuildStruct.GuildUserInfo Record in _UserList.elementVector)
		{
			GameObject Obj = (GameObject)Instantiate(Prefab_GuildMember, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
			Guild_MemberListItemView GuildMember = Obj.GetComponent<Guild_MemberListItemView>();
			// Hero sprite, class and level are set only for a positive leader hero index.
			// Otherwise those widgets keep their prefab values.
			if (Record.m_nLeaderHeroIndex > 0)
			{
				TownMaster.Instance.SetSpriteImage(ref GuildMember.Spr_LeaderHero, TableManager.GetHeroResource(Record.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(Record.m_nLeaderHeroIndex).AtlasName);
				TBL.WD_Hero.HeroBase.Values HeroInfo = TableManager.GetHeroBase(Record.m_nLeaderHeroIndex);
				String ClassString = String.Empty;
				// Writes one '&' per class step. For example, Class 3 gives "&&&".
				for (int Index = 0; Index < HeroInfo.Class; Index++)
				{
					ClassString += "&";
				}
				GuildMember.Label_LeaderHeroClass.text = ClassString.ToString();
				GuildMember.Label_LeaderHeroLevel.text = Record.m_nLeaderHeroLevel.ToString();
			}

            GuildMember.Label_BP.text = Record.m_nBattlePoint.ToString();
			if (Record.m_nLoginElapsedSec <= RightNowTime)
			{
                GuildMember.Label_LoginTime.text = TableManager.GetETCString(350001292);
			}
			else
			{
				String timeString = TableManager.GetETCString(350001293);
                timeString = timeString.Replace("%1", TownMaster.Instance.SecondToViewTime(Record.m_nLoginElapsedSec));

				GuildMember.Label_LoginTime.text = timeString;
			}

			// The stored record supplies the nickname and level that AddFriendConfirm shows.
			GuildMember._GuildUserInfo = Record;
			GuildMember.Label_MemberName.text = Record.m_szUserNick;
			GuildMember.Label_MemberLevel.text = Record.m_nLevel.ToString();
			// The identity and DB index are kept on the row so the confirm popup can pass them on.
			GuildMember.FriendSeq = Record.m_nIdentity;
			GuildMember.FriendServerSeq = Record.m_byDBIndex;

			// The name prefix follows the grade: master "0_", elder "1_", others "2_". The
			// nickname is appended later, so an elder with nick abc is named "1_abc". If the grid
			// sorts by name, this groups rows by grade.
			if(Record.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_MASTER)
			{
				GuildMember.SetGuildMaster();
                Obj.name = "0_";
			}
			else if(Record.m_eGuilderGrade == WD_Define.GUILDER_GRADE_TYPE.GGT_ELDER)
			{
				GuildMember.SetGuildElder();
                Obj.name = "1_";
			}
			else
			{
				GuildMember.SetGuildMember();
                Obj.name = "2_";
			}

			GuildMember.Msg_MemberMenu.gameObject.SetActive(false);
			
			// The add-friend button is hidden for existing friends and for the local player. For
			// everyone else, its click calls AddFriendConfirm on this object.
			if(TownMaster.Instance.IsMyFriend(Record.m_szUserNick)
				|| Record.m_szUserNick == UserDataManager.Instance.GetMyNick())
			{
				GuildMember.Msg_AddFriend.gameObject.SetActive(false);
			}
			else
			{
				GuildMember.Msg_AddFriend.target = gameObject;
				GuildMember.Msg_AddFriend.functionName = "AddFriendConfirm";
			}
			
			// The refuse button is always hidden in this view.
			GuildMember.Msg_Refuse.gameObject.SetActive(false);


			if(Record.m_szUserNick == UserDataManager.Instance.GetMyNick())
			{//나는 방문버튼을 숨긴다.
				GuildMember.Msg_Visit.gameObject.SetActive(false);
			}
			else
			{
				// Only the target is set here. The method name stays whatever the prefab assigned.
				GuildMember.Msg_Visit.target = TownMaster.Instance._GuildViewController.gameObject;
			}

			Obj.name = Obj.name + Record.m_szUserNick.ToString();

			Obj.transform.parent = Grid_GuildMember.transform;
			Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			Obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			if(Obj.GetComponent<UIPanel>() != null)
			{
				Destroy(Obj.GetComponent<UIPanel>());
			}
		}
	}



	/// <summary>
	/// obj is the clicked add-friend button, and its direct parent must carry the member row
	/// component. Otherwise nothing happens. The popup's OK button is routed to AddFriend on the
	/// guild view controller, along with the button and the member's ids. The popup then opens with
	/// three table strings, the nickname and the level.
	/// </summary>
	public void AddFriendConfirm(GameObject obj)
	{
		Guild_MemberListItemView GuildMember = obj.transform.parent.GetComponent<Guild_MemberListItemView>();
		if(GuildMember != null)
		{
			guildConfirmPopupView.Btn_OK.target = TownMaster.Instance._GuildViewController.gameObject;
			guildConfirmPopupView.Btn_OK.functionName = "AddFriend";
			guildConfirmPopupView.Btn_AddFriend = obj;
			guildConfirmPopupView.FriendSeq = GuildMember.FriendSeq;
			guildConfirmPopupView.FriendServerSeq = GuildMember.FriendServerSeq;
			guildConfirmPopupView.OnGuildConfirmView(TableManager.GetETCString( 350001757 ) , TableManager.GetETCString(350001243), TableManager.GetETCString(350001244), GuildMember._GuildUserInfo.m_szUserNick, GuildMember._GuildUserInfo.m_nLevel);
		}
	}
}
