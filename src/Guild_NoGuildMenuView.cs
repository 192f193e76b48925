/*
 * Runs the guild screen for a player who has no guild, with three tabs (suggestion/search,
 * ranking, honor shop), a guild-creation popup, a join popup and a panel for a guild the player
 * has applied to. Each Open*Menu method resets popups through ViewInit, activates one tab root and
 * then either sends a request with a Req* method or reuses ranking data cached in GuildManager.
 * The AsyncSocket receive callbacks pass server data to the Setting* methods, which delete the
 * grid's rows and build new ones from prefabs. List_SearchGuildList and List_RankGuildList mirror
 * those rows so that the Update* methods can recolor them after an application changes. Popups
 * register their close method by name with BackButtonManager, so those method names must stay as
 * they are.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ReaL;


public class Guild_NoGuildMenuView : MonoBehaviour {

	// UI_Tap Object
	public GameObject Guild_Ranking;
	public GameObject Guild_HonorShop;
	/// <summary>
	/// Join popup. SettingRequestGuildMenu fills it, OpenRequestGuildMenu shows it, and ViewInit
	/// hides it on every tab switch.
	/// </summary>
	public Guild_JoinWindowView _Guild_JoinWindowView;
	public GameObject Guild_Make;
	/// <summary>
	/// Root of the suggestion/search tab, named as it stands. After any Open*Menu call, only one of
	/// the three tab roots is active.
	/// </summary>
	public GameObject Gulid_Search;
	public GameObject Guild_Warning;
	
	// UI_Tap Component
	public UICheckbox SearchGuildTap;
	public UICheckbox RankingGuildTap;
	public UICheckbox HonorShopGuildTap;
	
	// UI_Input
	public UILabel Label_FindGuildName;

	// UI_Label
	public UILabel Label_MakeGuildPrice;
	
	
	// Search Guild List
	public UIDraggablePanel DPanel_SearchGuildList;
	public UIGrid Grid_SearchGuildList;
	public GameObject Prefab_SearchListItem;
	public UILabel Label_NoSearchGuild;
	/// <summary>
	/// Item scripts for the rows under Grid_SearchGuildList. SettingSuggestGuildList and
	/// SettingFindGuildList clear and refill it together with the grid, so its indexes stay in step
	/// with the rows that UpdateSearchGuildList walks.
	/// </summary>
	public List<Guild_NoGuildRankListItemView> List_SearchGuildList = new List<Guild_NoGuildRankListItemView>();
	
	// Ranking Guild List
	public UIDraggablePanel DPanel_RankGuildList;
	public UIGrid Grid_RankGuildList;
	public GameObject Prefab_RankListItem;
	public UILabel Label_NoRankingGuild;
	/// <summary>
	/// Item scripts for the rows under Grid_RankGuildList. SettingGuildRankingList rebuilds it
	/// together with the grid, and UpdateGuildRankingList recolors from it.
	/// </summary>
	public List<Guild_NoGuildRankListItemView> List_RankGuildList = new List<Guild_NoGuildRankListItemView>();
	
	// Command Honor Shop
	public Guild_HonorShopView _Guild_HonorShopView;
	
	// Command View
	public float ClientDelayTime = 2.0f;
	
	// 버튼 연타 방지
	public bool RefreshLock = false;
	// 길드추천 리스트 갱신 버튼
	public UIImageButton Obj_SuggestGuildRefreshBtn;
	// 최 하단 길드원 모집중 텍스트
	public GameObject Obj_BottomComment;
	
	
	// 길드 가입 신청 대기 알림창
	public GameObject Obj_GuildMakeNoticeWindow;

	// 신청한 길드 정보창
	public GameObject Obj_RequestGuildInfo;
	/// <summary>
	/// Row in the search tab that shows the guild the player has applied to. SettingRequestGuild
	/// fills it, and the null check there allows it to be left unassigned.
	/// </summary>
	public Guild_NoGuildRankListItemView RequestGuild;

	// 신청한 길드 정보창2
	public GameObject Obj_RequestGuildInfo_Ranking;
	/// <summary>
	/// Ranking-tab version of RequestGuild. It also gets a rank icon and guild points.
	/// </summary>
	public Guild_NoGuildRankListItemView RequestGuild_Ranking;

	/// <summary>
	/// OnRequestGuild disables these two labels and OffRequestGuild enables them, so they are
	/// visible only while no pending-application panel is shown.
	/// </summary>
	public UILabel Label_NoGuildRanking;
	public UILabel Label_NoGuildSearch;
	
	// *******************************
	
	// 1. 길드 창
	
	// *******************************
	
	// 시작
	void Awake()
	{	
		// Runs once when the component wakes, before any tab is opened, so popups start hidden and
		// the pending panel already matches GuildManager state.
		ViewInit();
	}
	
	
	
#region Function
	// View 초기화
	public void ViewInit()
	{
		// Hides every popup this view owns. Each tab open calls ViewInit first, so no popup
		// carries over from one tab to the next. It then checks the pending application again,
		// because it may have changed since the last open.
		_Guild_JoinWindowView.gameObject.SetActive(false);
		Guild_Make.SetActive(false);
		Guild_Warning.SetActive(false);
		CloseGuildMakeNoticeWindow();


		// 가입 신청 대기 길드 체크
		CheckRequestGuild();
	}

	void Update()
	{
		// Does nothing until the guild view controller exists and reports IsViewing, so hidden
		// screens do no layout work.
		if(TownMaster.Instance == null || TownMaster.Instance._GuildViewController == null) return;
		if(!TownMaster.Instance._GuildViewController.IsViewing) return;
		
		// While the screen is showing, both grids are re-laid out every frame, so rows that are
		// added, removed or resized are placed without waiting for a manual reposition.
		if(Grid_SearchGuildList != null)
		{
			Grid_SearchGuildList.repositionNow = true;
			Grid_SearchGuildList.Reposition();
		}
		if(Grid_RankGuildList != null)
		{
			Grid_RankGuildList.repositionNow = true;
			Grid_RankGuildList.Reposition();
		}
	}

	// 길드 가입 신청 대기 알림창 활성화
	public void OpenGuildMakeNoticeWindow()
	{
		if(Obj_GuildMakeNoticeWindow != null)
		{
			Obj_GuildMakeNoticeWindow.SetActive(true);
			// The method name is passed as a string, so renaming CloseGuildMakeNoticeWindow would
			// stop the back button from closing the window.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseGuildMakeNoticeWindow");
		}
	}

	// 요청한 길드 체크
	public void CheckRequestGuild()
	{
		// An empty member list is treated as having no guild. Then the join state decides: NONE
		// hides the pending panel, and REGISTERING shows it and fills it. Any other state leaves
		// the panel unchanged. A non-empty member list always hides it.
		if(GuildManager.Instance.MyGuildUserList.elementVector.Count == 0)
		{
			if(GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_NONE)
			{
				OffRequestGuild();
			}
			else if(GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
			{
				OnRequestGuild();
				// While the state is REGISTERING, MyGuildDetailInfo is read as the guild the
				// player applied to.
				SettingRequestGuild(GuildManager.Instance.MyGuildDetailInfo);
			}
		}
		else
		{
			OffRequestGuild();
		}
	}
	
	
	// 길드 가입 신청 대기 알림창 비활성화
	public void CloseGuildMakeNoticeWindow()
	{
		if(Obj_GuildMakeNoticeWindow != null)
		{
			Obj_GuildMakeNoticeWindow.SetActive(false);
		}
	}
	
	// 신청길드 가입 메뉴
	public void OpenRequestGuildMenu()
	{
		// Only shows the popup and registers CloseRequestGuildMenu with the back button.
		// SettingRequestGuildMenu supplies its contents.
		_Guild_JoinWindowView.gameObject.SetActive(true);
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseRequestGuildMenu");
	}
	
	// 신청길드 가입 메뉴정보 Set
	public void SettingRequestGuildMenu(Guild_NoGuildRankListItemView View)
	{
		// Copies from a row's already rendered labels and sprites rather than from server data.
		// The row must therefore have been filled by one of the Setting* list methods first.
		_Guild_JoinWindowView._GuildRankInfo = View._GuildRankInfo;
		_Guild_JoinWindowView.Label_Name.text = View.Label_Name.text;
		TownMaster.Instance.SetGuildEmblemImage(ref _Guild_JoinWindowView.Spr_Emblem1,
												ref _Guild_JoinWindowView.Spr_Emblem2,
												ref _Guild_JoinWindowView.Spr_Emblem3,
												ref _Guild_JoinWindowView.Spr_Emblem4,
												View._GuildRankInfo.m_nEmblem);
		_Guild_JoinWindowView.Spr_Class1.atlas = View.Spr_Class1.atlas;
		_Guild_JoinWindowView.Spr_Class1.spriteName = View.Spr_Class1.spriteName;
		// Ranks 1 to 3 hide the second class sprite. For example, rank 3 hides it, while rank 4
		// shows it and copies the row's atlas and sprite name.
		if(View._GuildRankInfo.m_nRank <= 3)
		{
			_Guild_JoinWindowView.Spr_Class2.gameObject.SetActive(false);
		}
		else
		{
			_Guild_JoinWindowView.Spr_Class2.gameObject.SetActive(true);
			_Guild_JoinWindowView.Spr_Class2.atlas = View.Spr_Class2.atlas;
			_Guild_JoinWindowView.Spr_Class2.spriteName = View.Spr_Class2.spriteName;
		}
		_Guild_JoinWindowView.Label_Rank.text = View.Label_Rank.text;
		_Guild_JoinWindowView.Label_GP.text = View.Label_GP.text;
		// The class label is looked up by grade instead of being copied from the row.
		_Guild_JoinWindowView.Label_Class.text = TableManager.GetGuildClassName(View._GuildRankInfo.m_nGrade);
	}
	
	
	// 신청길드 가입 메뉴 닫기
	public void CloseRequestGuildMenu()
	{
		_Guild_JoinWindowView.gameObject.SetActive(false);
	}
	
	// 길드 랭킹 View 오픈
	public void OpenGuildRankingMenu()
	{
        // The ranking tab depends on the SDK config flag guildwar_yn. When the flag is false, a
        // notice is shown and no tab state changes.
        if(!SolriTroSDKManager.Instance.Conf.guildwar_yn) {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
            return;
        }
        else {
            ViewInit();
            Gulid_Search.SetActive(false);
            Guild_HonorShop.SetActive(false);
            Guild_Ranking.SetActive(true);
            if(Obj_BottomComment != null)
            {
                Obj_BottomComment.SetActive(false);
            }

            // The ranking list is cached in GuildManager. The server is asked only when the cache
            // is empty. The ACK handler in ReqGuildRankingList fills the cache, so later opens
            // draw from it without a network call.
            if(GuildManager.Instance.MyGuildRankInfoList.elementVector.Count < 1)
            {
                ReqGuildRankingList(UserDataManager.Instance.GetUserDBKey());
            }
            else
            {
                SettingGuildRankingList(GuildManager.Instance.MyGuildRankInfoList);
            }
        
            RankingGuildTap.isChecked = true;
            
            // The guide opens only on the first visit: the flag in GlobalData goes from 0 to 1
            // here, and later opens skip it.
            if(GlobalData.Instance.m_PlayerPrefs_GuildGuide == 0)
            {
                TownMaster.Instance._GuildViewController.OpenGuildGuide();
                GlobalData.Instance.m_PlayerPrefs_GuildGuide = 1;
            }
        }
	}
	
	// 추천 조회 View 오픈
	public void OpenSearchGuildMenu()
	{
		ViewInit();
		Guild_Ranking.SetActive(false);
		Guild_HonorShop.SetActive(false);
		Gulid_Search.SetActive(true);
		if(Obj_BottomComment != null)
		{
			Obj_BottomComment.SetActive(true);
		}
		
		// 조회어뷰가 뜨자마자 값 갱신해줌
		if(!RefreshLock)
		{
			// A suggestion request goes out on opening only if none is blocked by RefreshLock. It
			// follows the same steps as RefreshGuildSuggestList: lock, start the controller's
			// refresh timer, then send.
			RefreshLock = true;
			TownMaster.Instance._GuildViewController.StartRefreshuggestGuildList();
			ReqSuggestList(UserDataManager.Instance.GetUserDBKey());
		}
		SearchGuildTap.isChecked = true;
	}
	
	
	// Guild Honor Shop View 오픈
	public void OpenHonorShopGuildMenu()
	{
        // The honor shop uses the same guildwar_yn gate as ranking. Here the else block, not a
        // return, keeps the tab unchanged when the flag is false.
        if(!SolriTroSDKManager.Instance.Conf.guildwar_yn) {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001922));
        }
        else { 
            ViewInit();
            Gulid_Search.SetActive(false);
            Guild_Ranking.SetActive(false);
            Guild_HonorShop.SetActive(true);

            if(Obj_BottomComment != null)
            {
                Obj_BottomComment.SetActive(false);
            }

            HonorShopGuildTap.isChecked = true;
            // Called after the tab root is active, so the shop view is rebuilt while visible.
            SettingGuildHonorShopList();

            // Same show-once pattern as the ranking guide, using a separate GlobalData flag.
            if(GlobalData.Instance.m_PlayerPrefs_GuildGuideHonorShop == 0)
            {
                _Guild_HonorShopView.OpenGuildHonorShopGuide();
                GlobalData.Instance.m_PlayerPrefs_GuildGuideHonorShop = 1;
            }
        }
	}
	
	
	
	// 길드 추천리스트 Refresh
	public void RefreshGuildSuggestList()
	{
		// Called for the refresh button. Repeated taps while RefreshLock is true send nothing.
		if(!RefreshLock)
		{
			RefreshLock = true;
			TownMaster.Instance._GuildViewController.StartRefreshuggestGuildList();
			ReqSuggestList(UserDataManager.Instance.GetUserDBKey());
		}
	}
	
	// 길드 조회
	public void SearchGuild()
	{
		// Sends the text currently in the name label as the search term. The reply replaces the
		// whole search grid with a single row.
		ReqFindGuildList(UserDataManager.Instance.GetUserDBKey(), Label_FindGuildName.text);
	}
	
	
	// 추천 리스트 갱신 (길드신청 or 길드 신청 취소 상황에 대비)
	public void UpdateSearchGuildList()
	{
		// Run after an application is made or cancelled. Each row is compared by guild name with
		// MyGuildDetailInfo.m_szName. A match gets MyListColor and the cancel button, and all
		// others get NormalListColor without it. Because the comparison is by name, two rows with
		// the same name would both be marked.
		for(int i = 0; i < List_SearchGuildList.Count; i++)
		{
			if(List_SearchGuildList[i]._GuildRankInfo.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
			{
				if(List_SearchGuildList[i].Spr_Background != null) List_SearchGuildList[i].Spr_Background.color = List_SearchGuildList[i].MyListColor;
				List_SearchGuildList[i].OnGuildRequestCancel();
			}
			else
			{
				if(List_SearchGuildList[i].Spr_Background != null) List_SearchGuildList[i].Spr_Background.color = List_SearchGuildList[i].NormalListColor;
				List_SearchGuildList[i].OffGuildRequestCancel();			
			}
		}
	}
	
	
	// 추천 길드리스트 정보 표시
	public void SettingSuggestGuildList(WD_GuildStruct.GuildRankInfoList List)
	{
		if(Debug.isDebugBuild) Debug.Log("SettingSuggestGuildList");
		
		// Receive callback target of ReqSuggestList. It returns without change if TownMaster or
		// the grid is missing, so the old rows stay.
		if(TownMaster.Instance == null) return;
		if(Grid_SearchGuildList == null) return;
		
		if(DPanel_SearchGuildList != null)
		{
			TownMaster.Instance.InitDragPanel(ref DPanel_SearchGuildList);
		}
			
		// 기존 아이템 삭제
		TownMaster.Instance.DeleteGridList(Grid_SearchGuildList);
		List_SearchGuildList.Clear();
		
		// 그리드 초기화
		Grid_SearchGuildList.repositionNow = true;
		Grid_SearchGuildList.Reposition();
		
		// 엡솔루트가 아니면 경고문 안뜬다
		Label_NoSearchGuild.enabled = false;
		
		
		// 길드 정보가 없으면 길드가 없다는 경고문 OPEN
		if(List.elementVector.Count <= 0)
		{
			Label_NoSearchGuild.enabled = true;
		}
		
		foreach(WD_GuildStruct.GuildRankInfo element in List.elementVector)
		{
			// Item 생성
			GameObject NewItem = (GameObject)Instantiate(Prefab_SearchListItem, new Vector3(0,0,0), Quaternion.identity);
			
			// Item 스크립트 가져오기
			Guild_NoGuildRankListItemView ItemScript = NewItem.GetComponent<Guild_NoGuildRankListItemView>();
			
			// Item 데이터 수정
			ItemScript._GuildRankInfo = element;
			ItemScript.Label_Name.text = element.m_szGuildName;
			ItemScript.Label_Rank.text = element.m_nRank.ToString();
			
			// Marks the guild the player applied to, using the same name match as
			// UpdateSearchGuildList.
			if(element.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
			{
				if(ItemScript.Spr_Background != null) ItemScript.Spr_Background.color = ItemScript.MyListColor;
				ItemScript.OnGuildRequestCancel();
			}
			else
			{
				if(ItemScript.Spr_Background != null) ItemScript.Spr_Background.color = ItemScript.NormalListColor;
				ItemScript.OffGuildRequestCancel();
			}
			
			TownMaster.Instance.SetGuildEmblemImage(ref ItemScript.Spr_Emblem1, 
													ref ItemScript.Spr_Emblem2,
													ref ItemScript.Spr_Emblem3,
													ref ItemScript.Spr_Emblem4,
													element.m_nEmblem);
			
			TownMaster.Instance.SetGuildClassImage(ref ItemScript.Spr_Class1,
													ref ItemScript.Spr_Class2,
													element.m_nGrade);
			ItemScript.Label_GP.text = element.m_nGuildPoint.ToString();
			ItemScript.Label_NowMember.text = element.m_nCurUserCnt.ToString();
			// The maximum comes from the GT_GUILDMEMBER_LIMIT table value, which the next check
			// also uses.
			ItemScript.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
			
			// 회원이 꽉 차있으면 신청버튼 비활성
			if(ItemScript.Btn_GuildRequest != null)
			{
				// A full guild disables the apply button. For example, with a limit of 30, 30
				// members disables it and 29 keeps it enabled.
				if(element.m_nCurUserCnt >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue)
				{
					ItemScript.Btn_GuildRequest.isEnabled = false;
					if(ItemScript.Label_GuildRequest != null)
					{
						ItemScript.Label_GuildRequest.color = new Color(255,255,255,255);
					}
				}
				else
				{
					ItemScript.Btn_GuildRequest.isEnabled = true;
				}
			}
			
			// 메시지 타겟 설정
			ItemScript.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
			ItemScript.Msg_Request.target = TownMaster.Instance._GuildViewController.gameObject;
			ItemScript.Msg_Cancel.target = gameObject;
			
			
			// 보더 parent 설정
			NewItem.name = element.m_szGuildName;
			NewItem.transform.parent = Grid_SearchGuildList.transform;
			NewItem.transform.localPosition = new Vector3(0,0,0);
			NewItem.transform.localScale = new Vector3(1,1,1);
			
			// Removes any UIPanel the prefab carries, so the row is drawn by the list's draggable
			// panel rather than as a separate panel.
			if(NewItem.GetComponent<UIPanel>() != null)
			{
				Destroy(NewItem.GetComponent<UIPanel>());
			}
			
			List_SearchGuildList.Add(ItemScript);
		}
	
		// Grid 속성 설정
		Grid_SearchGuildList.repositionNow = true;
		// One final reposition after all rows exist lays out the whole list at once.
		Grid_SearchGuildList.Reposition();
	}
	
	// 길드 찾기
	public void SettingFindGuildList(WD_GuildStruct.GuildFindInfo FindInfo)
	{
		// 초기화
		if(DPanel_SearchGuildList != null)
		{
			// Rebuilds the search grid like SettingSuggestGuildList, but from one GuildFindInfo,
			// so the result is exactly one row. Unlike the suggestion path, it has no null guards
			// and no empty-result label.
			TownMaster.Instance.InitDragPanel(ref DPanel_SearchGuildList);
		}
		
		// 기존 아이템 삭제
		TownMaster.Instance.DeleteGridList(Grid_SearchGuildList);
		List_SearchGuildList.Clear();
		
		// 그리드 초기화
		Grid_SearchGuildList.repositionNow = true;
		Grid_SearchGuildList.Reposition();
		
		
		// Item 생성
		GameObject NewItem = (GameObject)Instantiate(Prefab_SearchListItem, new Vector3(0,0,0), Quaternion.identity);
		
		// Item 스크립트 가져오기
		Guild_NoGuildRankListItemView ItemScript = NewItem.GetComponent<Guild_NoGuildRankListItemView>();
		
		// Item 데이터 수정
		ItemScript._GuildRankInfo.m_nGrade = FindInfo.m_nGrade;
		ItemScript._GuildRankInfo.m_szGuildName = FindInfo.m_szGuildName;
		ItemScript._GuildRankInfo.m_nRank = FindInfo.m_nRank;
		ItemScript._GuildRankInfo.m_nEmblem = FindInfo.m_nEmblem;
		ItemScript._GuildRankInfo.m_nCurUserCnt = FindInfo.m_nCurUserCnt;
		ItemScript._GuildRankInfo.m_nGuildPoint = FindInfo.m_nGuildPoint;
		
		// 회원이 꽉 차있으면 신청버튼 비활성
		if(ItemScript.Btn_GuildRequest != null)
		{
			if(FindInfo.m_nCurUserCnt >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue)
			{
				ItemScript.Btn_GuildRequest.isEnabled = false;
				if(ItemScript.Label_GuildRequest != null)
				{
					ItemScript.Label_GuildRequest.color = new Color(255,255,255,255);
				}
			}
			else
			{
				ItemScript.Btn_GuildRequest.isEnabled = true;
				if(ItemScript.Label_GuildRequest != null)
				{
					ItemScript.Label_GuildRequest.color = new Color32(246,191,40,255);
				}
			}
		}
		
		ItemScript.Label_Name.text = FindInfo.m_szGuildName;
		ItemScript.Label_Rank.text = FindInfo.m_nRank.ToString();
		
		// Same name match as the suggestion rows, so a found guild the player applied to shows the
		// cancel button.
		if(FindInfo.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
		{
			if(ItemScript.Spr_Background != null) ItemScript.Spr_Background.color = ItemScript.MyListColor;
			ItemScript.OnGuildRequestCancel();
		}
		else
		{
			if(ItemScript.Spr_Background != null) ItemScript.Spr_Background.color = ItemScript.NormalListColor;
			ItemScript.OffGuildRequestCancel();			
		}
		
		TownMaster.Instance.SetGuildEmblemImage(ref ItemScript.Spr_Emblem1, 
													ref ItemScript.Spr_Emblem2,
													ref ItemScript.Spr_Emblem3,
													ref ItemScript.Spr_Emblem4,
													FindInfo.m_nEmblem);
			
			TownMaster.Instance.SetGuildClassImage(ref ItemScript.Spr_Class1,
													ref ItemScript.Spr_Class2,
													FindInfo.m_nGrade);
		ItemScript.Label_GP.text = FindInfo.m_nGuildPoint.ToString();
		ItemScript.Label_NowMember.text = FindInfo.m_nCurUserCnt.ToString();
		ItemScript.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
		
		// 메시지 타겟 설정
		ItemScript.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
		ItemScript.Msg_Request.target = TownMaster.Instance._GuildViewController.gameObject;
		ItemScript.Msg_Cancel.target = gameObject;
					
		// 보더 parent 설정
		NewItem.name = FindInfo.m_szGuildName;
		NewItem.transform.parent = Grid_SearchGuildList.transform;
		NewItem.transform.localPosition = new Vector3(0,0,0);
		NewItem.transform.localScale = new Vector3(1,1,1);
		
		if(NewItem.GetComponent<UIPanel>() != null)
		{
			Destroy(NewItem.GetComponent<UIPanel>());
		}
		
		List_SearchGuildList.Add(ItemScript);
					
		// Grid 속성 설정
		Grid_SearchGuildList.repositionNow = true;
		Grid_SearchGuildList.Reposition();
	}
	
	
	// 랭킹 리스트 갱신 (길드신청 or 길드 신청 취소 상황에 대비)
	public void UpdateGuildRankingList()
	{
		// Ranking counterpart of UpdateSearchGuildList, with the same name match and coloring.
		for(int i = 0; i < List_RankGuildList.Count; i++)
		{
			if(List_RankGuildList[i]._GuildRankInfo.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
			{
				if(List_RankGuildList[i].Spr_Background != null) List_RankGuildList[i].Spr_Background.color = List_RankGuildList[i].MyListColor;
				List_RankGuildList[i].OnGuildRequestCancel();
			}
			else
			{
				if(List_RankGuildList[i].Spr_Background != null) List_RankGuildList[i].Spr_Background.color = List_RankGuildList[i].NormalListColor;
				List_RankGuildList[i].OffGuildRequestCancel();			
			}
		}
	}
	
	// 추천 랭크 길드리스트 정보 표시
	public void SettingGuildRankingList(WD_GuildStruct.GuildRankInfoList List)
	{
		if(Debug.isDebugBuild) Debug.Log("SettingSuggestGuildList");
		
		// Called by OpenGuildRankingMenu with the cached list, or by the ranking ACK with fresh
		// data. Both paths fully replace the grid contents.
		if(DPanel_RankGuildList != null)
		{
			TownMaster.Instance.InitDragPanel(ref DPanel_RankGuildList);
		}
		
		// 기존 아이템 삭제
		TownMaster.Instance.DeleteGridList(Grid_RankGuildList);
		List_RankGuildList.Clear();
		
		// 그리드 초기화
		Grid_RankGuildList.repositionNow = true;
		Grid_RankGuildList.Reposition();
		
		// 엡솔루트가 아니면 경고문 안뜬다
		Label_NoRankingGuild.enabled = false;
		
		// 길드 정보가 없으면 길드가 없다는 경고문 OPEN
		if(List.elementVector.Count <= 0)
		{
			Label_NoRankingGuild.enabled = true;
		}
		
		foreach(WD_GuildStruct.GuildRankInfo element in List.elementVector)
		{
			// Item 생성
			GameObject NewItem = (GameObject)Instantiate(Prefab_RankListItem, new Vector3(0,0,0), Quaternion.identity);
			
			// Item 스크립트 가져오기
			Guild_NoGuildRankListItemView ItemScript = NewItem.GetComponent<Guild_NoGuildRankListItemView>();
			
			// Item 데이터 수정
			ItemScript._GuildRankInfo = element;
			ItemScript.Label_Name.text = element.m_szGuildName;
			ItemScript.Label_Rank.text = element.m_nRank.ToString();

			if(ItemScript.Spr_Rank != null)
			{
				// Ranks 1, 2 and 3 get IconRank00, IconRank01 and IconRank02. Every other value,
				// including 0 or negative ranks, gets IconRank03.
				if(element.m_nRank == 1)
				{
					ItemScript.Spr_Rank.spriteName = "IconRank00";
				}
				else if(element.m_nRank == 2)
				{
					ItemScript.Spr_Rank.spriteName = "IconRank01";
				}
				else if(element.m_nRank == 3)
				{
					ItemScript.Spr_Rank.spriteName = "IconRank02";
				}
				else
				{
					ItemScript.Spr_Rank.spriteName = "IconRank03";
				}		
			}
					
			if(element.m_szGuildName == GuildManager.Instance.MyGuildDetailInfo.m_szName)
			{
				if(ItemScript.Spr_Background != null) ItemScript.Spr_Background.color = ItemScript.MyListColor;
				ItemScript.OnGuildRequestCancel();
			}
			else
			{
				if(ItemScript.Spr_Background != null) ItemScript.Spr_Background.color = ItemScript.NormalListColor;
				ItemScript.OffGuildRequestCancel();			
			}
			// Passes both the current and previous rank to the row.
			ItemScript.SetRank(element.m_nRank, element.m_nPreRanking);
			
			TownMaster.Instance.SetGuildEmblemImage(ref ItemScript.Spr_Emblem1, 
													ref ItemScript.Spr_Emblem2,
													ref ItemScript.Spr_Emblem3,
													ref ItemScript.Spr_Emblem4,
													element.m_nEmblem);
			
			TownMaster.Instance.SetGuildClassImage(ref ItemScript.Spr_Class1,
													ref ItemScript.Spr_Class2,
													element.m_nGrade);
			ItemScript.Label_GP.text = element.m_nGuildPoint.ToString();
			ItemScript.Label_NowMember.text = element.m_nCurUserCnt.ToString();
			ItemScript.Label_MaxMember.text = TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue.ToString();
			
			// 회원이 꽉 차있으면 신청버튼 비활성
			if(ItemScript.Btn_GuildRequest != null)
			{
				// Same full-guild rule as the suggestion list. The enabled branch also sets the
				// apply label color.
				if(element.m_nCurUserCnt >= TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue)
				{
					ItemScript.Btn_GuildRequest.isEnabled = false;
					if(ItemScript.Label_GuildRequest != null)
					{
						ItemScript.Label_GuildRequest.color = new Color(255,255,255,255);
					}
				}
				else
				{
					ItemScript.Btn_GuildRequest.isEnabled = true;
					if(ItemScript.Label_GuildRequest != null)
					{
						ItemScript.Label_GuildRequest.color = new Color32(246,191,40,255);
					}
				}
			}
			
			// 메시지 타겟 설정
			ItemScript.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
			ItemScript.Msg_Request.target = TownMaster.Instance._GuildViewController.gameObject;
			ItemScript.Msg_Cancel.target = gameObject;
			
			string tmpStr = "00000000";
			element.m_nRank.ToString(tmpStr);
			
			// 보더 parent 설정
			NewItem.name = element.m_nRank.ToString(tmpStr);
			NewItem.transform.parent = Grid_RankGuildList.transform;
			NewItem.transform.localPosition = new Vector3(0,0,0);
			NewItem.transform.localScale = new Vector3(1,1,1);
			
			if(NewItem.GetComponent<UIPanel>() != null)
			{
				Destroy(NewItem.GetComponent<UIPanel>());
			}
			
			List_RankGuildList.Add(ItemScript);
		}
	
		// Grid 속성 설정
		Grid_RankGuildList.repositionNow = true;
		Grid_RankGuildList.Reposition();
	}


	// 길드 호노 상점 리스트 정보 표시
	public void SettingGuildHonorShopList()
	{
		// The honor shop view is initialized before its list is built, and this runs on every
		// honor shop tab open.
		_Guild_HonorShopView.Init();
		_Guild_HonorShopView.SettingHonorShopList();
	}
	
	
	// 길드 만들기
	public void OpenMakeGuild()
	{
		// The checks run in order: a pending application shows the notice window, then too low a
		// level, then too little gold. Only when all pass does the make popup open with its price.
		if(GuildManager.Instance.GetMyGuildJoinState() == WD_Define.GUILD_JOIN_STATE.GJS_REGISTERING)
		{
			OpenGuildMakeNoticeWindow();
		}
		else
		{
			// For example, if the table requires level 10 and the player is level 9, the warning
			// text has %1 replaced by 10 and no popup opens.
			if(UserDataManager.Instance.GetLevel() < TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_PLAYERLEVEL).GlobalTypeValue)
			{
				string NoticeMessage = TableManager.GetETCString(350001505);
				NoticeMessage = NoticeMessage.Replace("%1", TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_PLAYERLEVEL).GlobalTypeValue.ToString());
				TownMaster.Instance.OnWarnningMessage(NoticeMessage);
			}
			else if(UserDataManager.Instance.GetGold(false) < TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_GOLD).GlobalTypeValue)
			{
				string NoticeMessage = TableManager.GetETCString(350001506);
				// The gold shortfall warning shows the required cost passed through
				// NumberFormatConverter, the same format as the price label.
				NoticeMessage = NoticeMessage.Replace("%1", TownMaster.Instance.NumberFormatConverter(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_GOLD).GlobalTypeValue));
				TownMaster.Instance.OnWarnningMessage(NoticeMessage);
			}
			else
			{
				Label_MakeGuildPrice.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetGlobalCommunityByType(WD_Define.COMMUNITY_VALUE_TYPE.GT_MAKEGUILD_NEED_GOLD).GlobalTypeValue);
				Guild_Make.SetActive(true);
				// Registers CloseMakeGuild by name with the back button, like the other popups.
				BackButtonManager.Instance.AddBackMessage(gameObject, "CloseMakeGuild");
			}
		}
	}
	
	// 길드 만들기
	public void CloseMakeGuild()
	{
		Guild_Make.SetActive(false);
	}
	
	// 길드신청 취소
	public void CancelGuildRequest()
	{
		// Cancelling an application uses the same server request path as leaving a guild.
		ReqGuildOut();
	}


	public void SettingRequestGuild(WD_GuildStruct.GuildDetailInfo _GuildDetailInfo)
	{
		if(RequestGuild != null)
		{
			RequestGuild.Label_Name.text = _GuildDetailInfo.m_szName;

			// A rank of 0 or less shows "-" rather than a number. For example, 0 shows "-" and 5
			// shows "5".
			if(_GuildDetailInfo.m_nRank <= 0)
			{
				RequestGuild.Label_Rank.text = "-";
			}
			else
			{
				RequestGuild.Label_Rank.text = _GuildDetailInfo.m_nRank.ToString();
			}
				
			TownMaster.Instance.SetGuildEmblemImage(ref RequestGuild.Spr_Emblem1, 
													ref RequestGuild.Spr_Emblem2,
													ref RequestGuild.Spr_Emblem3,
													ref RequestGuild.Spr_Emblem4,
													_GuildDetailInfo.m_nEmblem);

			// The class image uses m_nCurrentGrade from the detail info, unlike the list rows,
			// which use the rank info's grade.
			TownMaster.Instance.SetGuildClassImage(ref RequestGuild.Spr_Class1,
													ref RequestGuild.Spr_Class2,
													_GuildDetailInfo.m_nCurrentGrade);

			RequestGuild.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
		}

		if(RequestGuild_Ranking != null)
		{
			RequestGuild_Ranking.Label_Name.text = _GuildDetailInfo.m_szName;

			if(_GuildDetailInfo.m_nRank <= 0)
			{
				RequestGuild_Ranking.Label_Rank.text = "-";
			}
			else
			{
				RequestGuild_Ranking.Label_Rank.text = _GuildDetailInfo.m_nRank.ToString();
			}

			// Same icon mapping as the ranking list, so a guild with rank 0 shows IconRank03 next
			// to a "-" rank.
			if(_GuildDetailInfo.m_nRank == 1)
			{
				RequestGuild_Ranking.Spr_Rank.spriteName = "IconRank00";
			}
			else if(_GuildDetailInfo.m_nRank == 2)
			{
				RequestGuild_Ranking.Spr_Rank.spriteName = "IconRank01";
			}
			else if(_GuildDetailInfo.m_nRank == 3)
			{
				RequestGuild_Ranking.Spr_Rank.spriteName = "IconRank02";
			}
			else
			{
				RequestGuild_Ranking.Spr_Rank.spriteName = "IconRank03";
			}
			TownMaster.Instance.SetGuildEmblemImage(ref RequestGuild_Ranking.Spr_Emblem1, 
													ref RequestGuild_Ranking.Spr_Emblem2,
													ref RequestGuild_Ranking.Spr_Emblem3,
													ref RequestGuild_Ranking.Spr_Emblem4,
													_GuildDetailInfo.m_nEmblem);

			TownMaster.Instance.SetGuildClassImage(ref RequestGuild_Ranking.Spr_Class1,
													ref RequestGuild_Ranking.Spr_Class2,
													_GuildDetailInfo.m_nCurrentGrade);

			RequestGuild_Ranking.Msg_Info.target = TownMaster.Instance._GuildViewController.gameObject;
			RequestGuild_Ranking.Label_GP.text = _GuildDetailInfo.m_nGuildPoint.ToString();
		}
	}

	/// <summary>
	/// Shows both pending-application rows and hides the two no-guild labels. Each reference is
	/// null-checked, so either tab may lack these objects.
	/// </summary>
	public void OnRequestGuild()
	{
		if(Obj_RequestGuildInfo != null)
		{
			Obj_RequestGuildInfo.SetActive(true);
		}

		if(Obj_RequestGuildInfo_Ranking != null)
		{
			Obj_RequestGuildInfo_Ranking.SetActive(true);
		}

		if(Label_NoGuildSearch != null)
		{
			Label_NoGuildSearch.enabled = false;
		}

		if(Label_NoGuildRanking != null)
		{
			Label_NoGuildRanking.enabled = false;
		}
	}


	/// <summary>
	/// Reverse of OnRequestGuild: hides the pending rows and shows the no-guild labels.
	/// </summary>
	public void OffRequestGuild()
	{
		if(Obj_RequestGuildInfo != null)
		{
			Obj_RequestGuildInfo.SetActive(false);
		}

		if(Obj_RequestGuildInfo_Ranking != null)
		{
			Obj_RequestGuildInfo_Ranking.SetActive(false);
		}

		if(Label_NoGuildSearch != null)
		{
			Label_NoGuildSearch.enabled = true;
		}

		if(Label_NoGuildRanking != null)
		{
			Label_NoGuildRanking.enabled = true;
		}
	}
#endregion
	
	
#region REQ

	// 길드 추천 리스트
	public void ReqSuggestList(Int64 UserDBKey)
	{
		// Each Req* method builds three delegates and passes them to AsyncProcess. The send
		// delegate creates the message and gives recv_proc to Send so the reply reaches the
		// receive delegate. The receive delegate tells ACK from NAK by repository_id. UserDBKey is
		// only logged and not put on the message.
		AsyncSocket.Send_Process _Send_Process = null;
		AsyncSocket.Recv_Process _Recv_Process = null;
		AsyncSocket.Error_Process _Error_Process = null;
		
		// 소켓 송신 정의
		_Send_Process = delegate(AsyncSocket.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ msg = WD_ProtocolGuild.CGS_SUGGEST_GUILD_REQ.CreateInstance();
			if(Debug.isDebugBuild) Debug.Log("해비타트 중심 길드 리스트 신청 : " + UserDBKey);
			
			AsyncSocket.Instance.Send(msg, recv_proc);
		};
	
		// 소켓 정상 수신 정의
		_Recv_Process = delegate(object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			// 해비타트 중심 길드 리스트 수령 완료
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK")
			{
				WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK msg = _protocol as WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK;
				if(Debug.isDebugBuild) Debug.Log("해비타트 중심 길드 리스트 수령 완료 : " + msg.m_kSuggestList.elementVector.Count);
				
				// 리스트 정보 표시
				SettingSuggestGuildList(msg.m_kSuggestList);
			}
			
			// 해비타트 중심 길드 리스트 수령 실패
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK")
			{
				WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK msg = _protocol as WD_ProtocolGuild.GSC_SUGGEST_GUILD_NAK;
				if(Debug.isDebugBuild) Debug.Log("해비타트 중심 길드 리스트 수령 실패 : " + msg.m_wErrorCode);
				
				// On NAK the error code goes to TownMaster's town warning handler, and the grid
				// keeps its previous rows.
				TownMaster.Instance.DetectTownWarnning(msg.m_wErrorCode, "WD_ProtocolGuild");
			}
		};
	
		// 소켓 에러 수신 정의
		_Error_Process = delegate(System.Exception error)
		{
			System.Exception exception = error;
		};
	
		// 해당 내용으로 소켓 통신 실행
		AsyncSocket.Instance.AsyncProcess(_Send_Process, _Recv_Process, _Error_Process);
	}
	
	// 길드 랭킹
	public void ReqGuildRankingList(Int64 UserDBKey)
	{
		AsyncSocket.Send_Process _Send_Process = null;
		AsyncSocket.Recv_Process _Recv_Process = null;
		AsyncSocket.Error_Process _Error_Process = null;
		
		// 소켓 송신 정의
		_Send_Process = delegate(AsyncSocket.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_GUILD_RANK_REQ msg = WD_ProtocolGuild.CGS_GUILD_RANK_REQ.CreateInstance();
			if(Debug.isDebugBuild) Debug.Log("길드 랭킹 리스트 신청 : " + UserDBKey);
			
			AsyncSocket.Instance.Send(msg, recv_proc);
		};
	
		// 소켓 정상 수신 정의
		_Recv_Process = delegate(object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			// 길드 랭킹 리스트 수령 완료
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_RANK_ACK")
			{
				WD_ProtocolGuild.GSC_GUILD_RANK_ACK msg = _protocol as WD_ProtocolGuild.GSC_GUILD_RANK_ACK;
				if(Debug.isDebugBuild) Debug.Log("길드 랭킹 리스트 수령 완료 : "  + msg.m_kHighRankList.elementVector.Count);
				
				// The old cached list is emptied before the reference is replaced, so later
				// ranking tab opens use only this reply.
				GuildManager.Instance.MyGuildRankInfoList.elementVector.Clear();
				GuildManager.Instance.MyGuildRankInfoList = msg.m_kHighRankList;
				
				SettingGuildRankingList(msg.m_kHighRankList);
				
				// A remaining ranking time of zero or less falls back to 300 seconds. For example,
				// 0 becomes 300 and 120 stays 120. The reward time is passed on unchanged.
				if(msg.m_nRemainRankingSec <= 0)
				{
					TownMaster.Instance._GuildViewController.SettingRankingRefreshRemainTime(300.0f, msg.m_nRemainRewardSec);
				}
				else
				{
					TownMaster.Instance._GuildViewController.SettingRankingRefreshRemainTime(msg.m_nRemainRankingSec, msg.m_nRemainRewardSec);
				}
				// The controller's countdown is started only after its times are set in the call
				// above.
				TownMaster.Instance._GuildViewController.OnRankingRefreshRemainTime();
			}
			
			// 길드 랭킹 리스트 수령 실패
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_RANK_NAK")
			{
				WD_ProtocolGuild.GSC_GUILD_RANK_NAK msg = _protocol as WD_ProtocolGuild.GSC_GUILD_RANK_NAK;
				if(Debug.isDebugBuild) Debug.Log("길드 랭킹 리스트 수령 실패 : " + msg.m_wErrorCode);
				
				TownMaster.Instance.DetectTownWarnning(msg.m_wErrorCode, "WD_ProtocolGuild");
			}
		};
	
		// 소켓 에러 수신 정의
		_Error_Process = delegate(System.Exception error)
		{
			System.Exception exception = error;
		};
	
		// 해당 내용으로 소켓 통신 실행
		AsyncSocket.Instance.AsyncProcess(_Send_Process, _Recv_Process, _Error_Process);
	}

	// 길드 조회
	public void ReqFindGuildList(Int64 UserDBKey, string GuildName)
	{
		AsyncSocket.Send_Process _Send_Process = null;
		AsyncSocket.Recv_Process _Recv_Process = null;
		AsyncSocket.Error_Process _Error_Process = null;
		
		// 소켓 송신 정의
		_Send_Process = delegate(AsyncSocket.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_FIND_GUILD_REQ msg = WD_ProtocolGuild.CGS_FIND_GUILD_REQ.CreateInstance();
			// The search term is the only field set on the request.
			msg.m_szGuildName = GuildName;
			if(Debug.isDebugBuild) Debug.Log("길드 조회 신청 : " + GuildName);
			
			AsyncSocket.Instance.Send(msg, recv_proc);
		};
	
		// 소켓 정상 수신 정의
		_Recv_Process = delegate(object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			// 길드 조회 완료
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_FIND_GUILD_ACK")
			{
				WD_ProtocolGuild.GSC_FIND_GUILD_ACK msg = _protocol as WD_ProtocolGuild.GSC_FIND_GUILD_ACK;
				if(Debug.isDebugBuild) Debug.Log("길드 조회 리스트 수령 완료 : " + msg.m_kInfo.m_szGuildName + ", " + msg.m_kInfo.m_nRank);
				
				// 리스트 정보 표시
				SettingFindGuildList(msg.m_kInfo);
			}
			
			// 길드 조회 실패
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_FIND_GUILD_NAK")
			{
				WD_ProtocolGuild.GSC_FIND_GUILD_NAK msg = _protocol as WD_ProtocolGuild.GSC_FIND_GUILD_NAK;
				if(Debug.isDebugBuild) Debug.Log("길드 조회 실패 : " + msg.m_wErrorCode);
				
				TownMaster.Instance.DetectTownWarnning(msg.m_wErrorCode, "WD_ProtocolGuild");
			}
		};
	
		// 소켓 에러 수신 정의
		_Error_Process = delegate(System.Exception error)
		{
			System.Exception exception = error;
		};
	
		// 해당 내용으로 소켓 통신 실행
		AsyncSocket.Instance.AsyncProcess(_Send_Process, _Recv_Process, _Error_Process);
	}
	
	
	// 길드 신청 취소
	public void ReqGuildOut()
	{
		AsyncSocket.Send_Process _Send_Process = null;
		AsyncSocket.Recv_Process _Recv_Process = null;
		AsyncSocket.Error_Process _Error_Process = null;
		
		// 소켓 송신 정의
		_Send_Process = delegate(AsyncSocket.Recv_Process recv_proc)
		{
			WD_ProtocolGuild.CGS_GUILD_OUT_REQ msg = WD_ProtocolGuild.CGS_GUILD_OUT_REQ.CreateInstance();
			if(Debug.isDebugBuild) Debug.Log("길드 탈퇴 or 신청 취소 : ");
			msg.m_byType = 0;
					
			AsyncSocket.Instance.Send(msg, recv_proc);
		};
	
		// 소켓 정상 수신 정의
		_Recv_Process = delegate(object protocol)
		{
			ReaL.Protocol _protocol = (ReaL.Protocol)protocol;
			
			// 길드정보 수령 완료
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_OUT_ACK")
			{
				WD_ProtocolGuild.GSC_GUILD_OUT_ACK msg = _protocol as WD_ProtocolGuild.GSC_GUILD_OUT_ACK;
				if(Debug.isDebugBuild) Debug.Log("길드 탈퇴 or 신청 취소");
				// 로그 : 길드 탈퇴 or 길드 신청 취소 
				// m_nGuildIdentity(길드고유번호), m_szGuildName(길드이름), Type(0 = 길드 신청 취소, 1 = 길드 탈퇴)
				PjwdLogUtility.Guild_Leave(GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity, GuildManager.Instance.GetMyGuildDetailInfo().m_szName, "1");

				// 길드 정보 비우기
				GuildManager.Instance.GuildOut();
				
				// 상태를 알려준다
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002197));
				
				// Refresh
				UpdateSearchGuildList();
				// Both lists are recolored even if only one tab is visible, since either may be
				// opened next without a new request.
				UpdateGuildRankingList();
				OffRequestGuild();
			}
			
			// 실패
			if(_protocol.repository_id() == "WD_ProtocolGuild.GSC_GUILD_OUT_NAK")
			{
				WD_ProtocolGuild.GSC_GUILD_OUT_NAK msg = _protocol as WD_ProtocolGuild.GSC_GUILD_OUT_NAK;
				if(Debug.isDebugBuild) Debug.Log("ReqGuildOut 실패 - " + msg.m_wErrorCode);
				
				TownMaster.Instance.DetectTownWarnning(msg.m_wErrorCode, "WD_ProtocolGuild");
			}
		};
	
		// 소켓 에러 수신 정의
		_Error_Process = delegate(System.Exception error)
		{
			System.Exception exception = error;
		};
	
		// 해당 내용으로 소켓 통신 실행
		AsyncSocket.Instance.AsyncProcess(_Send_Process, _Recv_Process, _Error_Process);
	}
#endregion

}
