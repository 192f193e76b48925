/*
 * Shows the player's heroes as a sortable list inside a popup and lets the player choose a new
 * leader hero. OpenPopup builds one list item per hero from UserDataManager, then InitView resets
 * the sort controls and sorts by class. Each sort renames every item's GameObject with a key built
 * from team, class, level, transcendence and hero name, then asks Grid_LeaderHero to reposition.
 * Selecting a hero opens a confirmation view; confirming sends a change-leader request, and a
 * successful reply rebuilds and re-sorts the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using WD_Struct;

public class UserMenuLeaderHeroView : MonoBehaviour {
	
	public UserInfomationView	 _UserInfomationView;
	
	public UIDraggablePanel Drag_LeaderHero;
	public UIGrid Grid_LeaderHero;
	public GameObject Obj_UserMenuHeroListItemPrefab;

	public UICheckbox Tap_SortClass;
	public UICheckbox Tap_SortLevel;
	
	public UISprite SortClassArrow;
	public UISprite SortLevelArrow;
	
	/// <summary>
	/// Records which sort tab was applied last. A Sort method flips its direction only when its own
	/// tab is already the active one, so switching tabs keeps that tab's previous direction.
	/// </summary>
	private bool isButtonClass = true;
	private bool isSortClassDes = false;
	private bool isSortLevelDes = true;
	
	public List<HallOfHeroListItemView> List_HallOfHeroView = new List<HallOfHeroListItemView>();
	
	public HeroInfo NextHeroInfo;
	
	public HeroManageLeaderChangeView  _HeroManageLeaderChangeView;
	private static AsyncSocketBase.Error_Process aob;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OpenPopup()
	{
		gameObject.SetActive(true);
			
		// The list must be built before InitView, because the sort it runs renames the items held
		// in List_HallOfHeroView.
		CreateMyHeroList();
		InitView();
	}
	
	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}
	
	void InitView()
	{
		if(Tap_SortClass != null)
		{
			Tap_SortClass.isChecked = true;
		}
		
		isButtonClass = true;
		
		// 270 degrees is the rotation the sort methods use for descending order.
		SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		isSortClassDes = false;
		isSortLevelDes = true;
		
		_HeroManageLeaderChangeView.Close();
		
		// isButtonClass is true and isSortClassDes is false here, so this call flips the class
		// order to descending. The popup therefore always opens sorted by class, descending.
		SortClass();
	}
	
	public void SelectHero(GameObject obj)
	{
		NextHeroInfo = null;
		// obj must sit two levels below the HallOfHeroListItemView in the hierarchy; if no view is
		// found there, nothing happens.
		HallOfHeroListItemView HallOfHeroListView = obj.transform.parent.parent.GetComponent<HallOfHeroListItemView>();
		if(HallOfHeroListView != null)
		{
			HeroInfo CurHero =  UserDataManager.Instance.GetHeroInfoByDBKey(UserDataManager.Instance.GetLeaderHeroDBKey()); 
			NextHeroInfo = HallOfHeroListView.HeroInfo;
			
			// Choosing the current leader only shows a warning and does not open the confirmation
			// view.
			if(NextHeroInfo.m_nUnitDBKey == UserDataManager.Instance.GetLeaderHeroDBKey())
			{
				TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002147, eRegionCode.NONE));
				return;
			}
			_HeroManageLeaderChangeView.SettingView(CurHero, NextHeroInfo);
			_HeroManageLeaderChangeView.Open();
		}
	}
	
	public void CloseHeroLeaderChangeWindow()
	{
		_HeroManageLeaderChangeView.Close();
	}
	
	public void CallChangeLeader()
	{
		// A request is sent only if SelectHero found a list item since the last time it reset
		// NextHeroInfo.
		if(NextHeroInfo != null)
		{
			ReqChangeLeader(NextHeroInfo.m_nUnitDBKey);
		}
	}
	
	private void CreateMyHeroList()
	{
		if( Grid_LeaderHero != null )
		{
			// Old items are removed from the grid and the list is cleared before rebuilding, so
			// reopening the popup does not duplicate entries.
			TownMaster.Instance.DeleteGridList(Grid_LeaderHero);
			if(List_HallOfHeroView != null)
			{
				List_HallOfHeroView.Clear();
			}
		}
		
		if(UserDataManager.Instance.MyHeroList != null)
		{
			for(int i=0; i<UserDataManager.Instance.MyHeroList.elementVector.Count; i++)
			{
			 	MakeLeaderHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);	
			}
		}
		else
		{
			// If MyHeroList is null, the list stays empty; the message is logged only in debug
			// builds.
			if (Debug.isDebugBuild)
			Debug.Log("Fail - MyHeroList = null");
		}
	}
	
	public void MakeLeaderHeroItem(HeroInfo _Hero)
	{
		// A hero without a base table entry gets no item, so the list can be shorter than
		// MyHeroList.
		if(TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
		{
			return;
		}
		
		GameObject HeroItem = Instantiate(Obj_UserMenuHeroListItemPrefab,new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		HallOfHeroListItemView CurListView = HeroItem.GetComponent<HallOfHeroListItemView>();
		CurListView.HeroInfo = _Hero;
		
		if(TableManager.GetHeroResource(_Hero.m_nUnitIndex) != null)
		{
			TownMaster.Instance.SetSpriteImage(ref CurListView.Spr_HeroImg, TableManager.GetHeroResource(_Hero.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_Hero.m_nUnitIndex).AtlasName);
		}
		TownMaster.Instance.SetHeroTypeImg(ref CurListView.Spr_TypeImg, _Hero);

		// The initial name is team_altar_class, with "9" written when the hero has no team or no
		// altar. For example, team 2, no altar and class 5 gives "2_9_5". Any later sort replaces
		// this name.
		HeroItem.name = string.Empty;
		StringBuilder str = new StringBuilder();
		
		if(UserDataManager.Instance.FindHeroTeam(CurListView.HeroInfo.m_nUnitDBKey) == 0)
		{
			CurListView.SetNotTeam();
			str.Append("9");
		}
		else
		{
			CurListView.SetTeam( CurListView.HeroInfo.m_nUnitDBKey );
			str.Append( UserDataManager.Instance.FindHeroTeam(CurListView.HeroInfo.m_nUnitDBKey) );
		}
		
		if(UserDataManager.Instance.GetAltarNumberByHeroDBKey(CurListView.HeroInfo.m_nUnitDBKey) != 0)
		{
			CurListView.SetAltar( CurListView.HeroInfo.m_nUnitDBKey );
			
			str.Append("_");			
			str.Append(UserDataManager.Instance.GetAltarNumberByHeroDBKey(CurListView.HeroInfo.m_nUnitDBKey));
		}
		else
		{
			CurListView.SetNotAltar();
			
			str.Append("_");
			str.Append("9");
		}
		
		CurListView.Label_Name.text			= TableManager.GetHeroName( CurListView.HeroInfo.m_nUnitIndex );		
		CurListView.Label_TypeName.text 	= TableManager.GetHeroTypeName( CurListView.HeroInfo.m_nUnitIndex );
		CurListView.Label_LV.text			= _Hero.m_byLevel.ToString();
		
		if(_Hero.m_byTranscendenceLevel > 0)
		{	
			CurListView.Label_Grade.text	= "+" + _Hero.m_byTranscendenceLevel.ToString();
		}
		else
		{
			CurListView.Label_Grade.text	= string.Empty;
		}
		
		CurListView.Label_Class.text		= TownMaster.Instance.ChangeGradeToStarNoBlank( TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class , TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		// Messages from the item are sent to this view's GameObject.
		CurListView.Msg_SelectHero.target 	= this.gameObject;
		
		if(UserDataManager.Instance.IsTotalLeaderCheck(CurListView.HeroInfo.m_nUnitDBKey))
		{
			CurListView.SetCommanderUserMenu();
		}
		else
		{
			CurListView.SetNotCommanderUserMenu();		
		}
		
		// Tired state is applied only when HeroTiredController exists; otherwise the item keeps
		// its prefab state.
		if(HeroTiredController.Instance != null)
		{
			if(HeroTiredController.Instance.GetHeroRemainTiredTime(_Hero.m_nUnitDBKey) > 0)
			{
				CurListView.SettingTiredTime(_Hero, this.gameObject);
			}
			else
			{
				CurListView.OffTired();
				CurListView.Slider_TiredHero.sliderValue = 1;
			}
		}
		
		CurListView.SetLeaderHeroBuffUserMenu(_Hero.m_nUnitIndex);
		
		str.Append("_");
		str.Append(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class.ToString());

		HeroItem.name = str.ToString();
		
		// The item is parented under the grid with local position and scale reset, so the grid
		// controls its layout. Any UIPanel on the prefab is removed, so the item does not act as a
		// panel of its own.
		HeroItem.transform.parent = Grid_LeaderHero.transform;
		HeroItem.transform.localPosition		= new Vector3(0, 0, 0);
		HeroItem.transform.localScale			= new Vector3(1f,1f,1f);

		
		if( HeroItem.GetComponent<UIPanel>() != null )
		{
			Destroy(HeroItem.GetComponent<UIPanel>());
		}
		
		List_HallOfHeroView.Add(CurListView);
	}
	
	public void SortClass()
	{
		// Pressing the class tab again while it is already active toggles its direction; coming
		// from the level tab keeps the previous class direction.
		if(isButtonClass)
		{
			if(isSortClassDes)
			{
				isSortClassDes = false;
			}
			else
			{
				isSortClassDes = true;
			}
		}
		
		if(isSortClassDes)
		{
			// 90 degrees marks ascending order; SortLevel uses the same rotations.
			SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		}
		else
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
		}
		
		isButtonClass = true;
		
		// Each key is team_class_level_transcendence_name. Class becomes 999 - class when
		// descending. Level and transcendence are always inverted, so within a class higher values
		// get smaller numbers. For example, team 1, class 5 descending, level 30, transcendence 0
		// gives "1_994_969_999_name".
		foreach( HallOfHeroListItemView HeroItem in List_HallOfHeroView )
		{
			HeroItem.transform.name = string.Empty;
			
			StringBuilder OriginalStr = new StringBuilder();
			if(UserDataManager.Instance.FindHeroTeam(HeroItem.HeroInfo.m_nUnitDBKey) == 0)
			{
				OriginalStr.Append("9");
			}
			else
			{
				OriginalStr.Append(UserDataManager.Instance.FindHeroTeam(HeroItem.HeroInfo.m_nUnitDBKey));
			}
			
			int ClassValue = 0;
			if(isSortClassDes)
			{
				ClassValue = 999 - TableManager.GetHeroBase(HeroItem.HeroInfo.m_nUnitIndex).Class;
			}
			else
			{
				ClassValue = TableManager.GetHeroBase(HeroItem.HeroInfo.m_nUnitIndex).Class;
			}
			
			OriginalStr.Append("_");
			OriginalStr.Append(ClassValue.ToString());
			
			int LevelValue = 999 - HeroItem.HeroInfo.m_byLevel;
			OriginalStr.Append("_");
			OriginalStr.Append(LevelValue);
			
			int TransgenceValue = 999 - HeroItem.HeroInfo.m_byTranscendenceLevel;
			OriginalStr.Append("_");
			OriginalStr.Append(TransgenceValue.ToString());
			
			HeroItem.transform.name += "_" + TableManager.GetHeroName(HeroItem.HeroInfo.m_nUnitIndex);
			OriginalStr.Append("_");
			OriginalStr.Append(TableManager.GetHeroName(HeroItem.HeroInfo.m_nUnitIndex));
			
			
			// GetViewName replaces the key only for the tutorial's target hero.
			HeroItem.transform.name = GetViewName(OriginalStr.ToString(), HeroItem.HeroInfo, true);
		}
		Grid_LeaderHero.Reposition();
	}
	
	public void SortLevel()
	{
		if(!isButtonClass)
		{
			if(isSortLevelDes)
			{
				isSortLevelDes = false;
			}
			else
			{
				isSortLevelDes = true;
			}
		}
		
		if(isSortLevelDes)
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		}
		else
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
		}
		
		isButtonClass = false;
			
		foreach( HallOfHeroListItemView HeroItem in List_HallOfHeroView )
		{
			HeroItem.transform.name = TableManager.GetHeroBase(HeroItem.HeroInfo.m_nUnitIndex).Class.ToString();
			
			HeroItem.transform.name = string.Empty;
			
			StringBuilder OriginalStr = new StringBuilder();
			if(UserDataManager.Instance.FindHeroTeam(HeroItem.HeroInfo.m_nUnitDBKey) == 0)
			{
				OriginalStr.Append("9");
			}
			else
			{
				OriginalStr.Append(UserDataManager.Instance.FindHeroTeam(HeroItem.HeroInfo.m_nUnitDBKey));
			}
			
			// Level leads the key after the team here and is padded to three digits. For example,
			// level 7 becomes "007" when ascending and "992" when descending.
			int LevelValue = 0;
			if(isSortLevelDes)
			{
				LevelValue = 999 - HeroItem.HeroInfo.m_byLevel;
			}
			else
			{
				LevelValue = HeroItem.HeroInfo.m_byLevel;
			}
			OriginalStr.Append("_");
			OriginalStr.Append(string.Format("{0:D3}", LevelValue));
			
			// Items with equal levels are then ordered by class descending, transcendence
			// descending, and finally by name.
			int ClassValue = 999 - TableManager.GetHeroBase(HeroItem.HeroInfo.m_nUnitIndex).Class;
			OriginalStr.Append("_");
			OriginalStr.Append(ClassValue);
			
			int TransgenceValue = 999 - HeroItem.HeroInfo.m_byTranscendenceLevel;
			OriginalStr.Append("_");
			OriginalStr.Append(TransgenceValue.ToString());
	            
			OriginalStr.Append("_");
			OriginalStr.Append(TableManager.GetHeroName(HeroItem.HeroInfo.m_nUnitIndex));
			
			
			HeroItem.transform.name = GetViewName(OriginalStr.ToString(), HeroItem.HeroInfo, false);
		}
		Grid_LeaderHero.Reposition();
	}
	
	/// <summary>
	/// Returns the key unchanged unless a tutorial is playing and this hero matches the tutorial
	/// target's unit index, and also its level when the target's level is above zero. A matching
	/// hero gets "9999" in descending order or "___" plus the key in ascending order. The result is
	/// stored in MainTutorial so the tutorial can find the item by name.
	/// </summary>
	string GetViewName(string szOriginal, HeroInfo kInfo, bool IsSortByClass)
	{
		if(!GlobalData.Instance.IsTutorialPlaying)
		{
			return szOriginal;
		}
		
		if( MainTutorial.Instance.mTutorialTargetHero == null )
		{
			return szOriginal;
		}
		
		if( MainTutorial.Instance.mTutorialTargetHero.m_nUnitIndex != kInfo.m_nUnitIndex )
		{
			return szOriginal;
		}
		
		// A target level of 0 matches a hero of any level.
		if( MainTutorial.Instance.mTutorialTargetHero.m_byLevel > 0 && MainTutorial.Instance.mTutorialTargetHero.m_byLevel != kInfo.m_byLevel )
		{
			return szOriginal;
		}

		
		string	szIndex = szOriginal;
		if( IsSortByClass )
		{
			if(isSortClassDes)
			{
				szIndex = "9999";	
			}
			else
			{
				szIndex = "___"+szOriginal;
			}
		}
		else
		{
			if(isSortLevelDes)
			{
				szIndex = "9999";
			}
			else
			{
				szIndex = "___"+szOriginal;
			}
		}
		
		MainTutorial.Instance.mTutorialTargetHeroName = szIndex;
		return	szIndex;
	}
	
	#region TCP_Section //TCP 통신부
	
	public void ReqChangeLeader(long HeroDBKey)
	{
		// The three handlers go to AsyncProcess. The send handler builds the request and attaches
		// the receive handler, and the receive handler branches on the reply's repository id.
		AsyncSocketBase.Send_Process _Send_Process_Handler = null;
		AsyncSocketBase.Recv_Process _Recv_Process_Handler = null;
		AsyncSocketBase.Error_Process _Error_Process_Handler = null;
	
		_Send_Process_Handler = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolHero.CGS_CHANGE_LEADER_REQ send_pro = WD_ProtocolHero.CGS_CHANGE_LEADER_REQ.CreateInstance();
			
			send_pro.m_nHeroIdentity = HeroDBKey;
			
			if (Debug.isDebugBuild)
			Debug.Log("서버 전송 : WD_ProtocolHero.CGS_CHANGE_LEADER_REQ}");
			
			if (Debug.isDebugBuild)
			Debug.Log("nHeroIdentity:"+send_pro.m_nHeroIdentity);
			
			AsyncSocket.Instance.Send(send_pro, recv_proc);
		};
		
		_Recv_Process_Handler = delegate(object protocol)
		{
			// On acceptance the leader is updated locally and the list is rebuilt and re-sorted,
			// so the leader markers move. The confirmation view closes only on this path.
			if ( ((ReaL.Protocol)protocol).repository_id() == "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK" )
			{
				WD_ProtocolHero.GSC_CHANGE_LEADER_ACK recv_pro = (WD_ProtocolHero.GSC_CHANGE_LEADER_ACK) protocol;
				
				//----- 서버로부터 받은 응답(1) -----
				 if (Debug.isDebugBuild)
					Debug.Log("서버 수신 : WD_ProtocolHero.GSC_CHANGE_LEADER_ACK");
				 
				 //받은 데이터를 클래스에 적용**
				UserDataManager.Instance.SetLeaderHero(HeroDBKey);
				
				//Title			
				_UserInfomationView.SettingLeaderHeroInfo();
				
				CreateMyHeroList();
				InitView();
				
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001616, eRegionCode.NONE));
				
				_HeroManageLeaderChangeView.Close();
			}
			
			// On refusal the server's error code goes to the town warning handler, and the
			// confirmation view stays open.
			if ( ((ReaL.Protocol)protocol).repository_id() == "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK")
			{
				WD_ProtocolHero.GSC_CHANGE_LEADER_NAK recv_pro = (WD_ProtocolHero.GSC_CHANGE_LEADER_NAK) protocol;	
				
				//----- 서버로부터 받은 응답(2) -----
				if (Debug.isDebugBuild)
				Debug.Log("서버 수신 : WD_ProtocolHero.GSC_CHANGE_LEADER_NAK");
				
				TownMaster.Instance.DetectTownWarnning(recv_pro.m_wErrorCode, "WD_ProtocolTown");
				
			}
		};
		
		// 서버연결 실패시
		_Error_Process_Handler = delegate(System.Exception error)
		{
			System.Exception _error = error;
		};
		AsyncSocket.Instance.AsyncProcess(_Send_Process_Handler, _Recv_Process_Handler, _Error_Process_Handler);
	}
	#endregion
}
