/*
 * Drives a ranking screen with three tabbed lists and a reward-guide overlay, building each list
 * from ranking data held in public fields. SettingMyLeagueList and SettingtopUserList first fill
 * the player's own summary (SettingMyDataLeague or SettingMyDataTotal), then clear a grid and add
 * one instantiated row per list entry; SettingGuildList only rebuilds its grid. These builders
 * read the list fields without null checks, so the lists must be assigned before they run. The
 * summary methods rewrite the league grade of the info object they get and store results in
 * GlobalData fields. OnSelectCategory and ForceSelectCategory switch tabs through parallel arrays,
 * LateUpdate refreshes the reward countdown every frame, and both auto-scroll helpers move a list
 * with a SpringPanel.
 */
using UnityEngine;
using System;
using WD_Struct;
using TBL;

public class RankingView : MonoBehaviour {
	/// <summary>
	/// Player's own entry and the league list; the first is passed to SettingMyDataLeague, which
	/// can change its m_nLeagueGrade in place, and its grade also chooses the highlighted guide
	/// row.
	/// </summary>
	public TotalRankingUserInfo _UserRankingUserInfo;
	public TotalRankingUserInfoList _UserRankingUserInfoList;
	/// <summary>
	/// Player's own entry and the top-user list; SettingGuildList also builds from
	/// _TotalRankingUserInfoList.
	/// </summary>
	public TotalRankingUserInfo _TotalRankingUserInfo;
	public TotalRankingUserInfoList _TotalRankingUserInfoList;

	/// <summary>
	/// ScrollViews, Taps and TapControllerViews are indexed in parallel by tab number, so Taps and
	/// TapControllerViews need at least as many elements as ScrollViews.
	/// </summary>
	public GameObject[] ScrollViews;
	public UICheckbox[] Taps;
	public TapObjectView[] TapControllerViews;

	public UIGrid Grid_MyLeagueList;
	public UIGrid Grid_TopUserList;
	public UIGrid Grid_GuildList;
	public GameObject Obj_MyLeagueListItem;
	public GameObject Obj_TopuserListItem;
	public GameObject Obj_GuildListItem;
	public UILabel Label_NoTopUser;
	public UILabel Label_RemainRewardTime;

	//------- LeagueList -------
	public UISprite Spr_MyClassBG;
	public UISprite Spr_MyClassFrontBG;
	public UISprite Spr_MyClassLeague1;
	public UISprite Spr_MyClassLeague1_BG;
	public UISprite Spr_MyClassLeague2;
	public UILabel Label_MyClassLeague;
	public UILabel Label_MyRankLeague;
	public UILabel Label_MyBPLeague;
	public UILabel Label_AttSuccessLeague;
	public UILabel Label_DefSuccessLeague;
	public UILabel Label_MyPercent;
	public UIDraggablePanel DragPanel_MyLeagueList;
	/// <summary>
	/// Target Y for the league-list spring scroll, kept between calls: it changes only when the
	/// player's nick is found in the list.
	/// </summary>
	private int iMyLeaguePosY = 0;
	private int iMyLeaguePosYOffset = 0;

	public UISprite Spr_Reward;
	public UILabel Label_Reward;
	public UISprite Spr_Gold;
	public UISprite Spr_ManaStone;
	public UISprite Spr_Soul;
	public UISprite Spr_Crystal;

	//------- TotalList -------
	public UISprite Spr_MyClassTotal1;
	public UISprite Spr_MyClassTotal2;
	public UISprite Spr_MyClassTotal3;
	public UILabel Label_MyName;
	public UILabel Label_MyLevel;
	public UILabel Label_MyRankTotal;
	public UILabel Label_MyBPTotal;
	public UILabel Label_AttSuccessTotal;
	public UILabel Label_DefSuccessTotal;
	public UISprite Spr_MyRankTotal;
	public UILabel Label_GuildName;

	public UISprite Spr_Emblem_BG;
	public UISprite Spr_Emblem_Mark;
	public UISprite Spr_Emblem_Frame;
	public UISprite Spr_Emblem_Nation;

	public bool isMyLeagueExsit = false;
	public GameObject Obj_NoLeague;
	public UILabel Label_NoLeagueRemainTime;

	public RankingPopupView _RankingPopupView;
	public LeagueGradeWindowView _LeagueGradeWindowView;

	//------- RankingGuide View -------
	public GameObject Obj_RankingGuideView;
	public UIDraggablePanel DragPanel_RankingGuideList;
	public UIGrid Grid_RankingGuideList;
	public GameObject Obj_RankingRewardListPrefab;
	private int iMyLeagueGuidePosY = 0;
	private int iMyLeagueGuidePosYOffset = 0;
	public UISprite Spr_BattlePointGuide;		//	battle point top icon
	public UISprite Spr_LeagueGuide;			//	league top icon
	public GameObject Obj_BattlePointGuide;
	public GameObject Obj_LeagueGuide;
	public UILabel Label_Info;

	/// <summary>
	/// A list builder stops once index exceeds this value, and index starts at 0, so up to
	/// LimitListCount + 1 rows (31 with the default) are added.
	/// </summary>
	public int LimitListCount = 30;

	/// <summary>
	/// Seconds left, recomputed every LateUpdate from the stored remaining time minus the real time
	/// elapsed since the ranking start time.
	/// </summary>
	private float NowRemainTime = 0f;
	private int remainHour = 6;

	void Start(){
	}
	
	void LateUpdate(){
		// A negative stored remaining time turns the countdown off, and both labels keep their
		// last text.
		if( UserDataManager.Instance.RankingRemainTime < 0f )
			return;
		// Example: RankingRemainTime 90000 with 3600 seconds elapsed gives 86400, a TimeSpan of 1
		// day and 0 hours.
		NowRemainTime = UserDataManager.Instance.RankingRemainTime - (Time.realtimeSinceStartup - GlobalData.Instance.RankingStartTime);

		TimeSpan stop_watch_view = TimeSpan.FromSeconds(NowRemainTime);
		string str_time = TableManager.GetETCString(350002030);

		// %1 takes the day count and %2 the hours left within the day (0 to 23), so remaining
		// minutes are not shown.
		str_time = str_time.Replace("%1",stop_watch_view.Days.ToString());
		str_time = str_time.Replace("%2",stop_watch_view.Hours.ToString());

		Label_RemainRewardTime.text = str_time;

		str_time = TableManager.GetETCString(350002031);

		str_time = str_time.Replace("%1",stop_watch_view.Days.ToString());
		str_time = str_time.Replace("%2",stop_watch_view.Hours.ToString());

		Label_NoLeagueRemainTime.text = str_time;
	}

	/// <summary>
	/// Button handler: the clicked object's ButtonObjectController.BtnIndex chooses the tab.
	/// Objects without that component are ignored.
	/// </summary>
	public void OnSelectCategory( GameObject go ){
		ButtonObjectController md = go.GetComponent<ButtonObjectController>();
		if( md != null ){
			for(int i=0; i<ScrollViews.Length; i++){
				GameObject _View = ScrollViews[i];
				if( i == md.BtnIndex ){
					_View.gameObject.SetActive(true);
					TapControllerViews[i].Checked();
				}
				else{
					_View.gameObject.SetActive(false);
					TapControllerViews[i].DisCheck();
				}
			}

			// Tab 0 shows the no-league panel only when the player's league info exists and its
			// grade is 0 or less. When the info is null, the panel is hidden.
			if( md.BtnIndex == 0 ){
				Label_Info.text = TableManager.GetETCString(350002026);
				if( _UserRankingUserInfo != null && _UserRankingUserInfo.m_nLeagueGrade <= 0 ){
					Obj_NoLeague.SetActive(true);
					Label_Info.text = TableManager.GetETCString(350002027);
				}
				else{
					Obj_NoLeague.SetActive(false);
				}
			}
			else if( md.BtnIndex == 1 ){
				Label_Info.text = TableManager.GetETCString(350002028);
				Obj_NoLeague.SetActive(false);
			}
			else{
				Label_Info.text = TableManager.GetETCString(350002185);
				Obj_NoLeague.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Same tab switch as OnSelectCategory, but it takes the tab number directly and also sets each
	/// UICheckbox, so the tab look matches when the switch comes from code instead of a click.
	/// </summary>
	public void ForceSelectCategory( int Number){
		for(int i=0; i<ScrollViews.Length; i++){

			GameObject _View = ScrollViews[i];
			GameObject _Tab = Taps[i].gameObject;
			if( i == Number ){
				_Tab.GetComponent<UICheckbox>().isChecked = true;
				_View.gameObject.SetActive(true);
				TapControllerViews[i].Checked();
			}
			else{
				_Tab.GetComponent<UICheckbox>().isChecked = false;
				_View.gameObject.SetActive(false);
				TapControllerViews[i].DisCheck();
			}
		}
		
		if( Number == 0 ){
			Label_Info.text = TableManager.GetETCString(350002026);
			
			if( _UserRankingUserInfo != null && _UserRankingUserInfo.m_nLeagueGrade <= 0 ){
				Obj_NoLeague.SetActive(true);
				Label_Info.text = TableManager.GetETCString(350002027);
			}
			else{
				Obj_NoLeague.SetActive(false);
			}
		}
		else if( Number == 1 ){
			Label_Info.text = TableManager.GetETCString(350002028);
			Obj_NoLeague.SetActive(false);
		}
		else{
			Label_Info.text = TableManager.GetETCString(350002185);
			Obj_NoLeague.SetActive(false);
		}
	}

	/// <summary>
	/// The nation-level remap below writes into Info, so a caller's object keeps the new grade. A
	/// remapped grade is still 20 or more, so running this again on the same object leaves it
	/// unchanged.
	/// </summary>
	public void SettingMyDataLeague( TotalRankingUserInfo Info ){
		// 랭킹에 참여하고 있음
		if( Info.m_nLeagueGrade > 0 ){
			// 국가급이면 랭크 정보 변경
			if( Info.m_nLeagueGrade >= 20 ){
				// Grade 20 or more is replaced by rank: 1→25, 2→24, 3→23, 4–10→22, 11–100→21. Rank
				// above 100 (or 0 or less) keeps the server grade, e.g. rank 150 stays at 20.
				if( Info.m_nRanking == 1 ){
					Info.m_nLeagueGrade = 25;
				}
				else if( Info.m_nRanking == 2 ){
					Info.m_nLeagueGrade = 24;
				}
				else if( Info.m_nRanking == 3 ){
					Info.m_nLeagueGrade = 23;
				}
				else if( Info.m_nRanking >= 4 && Info.m_nRanking <= 10 ){
					Info.m_nLeagueGrade = 22;
				}
				else if( Info.m_nRanking >= 11 && Info.m_nRanking <= 100 ){
					Info.m_nLeagueGrade = 21;
				}
			}
			// 랭킹 정보가 있을 경우
			if( TBL.WD_SingleRanking.SingleRankingInfo.map.ContainsKey( ( short )Info.m_nLeagueGrade ) ){
				
				// Set Background
				Spr_MyClassBG.spriteName = GetSpriteNameToGrade( Info.m_nLeagueGrade );
				Spr_MyClassLeague2.enabled = true;
				TownMaster.Instance.SetSingleRankClassImage( ref Spr_MyClassLeague1, ref Spr_MyClassLeague2, Info.m_nLeagueGrade );
				TownMaster.Instance.SetSingleRankClassImageBG( ref Spr_MyClassLeague1_BG, Info.m_nLeagueGrade );
				// Set Info
				Label_MyClassLeague.text = TableManager.GetETCString( TableManager.GetClassNameIndexForRankingClass( Info.m_nLeagueGrade ) );
				Label_MyRankLeague.text = Info.m_nRanking.ToString();
				Label_MyBPLeague.text = Info.m_nBattlePoint.ToString();
				Label_AttSuccessLeague.text = Info.m_nWinCount.ToString();
				Label_DefSuccessLeague.text = Info.m_nDefenceCount.ToString();

				// Percentage is clamped to 0–100. Below 1 it keeps one decimal (0.37 → "0.4"),
				// otherwise it is rounded to a whole number (37.6 → "38").
				if( Info.m_fPersentage < 0 )
					Info.m_fPersentage = 0;
				else if( Info.m_fPersentage > 100 )
					Info.m_fPersentage = 100;

				string Percent = String.Empty;
				if( Info.m_fPersentage < 1 )
					Percent = String.Format( "{0:F1}" , Info.m_fPersentage );
				else
					Percent = String.Format( "{0:F0}" , Info.m_fPersentage );

				Label_MyPercent.text = "(" + Percent + "%)";

				// Percentage appears only for ranks above 100; players in the top 100 see just
				// their rank.
				if( Info.m_nRanking > 100 ){
					Label_MyPercent.enabled = true;
				}
				else{
					Label_MyPercent.enabled = false;
				}
			}
		}
		// 랭킹에 참여하지 않음
		else{
			// Not ranked: a placeholder mark replaces the class icon, the second sprite is hidden
			// and the percentage is cleared.
			Spr_MyClassLeague1.spriteName = "GuildMark00";
			Spr_MyClassLeague2.enabled = false;
			Label_MyRankLeague.text = Info.m_nRanking.ToString();
			Label_MyBPLeague.text = Info.m_nBattlePoint.ToString();
			Label_AttSuccessLeague.text = Info.m_nWinCount.ToString();
			Label_DefSuccessLeague.text = Info.m_nDefenceCount.ToString();
			Label_MyPercent.text = string.Empty;
		}

		// Set Reward Info
		SettingRewardInfo( Info.m_nLeagueGrade );

		// Stored grade is capped at 20, so grades 21–25 are all saved as 20.
		if( Info.m_nLeagueGrade >= 20 ){
			GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade = 20;
		}
		else{
			GlobalData.Instance.m_PlayerPrefs_MyLeagueGrade = Info.m_nLeagueGrade;
		}
	}

	/// <summary>
	/// Maps grade to background sprite: 1–5 Panel09, 6–10 Panel10, 11–15 Panel11, 16–25 Panel12.
	/// Any other value, including 0 or negative, falls back to Panel09.
	/// </summary>
	private string GetSpriteNameToGrade( int iGrade ){
		switch( iGrade ){
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			return "Panel09";
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			return "Panel10";
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
			return "Panel11";
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
		case 25:
			return "Panel12";
		default:
			return "Panel09";
		}
	}

	/// <summary>
	/// Grade 0 or less returns early and leaves the previous reward sprite and label unchanged.
	/// </summary>
	public void SettingRewardInfo( int currentGrade ){
		if( currentGrade <=0   )
		{
			return;
		}

		// The reward list is indexed by grade − 1 (grade 1 reads list[0], grade 25 reads
		// list[24]), so it needs at least as many entries as the highest grade passed in.
		int MailBoxIndex = TBL.WD_SingleRanking.SingleRankingReward.list[ currentGrade-1 ].MailBoxIndex;
		// A mail-box index of -1 means no reward, and the reward display is left as it was.
		if( MailBoxIndex != -1 ){
			int iItemIndex = TableManager.GetMailBox( MailBoxIndex ).ItemIndex;

			if( Spr_Reward != null ){
				TownMaster.Instance.SetSpriteImage( ref Spr_Reward, TableManager.GetItemBase( iItemIndex ).SpriteName, TableManager.GetItemBase( iItemIndex ).AtlasName );
			}
			
			// GiftCategory is a string parsed as an enum name. Enum.Parse throws if the string is
			// not a member name.
			WD_Define.GIFT_CATEGORY Category = (WD_Define.GIFT_CATEGORY)Enum.Parse( typeof( WD_Define.GIFT_CATEGORY ), TableManager.GetMailBox( MailBoxIndex ).GiftCategory );

			// The amount shown depends on the category. Items and any other category show the
			// mail's Count.
			switch( Category ){
			case WD_Define.GIFT_CATEGORY.GC_GOLD:
				Label_Reward.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetMailBox( MailBoxIndex ).Gold );
				break;
			case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
				Label_Reward.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetMailBox( MailBoxIndex ).Manastone );
				break;
			case WD_Define.GIFT_CATEGORY.GC_SOUL:
				Label_Reward.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetMailBox( MailBoxIndex ).Soul );
				break;
			case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
				Label_Reward.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetMailBox( MailBoxIndex ).Cash );
				break;
			case WD_Define.GIFT_CATEGORY.GC_ITEM:
				Label_Reward.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetMailBox( MailBoxIndex ).Count );
				break;
			default:
				Label_Reward.text = TownMaster.Instance.NumberFormatConverter( TableManager.GetMailBox( MailBoxIndex ).Count );
				break;
			}
		}
	}

	/// <summary>
	/// Applies the same grade remap as SettingMyDataLeague and also shows a medal sprite for ranks
	/// 1–3. The medal is turned off first, so any other rank leaves it hidden.
	/// </summary>
	public void SettingMyDataTotal( TotalRankingUserInfo Info ){
		// 랭킹에 참여하고 있음
		if( Info.m_nLeagueGrade > 0 ){
			Spr_MyRankTotal.enabled = false;
			// 국가급이면 랭크 정보 변경
			if( Info.m_nLeagueGrade >= 20 ){
				if( Info.m_nRanking == 1 ){
					Info.m_nLeagueGrade = 25;

					Spr_MyRankTotal.enabled = true;
					Spr_MyRankTotal.spriteName = "IconRank00";
				}
				else if( Info.m_nRanking == 2 ){
					Info.m_nLeagueGrade = 24;

					Spr_MyRankTotal.enabled = true;
					Spr_MyRankTotal.spriteName = "IconRank01";
				}
				else if( Info.m_nRanking == 3 ){
					Info.m_nLeagueGrade = 23;

					Spr_MyRankTotal.enabled = true;
					Spr_MyRankTotal.spriteName = "IconRank02";
				}
				else if( Info.m_nRanking >= 4 && Info.m_nRanking <= 10 ){
					Info.m_nLeagueGrade = 22;
				}
				else if( Info.m_nRanking >= 11 && Info.m_nRanking <= 100 ){
					Info.m_nLeagueGrade = 21;
				}
			}
			// 랭킹 정보가 있을 경우
			if( TBL.WD_SingleRanking.SingleRankingInfo.map.ContainsKey( ( short )Info.m_nLeagueGrade ) ){
				// Set Class
				Spr_MyClassTotal2.enabled = true;
				Spr_MyClassTotal3.enabled = true;
				TownMaster.Instance.SetSingleRankClassImage( ref Spr_MyClassTotal1, ref Spr_MyClassTotal2, Info.m_nLeagueGrade );
				TownMaster.Instance.SetSingleRankClassNameImage( ref Spr_MyClassTotal3, Info.m_nLeagueGrade );

				// Set Info
				Label_MyName.text = "[FEDB00]Lv." + UserDataManager.Instance.GetLevel().ToString() + "[-] " + UserDataManager.Instance.GetMyNick();
				Label_MyLevel.text = UserDataManager.Instance.GetLevel().ToString();
				Label_MyRankTotal.text = Info.m_nRanking.ToString();
				Label_MyBPTotal.text = Info.m_nBattlePoint.ToString();
				Label_AttSuccessTotal.text = Info.m_nWinCount.ToString();
				Label_DefSuccessTotal.text = Info.m_nDefenceCount.ToString();

				// An empty guild name hides all four emblem sprites and clears the label. Each
				// sprite is null-checked, so any of them may be left unassigned.
				if( Info.m_szGuildName == string.Empty ){
					if( Spr_Emblem_BG != null )	Spr_Emblem_BG.gameObject.SetActive(false);
					if( Spr_Emblem_Mark != null )	Spr_Emblem_Mark.gameObject.SetActive(false);
					if( Spr_Emblem_Frame != null )	Spr_Emblem_Frame.gameObject.SetActive(false);
					if( Spr_Emblem_Nation != null )	Spr_Emblem_Nation.gameObject.SetActive(false);
					Label_GuildName.text = string.Empty;
				}
				else{
					Label_GuildName.text = Info.m_szGuildName;

					if( Spr_Emblem_BG != null )	Spr_Emblem_BG.gameObject.SetActive(true);
					if( Spr_Emblem_Mark != null )	Spr_Emblem_Mark.gameObject.SetActive(true);
					if( Spr_Emblem_Frame != null )	Spr_Emblem_Frame.gameObject.SetActive(true);
					if( Spr_Emblem_Nation != null )	Spr_Emblem_Nation.gameObject.SetActive(true);

					// Emblem codes below 10000000 are replaced with a fixed default code before
					// being drawn, and this too is written back into Info.
					if( Info.m_nGuildEmblem < 10000000 ){
						Info.m_nGuildEmblem = 16843008;
					}
					TownMaster.Instance.SetGuildEmblemImage( ref Spr_Emblem_BG, ref Spr_Emblem_Mark, ref Spr_Emblem_Frame, ref Spr_Emblem_Nation, Info.m_nGuildEmblem );
				}
			}
		}
		// 랭킹에 참여하지 않음
		else{
			// Unranked: rank shows "-" and the battle points come from the player's own data
			// instead of Info.
			Spr_MyClassTotal1.spriteName = "GuildMark00";
			Spr_MyClassTotal2.enabled = false;
			Spr_MyClassTotal3.enabled = false;
			Label_MyName.text = "[FEDB00]Lv." + UserDataManager.Instance.GetLevel().ToString() + "[-] " + UserDataManager.Instance.GetMyNick();
			Label_MyLevel.text = UserDataManager.Instance.GetLevel().ToString();
			Label_MyRankTotal.text = "-";
			Label_MyBPTotal.text = UserDataManager.Instance.GetBP().ToString();
			Label_AttSuccessTotal.text = Info.m_nWinCount.ToString();
			Label_DefSuccessTotal.text = Info.m_nDefenceCount.ToString();
			Spr_MyRankTotal.enabled = false;

			if( Info.m_szGuildName == string.Empty ){
				if( Spr_Emblem_BG != null )	Spr_Emblem_BG.gameObject.SetActive(false);
				if( Spr_Emblem_Mark != null )	Spr_Emblem_Mark.gameObject.SetActive(false);
				if( Spr_Emblem_Frame != null )	Spr_Emblem_Frame.gameObject.SetActive(false);
				if( Spr_Emblem_Nation != null )	Spr_Emblem_Nation.gameObject.SetActive(false);
				Label_GuildName.text = string.Empty;
			}
			else{
				Label_GuildName.text = Info.m_szGuildName;
				
				if( Spr_Emblem_BG != null )	Spr_Emblem_BG.gameObject.SetActive(true);
				if( Spr_Emblem_Mark != null )	Spr_Emblem_Mark.gameObject.SetActive(true);
				if( Spr_Emblem_Frame != null )	Spr_Emblem_Frame.gameObject.SetActive(true);
				if( Spr_Emblem_Nation != null )	Spr_Emblem_Nation.gameObject.SetActive(true);
				
				if( Info.m_nGuildEmblem < 10000000 ){
					Info.m_nGuildEmblem = 16843008;
				}
				TownMaster.Instance.SetGuildEmblemImage( ref Spr_Emblem_BG, ref Spr_Emblem_Mark, ref Spr_Emblem_Frame, ref Spr_Emblem_Nation, Info.m_nGuildEmblem );
			}
		}

		// Saved whether or not the player is ranked. For an unranked player this is Info's ranking
		// value, even though the label shows "-".
		GlobalData.Instance.m_PlayerPrefs_PreviousTotalRanking = Info.m_nRanking;
	}

	/// <summary>
	/// Summary is filled only when the player's info is set, but _UserRankingUserInfoList must be
	/// non-null or the loop throws.
	/// </summary>
	public void SettingMyLeagueList(){
		if( _UserRankingUserInfo != null )
			SettingMyDataLeague( _UserRankingUserInfo );

		TownMaster.Instance.DeleteGridList( Grid_MyLeagueList );
		// Row height is read after the grid is cleared and is used to turn a rank into a scroll
		// offset.
		iMyLeaguePosYOffset = (int)Grid_MyLeagueList.cellHeight;

		int index = 0;
		foreach( var item in _UserRankingUserInfoList.elementVector){
			// This returns from the method, so with more than LimitListCount + 1 entries
			// AutoScroll_MyLeague is not reached and the list keeps its old scroll target.
			if( index > LimitListCount )	return;

			var ListItem = (GameObject)Instantiate( Obj_MyLeagueListItem );
			RankingMyLeagueListItemView ItemInfo = ListItem.GetComponent<RankingMyLeagueListItemView>();
			ItemInfo._RankingView = this;
			ItemInfo._RankingPopupView = _RankingPopupView;
			ItemInfo.SettingView( item );
			ListItem.transform.parent = Grid_MyLeagueList.transform;
			// Prefix is the digit count minus one, so ordering the names as text follows rank
			// order: "1_12" comes before "2_105", while plain "12" would come after "105".
			if( item.m_nRanking < 10 ){
				ListItem.transform.name = "0_" + item.m_nRanking.ToString();
			}
			else if( item.m_nRanking >= 10 && item.m_nRanking < 100 ){
				ListItem.transform.name = "1_" + item.m_nRanking.ToString();
			}
			else if( item.m_nRanking >= 100 && item.m_nRanking < 1000 ){
				ListItem.transform.name = "2_" + item.m_nRanking.ToString();
			}
			else if( item.m_nRanking >= 1000 && item.m_nRanking < 10000 ){
				ListItem.transform.name = "3_" + item.m_nRanking.ToString();
			}
			else if( item.m_nRanking >= 10000 && item.m_nRanking < 100000 ){
				ListItem.transform.name = "4_" + item.m_nRanking.ToString();
			}
			else if( item.m_nRanking >= 100000 && item.m_nRanking < 1000000 ){
				ListItem.transform.name = "5_" + item.m_nRanking.ToString();
			}
			else{
				ListItem.transform.name = "6_" + item.m_nRanking.ToString();
			}
			ListItem.transform.localPosition = new Vector3(0f,0f,0f);
			ListItem.transform.localScale = new Vector3(1f,1f,1f);
			
			if( ItemInfo.GetComponent<UIPanel>() != null ){
				Destroy(ItemInfo.GetComponent<UIPanel>());
			}
			
			// Player's row is found by nick. Example: rank 10 with cellHeight 60 gives −380 + 7 ×
			// 60 = 40, which puts the player's row roughly three rows below the top.
			if( item.m_szUserNick == UserDataManager.Instance.GetMyNick() ){
				iMyLeaguePosY = -380  +  (item.m_nRanking - 3) * iMyLeaguePosYOffset;
			}
			
			// Clamp to −380…1710. Rank 1 would give −500 and is raised to −380. The clamp runs on
			// every row, so it also covers a value left from an earlier call.
			if( iMyLeaguePosY < -380 ){
				iMyLeaguePosY = -380;
			}
			else if( iMyLeaguePosY > 1710 ){
				iMyLeaguePosY = 1710;
			}
			
			index++;
		}

		AutoScroll_MyLeague();
	}

	/// <summary>
	/// Keeps the panel's current X and springs Y to iMyLeaguePosY. The spring is disabled while the
	/// target is written and enabled again afterwards. If the panel has no SpringPanel, one is
	/// added first.
	/// </summary>
	private void AutoScroll_MyLeague(){
		SpringPanel spring = DragPanel_MyLeagueList.GetComponent<SpringPanel>();
		if( spring != null ){
			spring.enabled = false;
			spring.target.x = DragPanel_MyLeagueList.transform.localPosition.x;
			spring.target.y = iMyLeaguePosY;	// Y

			spring.enabled = true;
		}
		else{
			DragPanel_MyLeagueList.gameObject.AddComponent<SpringPanel>();

			SpringPanel temp_spring = DragPanel_MyLeagueList.gameObject.GetComponent<SpringPanel>();
			if( temp_spring != null ){
				temp_spring.enabled = false;
				temp_spring.target.x = DragPanel_MyLeagueList.transform.localPosition.x;
				temp_spring.target.y = iMyLeaguePosY;	// Y
				
				temp_spring.enabled = true;
			}
		}
	}

	/// <summary>
	/// Counts decimal digits by dividing by 10 until the quotient is 0: 0 → 1, 7 → 1, 345 → 3. A
	/// negative number counts its digits without the sign.
	/// </summary>
	private int GetDigit( int number ){
		int q = number;
		int digit = 1;

		while( true )
		{
			int n = q / 10;
			
			if( n == 0 )	break;
			else			digit += 1;

			q = n;
		}

		return digit;
	}

	/// <summary>
	/// Summary uses _TotalRankingUserInfo. Rows are named by rank, with a leading zero below 10
	/// ("07"), and they get this view and the popup as references.
	/// </summary>
	public void SettingtopUserList(){
		if( _TotalRankingUserInfo != null )
			SettingMyDataTotal( _TotalRankingUserInfo );

		TownMaster.Instance.DeleteGridList( Grid_TopUserList );

		int index = 0;
		foreach( var item in _TotalRankingUserInfoList.elementVector){
			// This return also skips the empty-list label update at the end; that label is only
			// set when the loop finishes.
			if( index > LimitListCount )	return;

			var ListItem = (GameObject)Instantiate( Obj_TopuserListItem );
			RankingMyLeagueListItemView ItemInfo = ListItem.GetComponent<RankingMyLeagueListItemView>();
			ItemInfo._RankingView = this;
			ItemInfo._RankingPopupView = _RankingPopupView;
			ItemInfo.SettingView( item );
			ListItem.transform.parent = Grid_TopUserList.transform;
			if( item.m_nRanking < 10 ){
				System.Text.StringBuilder str = new System.Text.StringBuilder();
				str.Append("0");
				str.Append((item.m_nRanking).ToString());
				ListItem.transform.name = str.ToString();
			}
			else{
				ListItem.transform.name = (item.m_nRanking).ToString();
			}
			ListItem.transform.localPosition = new Vector3(0f,0f,0f);
			ListItem.transform.localScale = new Vector3(1f,1f,1f);

			if( ItemInfo.GetComponent<UIPanel>() != null ){
				Destroy( ItemInfo.GetComponent<UIPanel>() );
			}

			index++;
		}

		// The no-top-user label is shown only when no row was added.
		if( index <= 0 )
			Label_NoTopUser.enabled = true;
		else
			Label_NoTopUser.enabled = false;
	}


	/// <summary>
	/// Uses the same total ranking list and the league row prefab. The rows get no reference to
	/// this view or the popup, and break (not return) ends the loop at the limit.
	/// </summary>
	public void SettingGuildList(){
		TownMaster.Instance.DeleteGridList( Grid_GuildList );
		
		int index = 0;
		foreach( var item in _TotalRankingUserInfoList.elementVector){
			if( index > LimitListCount )	break;

			var ListItem = (GameObject)Instantiate( Obj_MyLeagueListItem );
			RankingMyLeagueListItemView ItemInfo = ListItem.GetComponent<RankingMyLeagueListItemView>();
			ItemInfo.SettingView( item );
			ListItem.transform.parent = Grid_GuildList.transform;
			if( item.m_nRanking < 10 ){
				System.Text.StringBuilder str = new System.Text.StringBuilder();
				str.Append("0");
				str.Append((item.m_nRanking).ToString());
				ListItem.transform.name = str.ToString();
			}
			else{
				ListItem.transform.name = (item.m_nRanking).ToString();
			}
			ListItem.transform.localPosition = new Vector3(0f,0f,0f);
			ListItem.transform.localScale = new Vector3(1f,1f,1f);

			if( ItemInfo.GetComponent<UIPanel>() != null ){
				Destroy( ItemInfo.GetComponent<UIPanel>() );
			}

			index++;
		}
	}

	/// <summary>
	/// Order matters: the rows are built before the overlay is shown, the battle-point subpage is
	/// chosen by default, and the back button is registered to call CloseRankingGuide on this
	/// object.
	/// </summary>
	public void OpenRankingGuide(){
		SettingRankingGuideList();
		Obj_RankingGuideView.SetActive( true );
		ClickRankingGuideBattlePoint();
		BackButtonManager.Instance.AddBackMessage( gameObject, "CloseRankingGuide" );
	}

	public void CloseRankingGuide(){
		Obj_RankingGuideView.SetActive( false );
	}

	/// <summary>
	/// One row per reward entry. Row i shows grade i + 1, so the rows follow the list order of the
	/// reward table.
	/// </summary>
	public void SettingRankingGuideList(){
		TownMaster.Instance.DeleteGridList( Grid_RankingGuideList );
		iMyLeagueGuidePosYOffset = (int)Grid_RankingGuideList.cellHeight;
		
		for( int i=0; i<TBL.WD_SingleRanking.SingleRankingReward.list.Count; i++ ){
			var ListItem = (GameObject)Instantiate( Obj_RankingRewardListPrefab );
			RankingRewardListView item = ListItem.GetComponent<RankingRewardListView>();
			item.SettingRewardInfo( i + 1 );
			// The name is 999 minus the entry's auto index, e.g. index 1 → "998" and index 25 →
			// "974", so a larger index gives a name that comes earlier when compared as text.
			ListItem.transform.name = (999 - TBL.WD_SingleRanking.SingleRankingReward.list[i].SingleRankingAutoIndex).ToString();
			ListItem.transform.parent = Grid_RankingGuideList.transform;
			ListItem.transform.localPosition = new Vector3(0f,0f,0f);
			ListItem.transform.localScale = new Vector3(1f,1f,1f);
			if( ListItem.GetComponent<UIPanel>() != null ){
				Destroy( ListItem.GetComponent<UIPanel>() );
			}
			
			// _UserRankingUserInfo is read here without a null check. The row matching the
			// player's grade is colored and sets the scroll target.
			if( _UserRankingUserInfo.m_nLeagueGrade == i + 1 ){
				item.Spr_Background.color = item.MyListColor;
				// Example: 25 rows, player grade 5 (i = 4), cellHeight 80 → (25 − 4 − 3) × 80 =
				// 1440. Grades near the end give a negative value (grade 25 → −2 rows), which is
				// clamped to 0. The upper limit is 1880.
				iMyLeagueGuidePosY = (TBL.WD_SingleRanking.SingleRankingReward.list.Count - i - 3) * iMyLeagueGuidePosYOffset;		//	Y
				if( iMyLeagueGuidePosY < 0 )
					iMyLeagueGuidePosY = 0;
				else if( iMyLeagueGuidePosY > 1880 ){
					iMyLeagueGuidePosY = 1880;
				}
			}
			
		}

		AutoScroll_MyLeagueGuide();
	}

	/// <summary>
	/// Same spring steps as AutoScroll_MyLeague, but on the guide panel with iMyLeagueGuidePosY.
	/// </summary>
	private void AutoScroll_MyLeagueGuide(){
		SpringPanel spring = DragPanel_RankingGuideList.GetComponent<SpringPanel>();
		if( spring != null ){
			spring.enabled = false;
			spring.target.x = DragPanel_RankingGuideList.transform.localPosition.x;
			spring.target.y = iMyLeagueGuidePosY;	// Y
			
			spring.enabled = true;
		}
		else{
			DragPanel_RankingGuideList.gameObject.AddComponent<SpringPanel>();
			
			SpringPanel temp_spring = DragPanel_RankingGuideList.gameObject.GetComponent<SpringPanel>();
			if( temp_spring != null ){
				temp_spring.enabled = false;
				temp_spring.target.x = DragPanel_RankingGuideList.transform.localPosition.x;
				temp_spring.target.y = iMyLeagueGuidePosY;	// Y
				
				temp_spring.enabled = true;
			}
		}
	}



	//	랭킹 가이드 타켓 초기화
	public void ClickRankingGuideBattlePoint()
	{
		// The selected subpage's tab gets the brighter color (70,60,50) and the other gets
		// (50,40,40). Only the matching content object is left active.
		Spr_BattlePointGuide.color = new Color32( 70, 60, 50, 255 );
		Spr_LeagueGuide.color = new Color32( 50, 40, 40, 255 );
		Obj_BattlePointGuide.SetActive( true );
		Obj_LeagueGuide.SetActive( false );
	}

	//	리그 가이드 타켓 초기화(리그 가이드)
	public void ClickRankingGuideLeague()
	{
		// Mirror of ClickRankingGuideBattlePoint: the league tab gets the brighter color and the
		// league content is shown.
		Spr_BattlePointGuide.color = new Color32( 50, 40, 40, 255 );
		Spr_LeagueGuide.color = new Color32( 70, 60, 50, 255 );
		Obj_BattlePointGuide.SetActive( false );
		Obj_LeagueGuide.SetActive( true );
	}
}
