/*
 * Runs the limit-break screen for one base hero. The player fills a row of material slots from a
 * filtered list of their own heroes, checks the gold and mana-stone cost, and sends a
 * transcendence request to the server. Open resets the slots and calls SettingView, which reads
 * the table row for the next level to decide how many slots show, where the row sits and whether
 * the button is enabled. OpenFoodHeroList builds and sorts the candidates for the clicked slot. A
 * pick then goes through SelectHero and SettingSelectHero, which fill the slot, rebuild
 * ReadyFoodHeroList from every filled slot and check the cost again. DoLimitBreak turns the
 * materials into database keys for ReqHeroOverLimit, whose reply handler updates user data and
 * plays the short effect that reopens or closes the screen, while IsServerRequest blocks a second
 * request in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The slot views in List_SelectFoodHeroList are expected in on-screen order, since slot i is shown
/// only when i is below the table's NeedCount.
/// </summary>
public class HeroManageLimitBreakView : MonoBehaviour
{
	public HeroManageSelectView _HeroManageSelectView;
	/// <summary>
	/// The candidate item last picked from the food list; DoLimitBreak sends nothing while it is
	/// null, so a pick is needed after each reset.
	/// </summary>
	private HallOfHeroListItemView SelectHeroItemView;

	public UIImageButton Btn_LimitBreak;
	
	public UILabel Label_NeedGold;
	public UILabel Label_NeedMana;
	
	public UILabel Label_NowLV;
	public UILabel Label_NextLV;
	
	public WD_Struct.HeroInfo BaseHeroInfo;
	public UISprite Spr_NowHeroImg;
	public UILabel Label_NowHeroName;
	public UILabel Label_NowHeroSubName;
	public UILabel Label_NowHeroLevel;
	public UILabel Label_NowHeroClass;
	public UILabel label_NowHeroLimitBreak;
	
	public UILabel Label_HeroHP;
	public UILabel Label_HeroHP_Plus;
	public UILabel Label_HeroAP;
	public UILabel Label_HeroAP_Plus;
	public UILabel Label_HeroDP;
	public UILabel Label_HeroDP_Plus;
	
	//List
	public GameObject Obj_FoodHeroList;
	public UIGrid Grid_FoodHeroList;
	/// <summary>
	/// Item views made by MakeHeroItem for the current candidate list; SettingFoodHeroList empties
	/// it together with the grid, and SortLevel renames its entries.
	/// </summary>
	public List<HallOfHeroListItemView> List_HallOfHeroView = new List<HallOfHeroListItemView>();
	public GameObject FoodHeroListItemPrefab;
	public UICheckbox Tap_SortLevel;
	public UISprite SortLevelArrow;
	/// <summary>
	/// When false, the next SortLevel call flips isSortLevelDes; SortLevel sets it back to false
	/// before returning.
	/// </summary>
	private bool isButtonClass = true;
	private bool isSortLevelDes = true;		//초기에 높은 레벨 순으로 나온다
	public UILabel Label_NowHeroCount;
	public UILabel Label_MaxHeroCount;
	public GameObject Obj_HelpWindow;
	public UILabel Label_HelpTitle;
	public UILabel Label_HelpDesc;
	public UILabel Label_HelpEtcDesc;
	public GameObject Obj_EffectParent;
	public GameObject Obj_EffectPrefab;
	/// <summary>
	/// Seconds OnEffect waits before OffEffect closes the window, 8 by default.
	/// </summary>
	public float DelayEffectTime = 8.0f;
	/// <summary>
	/// Seconds before the children of Obj_NeedDelete are destroyed; with the defaults this runs 3
	/// seconds before OffEffect.
	/// </summary>
	public float DelayDeleteTime = 5.0f;
	public GameObject Obj_NeedDelete;
	
	public Transform SelectFoodHeroListParent;
	/// <summary>
	/// Index into List_SelectFoodHeroList of the slot being filled; set from the clicked slot's
	/// ListNumber, reset to 0 by SettingView, and used unchecked by SettingSelectHero.
	/// </summary>
	public int SelectFoodHeroNumber;
	public GameObject Obj_NoFoodHero;
	
	/// <summary>
	/// Slot views in display order; a slot's HeroInfo is null when empty, and the filled ones are
	/// copied into ReadyFoodHeroList.
	/// </summary>
	public List<SelectFoodHeroView> List_SelectFoodHeroList = new List<SelectFoodHeroView>();
	/// <summary>
	/// Materials chosen so far, rebuilt from the slots on every pick; its count is compared with
	/// the table's NeedCount and its keys are what the request sends.
	/// </summary>
	public List<WD_Struct.HeroInfo> ReadyFoodHeroList = new List<WD_Struct.HeroInfo>();
	
	//Audio
	public AudioClip AudioClip_LimitBreakEffect;
	/// <summary>
	/// Seconds between turning on the slot effects and opening the result view in
	/// StartSimpleEffect.
	/// </summary>
	public float EffectDelayTime = 1.5f;

	/// <summary>
	/// Slot count driven by TestUp and TestDown instead of the table.
	/// </summary>
	public int TestTLV = 0;
	
	/// <summary>
	/// Both overlays start hidden; CloseFoodHeroList also calls OnHeroObj on the select view, so
	/// _HeroManageSelectView must be assigned whenever Obj_FoodHeroList is.
	/// </summary>
	private void Start()
	{
		CloseFoodHeroList();
		CloseHelp();
	}
	
	/// <summary>
	/// Set just before the request is sent and cleared on an ACK, a NAK or a socket error; while
	/// set, ReqHeroOverLimit returns at once.
	/// </summary>
	private bool IsServerRequest = false;
	public void InitGameView()
	{
		// Clears only the in-flight flag; slots, materials and labels are left as they are.
		IsServerRequest = false;
	}
	
	public void Open( WD_Struct.HeroInfo HeroInfo )
	{
		// Every slot and the material list are emptied before SettingView runs, so its button
		// check sees zero materials and leaves the button disabled whenever NeedCount is 1 or
		// more.
		SelectHeroItemView = null;
		for( int p = 0; p < List_SelectFoodHeroList.Count; p++ )
		{
			List_SelectFoodHeroList[p].Obj_SelectHero.gameObject.SetActive(false);
			List_SelectFoodHeroList[p].Obj_NoSelectHero.gameObject.SetActive(true);
			List_SelectFoodHeroList[p].HeroInfo = null;
		}
		ReadyFoodHeroList.Clear();
		
		CloseFoodHeroList();
		
		
		SettingView(HeroInfo);
		
		// Moving the object onto the GUI layer is what shows the screen; Close moves it to the
		// Hide layer.
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("GUI"));
	}
	
	public void Close()
	{
		// Same slot reset as Open, so no material keys survive into the next Open.
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Hide"));
		
		SelectHeroItemView = null;
		for( int p = 0; p < List_SelectFoodHeroList.Count; p++ )
		{
			List_SelectFoodHeroList[p].Obj_SelectHero.gameObject.SetActive(false);
			List_SelectFoodHeroList[p].Obj_NoSelectHero.gameObject.SetActive(true);
			List_SelectFoodHeroList[p].HeroInfo = null;
		}
		ReadyFoodHeroList.Clear();
	}
	
	public void SettingView( WD_Struct.HeroInfo HeroInfo )
	{
		// Row for the next limit-break level; when the table has none, the method returns before
		// touching any label, slot or button.
		TBL.WD_HeroCombination.HeroTranscendence.Values HeroTranscendenceTableValue = TableManager.GetHeroTranscendence(HeroInfo.m_byTranscendenceLevel + 1);
		if (HeroTranscendenceTableValue == null)
		{
			return;
		}
		
		// New picks go to slot 0 until a slot button sets another index.
		SelectFoodHeroNumber = 0;
		
		for( int i = 0; i < List_SelectFoodHeroList.Count; i++ )
		{
			if( List_SelectFoodHeroList[i].Obj_Effect != null )
			{
				List_SelectFoodHeroList[i].Obj_Effect.SetActive(false);
			}
		}
		
		UpdateHeroManageWindow(HeroInfo);
		Label_NowLV.text = HeroInfo.m_byTranscendenceLevel.ToString();
		Label_NextLV.text = (HeroInfo.m_byTranscendenceLevel + 1).ToString();
		
		for( int i = 0; i < List_SelectFoodHeroList.Count; i++ )
		{
			// Shows the first NeedCount slots: with NeedCount 3, slots 0, 1 and 2 show and the
			// rest hide.
			if( i <= HeroTranscendenceTableValue.NeedCount - 1 )
			{
				List_SelectFoodHeroList[i].gameObject.SetActive(true);
			}
			else
			{
				List_SelectFoodHeroList[i].gameObject.SetActive(false);
			}
		}
		
		//재료 영웅 리스트 위치 포지션 조절
		if( SelectFoodHeroListParent != null )
		{
			// Shifts the row right by 40 for each of five slots not shown, x = (5 - NeedCount) *
			// 40, so NeedCount 2 gives 120; any count outside 1 to 5 uses 0.
			switch (HeroTranscendenceTableValue.NeedCount)
			{
			case 1:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(160f, 0, 0);
				break;
			case 2:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(120f, 0, 0);
				break;
			case 3:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(80f, 0, 0);
				break;
			case 4:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(40f, 0, 0);			
				break;
			case 5:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(0, 0, 0);			
				break;
			default :
				SelectFoodHeroListParent.transform.localPosition = new Vector3(0, 0, 0);			
				break;
			}
		}

		// The cost comes from the level of _HeroManageSelectView.BaseHeroInfo, not from the
		// HeroInfo argument, so the two must name the same hero for the cost to match the levels
		// shown.
		TBL.WD_HeroCombination.HeroTranscendence.Values HeroOverLimitPriceValue = TableManager.GetHeroTranscendence(_HeroManageSelectView.BaseHeroInfo.m_byTranscendenceLevel + 1);
		int NeedGold = HeroOverLimitPriceValue.NeedGold;
		int NeedMana = HeroOverLimitPriceValue.NeedManaStone;
		// IsCheck starts true and any shortfall clears it, so the button is enabled only when
		// gold, mana stones and the material count all meet the row's needs.
		bool IsCheck = true;
		Label_NeedGold.text = TownMaster.Instance.NumberFormatConverter(NeedGold);
		Label_NeedMana.text = TownMaster.Instance.NumberFormatConverter(NeedMana);
		if (UserDataManager.Instance.GetGold() >= NeedGold)
		{
			// The gold colour marks an affordable amount and red a shortfall, for gold and mana
			// stones alike.
			Label_NeedGold.color = new Color32(246, 191, 40, 255);
		}
		else
		{
			Label_NeedGold.color = Color.red;
			IsCheck = false;
		}
		if (UserDataManager.Instance.GetManaStone() >= NeedMana)
		{
			Label_NeedMana.color = new Color32(246, 191, 40, 255);
		}
		else
		{
			Label_NeedMana.color = Color.red;
			IsCheck = false;
		}
		if(ReadyFoodHeroList.Count < TableManager.GetHeroTranscendence(_HeroManageSelectView.BaseHeroInfo.m_byTranscendenceLevel + 1).NeedCount)
		{
			IsCheck = false;
		}
		
		if (IsCheck)
		{
			Btn_LimitBreak.isEnabled = true;
			// Both the button's isEnabled state and the component's enabled flag are set, the same
			// pair used everywhere else the button changes.
			Btn_LimitBreak.enabled = true;
		}
		else
		{
			Btn_LimitBreak.isEnabled = false;
			Btn_LimitBreak.enabled = false;
		}
	}
	
	public void OpenFoodHeroList( GameObject Btn )
	{
		if( Obj_FoodHeroList != null )
		{
			// The clicked button sits two levels below its slot view; the slot's ListNumber picks
			// which slot the next pick fills.
			SelectFoodHeroView temp = Btn.transform.parent.parent.GetComponent<SelectFoodHeroView>();
			
			if( temp != null )
			{
				SelectFoodHeroNumber = temp.ListNumber;
				
				// The list is rebuilt on every open, so heroes already placed in other slots drop
				// out through CheckAlreadyEnterHero.
				SettingFoodHeroList();
				
				_HeroManageSelectView.OffHeroObj();
				
				// isSortLevelDes is set true and SortLevel then flips it to false, so every open
				// starts in the same order with the arrow at 90 degrees.
				isButtonClass = false;
				isSortLevelDes = true;
				SortLevel();
				
				Obj_FoodHeroList.SetActive(true);
			}
		}
	}
	
	public void CloseFoodHeroList()
	{
		if( Obj_FoodHeroList != null )
		{
			// Restores the hero object hidden by OpenFoodHeroList; runs even when the list was not
			// open.
			_HeroManageSelectView.OnHeroObj();
			
			Obj_FoodHeroList.SetActive(false);
		}
	}
	
	//재료 리스트를 정렬한다.
	public void SortLevel()
	{
		if( Debug.isDebugBuild )
		{
			Debug.Log("SortLevel[" + isButtonClass + "][" + SortLevelArrow.transform.localRotation + "]");
		}
		// By the time SortLevel returns isButtonClass is false, so any call that does not first
		// set it true reverses the current order.
		if( isButtonClass == false )
		{
			isSortLevelDes = isSortLevelDes ? false : true;
		}
		
		if( isSortLevelDes == true )
		{
			//위 화살표
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);		//270
		}
		else
		{
			//아래 화살표
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);		//90
		}
		
		isButtonClass = false;
		
		for( int i = 0; i < List_HallOfHeroView.Count; i++ )
		{
			// The class name written here is replaced by an empty string on the next line; the
			// final name is built from scratch below.
			List_HallOfHeroView[i].transform.name = TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class.ToString();
			
			List_HallOfHeroView[i].transform.name = string.Empty;
			
			// Team key: a hero in no team (FindHeroTeam returns 0) gets 9 and others their team
			// number, so in a string comparison unassigned heroes follow single-digit team
			// numbers.
			if( UserDataManager.Instance.FindHeroTeam(List_HallOfHeroView[i].HeroInfo.m_nUnitDBKey) == 0 )
			{
				List_HallOfHeroView[i].transform.name += "9";
			}
			else
			{
				List_HallOfHeroView[i].transform.name += (UserDataManager.Instance.FindHeroTeam(List_HallOfHeroView[i].HeroInfo.m_nUnitDBKey)).ToString();
			}
			
			int HeroLevel = 0;
			
			// Descending mode stores 999 minus the level so an ascending string order puts higher
			// levels first: level 45 becomes 954, level 60 becomes 939, and 939 sorts before 954.
			if( isSortLevelDes == true )
			{
				HeroLevel = 999 - List_HallOfHeroView[i].HeroInfo.m_byLevel;
			}
			else
			{
				HeroLevel = List_HallOfHeroView[i].HeroInfo.m_byLevel;
			}
			
			// D3 pads to three digits so string order matches numeric order, for example 7 becomes
			// 007.
			List_HallOfHeroView[i].transform.name += "_" + string.Format("{0:D3}", HeroLevel);
			
			// Class is inverted the same way so higher classes come first among equal levels; a
			// hero in no team, level 45, class 5, in descending mode ends up named 9_954_994_
			// followed by its name.
			int TClass = (999 - TableManager.GetHeroBase(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex).Class);
			
			List_HallOfHeroView[i].transform.name += "_" + TClass.ToString();
			
			List_HallOfHeroView[i].transform.name += "_" + TableManager.GetHeroName(List_HallOfHeroView[i].HeroInfo.m_nUnitIndex);
		}
		
		
		// Reposition lays the children out again; the names built above are the keys for any
		// name-based ordering the grid applies.
		Grid_FoodHeroList.Reposition();
	}
	
	
	//ReadyFoodHeroList에 입력된 영웅인지 체크한다.
	public bool CheckAlreadyEnterHero( long HeroDBKey )
	{
		// Linear search by database key; an empty list returns false.
		for( int i = 0; i < ReadyFoodHeroList.Count; i++ )
		{
			if( ReadyFoodHeroList[i].m_nUnitDBKey == HeroDBKey )
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void SettingFoodHeroList()
	{
		//넣기 전에 지움
		TownMaster.Instance.DeleteGridList(Grid_FoodHeroList);
		// Grid children are deleted through TownMaster before the view list is cleared, so no
		// deleted item stays referenced.
		List_HallOfHeroView.Clear();
		
		//넣기 시작.
		int HeroCount = 0;
		if(UserDataManager.Instance.MyHeroList != null)
		{
			for(int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++)
			{
				// The base hero itself is never offered as its own material.
				if( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey != _HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey )
				{
					int MaxLevel = TableManager.GetHeroBase(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex).MaxLevel;
					
					// A candidate must be the same unit as the base hero and have a class at least
					// the base unit's MaxClass. It must not be in a team, a leader, on the altar,
					// a keeper, tired or already in a slot, and every test must pass.
					if( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex == _HeroManageSelectView.BaseHeroInfo.m_nUnitIndex 
						&& TableManager.GetHeroBase(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex).Class >= TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).MaxClass
						&& !UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) 
						&& !UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)
						&& !UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)
						&& !UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)
						&& !HeroTiredController.Instance.IsTiredHero(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey)
						&& !CheckAlreadyEnterHero(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey))
					{
						MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
						
						// Counts the candidates added, which drives the empty-list notice and the
						// count label.
						HeroCount++;
					}
				}
			}
		}
		
		//재료영웅이 1명도 없을 때.
		if( HeroCount < 1 )
		{
			if( Obj_NoFoodHero != null )
			{
				Obj_NoFoodHero.SetActive(true);
			}
		}
		else
		{
			if( Obj_NoFoodHero != null )
			{
				Obj_NoFoodHero.SetActive(false);
			}
		}
		
		
		//수량	총수량 체크
		if( Label_NowHeroCount != null && Label_MaxHeroCount != null )
		{
			Label_NowHeroCount.text = HeroCount.ToString();
			// The max label shows the global GT_HEROGET_MAXCOUNT value; nothing here limits the
			// list to it.
			Label_MaxHeroCount.text = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue.ToString();
		}
		
		// repositionNow flags the grid for a layout pass on its next update, and Reposition also
		// lays it out right away.
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	
	private void MakeHeroItem( WD_Struct.HeroInfo _Hero )
	{
		// A hero with no base table row gets no list item.
		if( TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null )
		{
			return;
		}
		
		GameObject obj_item = (GameObject)UnityEngine.Object.Instantiate(FoodHeroListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		HallOfHeroListItemView tempSelf = obj_item.GetComponent<HallOfHeroListItemView>();
		
		//HeroList Data
		tempSelf.HeroInfo = _Hero;
		
		//HeroList UI 이미지
		if( TableManager.GetHeroResource(_Hero.m_nUnitIndex) != null )
		{
			TownMaster.Instance.SetSpriteImage(ref tempSelf.Spr_HeroImg, TableManager.GetHeroResource(_Hero.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_Hero.m_nUnitIndex).AtlasName);
		}
		
		TownMaster.Instance.SetHeroTypeImg( ref tempSelf.Spr_TypeImg, _Hero );
				
		tempSelf.SetNotCommander();
		
		//HeroList UI 텍스트
		tempSelf.Label_Name.text = TableManager.GetHeroName(_Hero.m_nUnitIndex);
		tempSelf.Label_TypeName.text = TableManager.GetHeroTypeName(_Hero.m_nUnitIndex);
		tempSelf.Label_LV.text = _Hero.m_byLevel.ToString();
		if (_Hero.m_byTranscendenceLevel > 0)
		{
			tempSelf.Label_Grade.text = "+" + _Hero.m_byTranscendenceLevel.ToString();
		}
		else
		{
			tempSelf.Label_Grade.text = string.Empty;
		}
		tempSelf.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		
		// Points the item's message target at this object, so its select message reaches this
		// component, where SelectHero finds the item from the button's grandparent.
		tempSelf.Msg_SelectHero.target = this.gameObject;
		
		tempSelf.OffSelect();
		
		
		//UI정리
		obj_item.transform.parent = Grid_FoodHeroList.transform;
		obj_item.transform.localPosition = new Vector3(0, 0, 0);
		obj_item.transform.localScale = new Vector3(1, 1, 1);
		// Any UIPanel on the new instance is removed so the item is not a panel of its own.
		if (obj_item.GetComponent<UIPanel>() != null)
		{
			Destroy(obj_item.GetComponent<UIPanel>());
		}
		
		
		List_HallOfHeroView.Add(tempSelf);
	}
	
	private void SelectHero( GameObject Btn )
	{
		// The select button sits two levels under the item view, matching the layout MakeHeroItem
		// builds from the prefab.
		SelectHeroItemView = Btn.transform.parent.parent.GetComponent<HallOfHeroListItemView>();
		
		if( SelectHeroItemView != null )
		{
			SettingSelectHero( SelectHeroItemView );
		}
	}
	
	
	public void UpdateHeroManageWindow( WD_Struct.HeroInfo _HeroInfo )
	{
		// Shows +N only for a positive limit-break level; level 0 shows nothing.
		if (_HeroInfo.m_byTranscendenceLevel > 0)
		{
			label_NowHeroLimitBreak.text = "+" + _HeroInfo.m_byTranscendenceLevel.ToString();
		}
		else
		{
			label_NowHeroLimitBreak.text = string.Empty;
		}
		Label_NowHeroName.text = TableManager.GetHeroName(_HeroInfo.m_nUnitIndex);
		Label_NowHeroSubName.text = TableManager.GetHeroTypeName(_HeroInfo.m_nUnitIndex);
		TownMaster.Instance.SetSpriteImage(ref Spr_NowHeroImg, TableManager.GetHeroResource(_HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_HeroInfo.m_nUnitIndex).AtlasName);
		Label_NowHeroLevel.text = _HeroInfo.m_byLevel.ToString();
		Label_NowHeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(_HeroInfo.m_nUnitIndex).MaxClass);
		
		// TypeClass is a string from the hero table parsed into HERO_TYPE; Enum.Parse throws if it
		// names no member.
		WD_Define.HERO_TYPE heroType = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(_HeroInfo.m_nUnitIndex).TypeClass);

		// Stats are computed for the current level and limit-break level and shown as whole
		// numbers by the f0 format.
		int HP = UnitManager.Instance.GetHeroMaxHP_V2(heroType, _HeroInfo.m_nUnitIndex, _HeroInfo.m_byLevel, _HeroInfo.m_byTranscendenceLevel, true);
		float AP = UnitManager.Instance.GetHeroAtkPoint_V2(heroType, _HeroInfo.m_nUnitIndex, _HeroInfo.m_byLevel, _HeroInfo.m_byTranscendenceLevel, true);
		float DP = UnitManager.Instance.GetHeroDefPoint_V2(heroType, _HeroInfo.m_nUnitIndex, _HeroInfo.m_byLevel, _HeroInfo.m_byTranscendenceLevel, true);

		Label_HeroHP.text = HP.ToString("f0");
		Label_HeroAP.text = AP.ToString("f0");
		Label_HeroDP.text = DP.ToString("f0");
		
		// At level 0 the next row's values are shown whole as the gain; from level 1 on the gain
		// is next minus current, so HP 180 at the next level and 120 now shows (+60).
		if (_HeroInfo.m_byTranscendenceLevel == 0)
		{
			TBL.WD_HeroCombination.HeroGrade.Values NextLevelTableValue = TableManager.GetHeroTranscendenceLevelState(_HeroInfo.m_nUnitIndex, _HeroInfo.m_byTranscendenceLevel + 1);
			
			Label_HeroHP_Plus.text = "(+" + NextLevelTableValue.HPPoint.ToString("f0") + ")";
			Label_HeroAP_Plus.text = "(+" + NextLevelTableValue.AtkPoint.ToString("f0") + ")";
			Label_HeroDP_Plus.text = "(+" + NextLevelTableValue.DefPoint.ToString("f0") + ")";
		}
		else
		{
			TBL.WD_HeroCombination.HeroGrade.Values NowLevelTableValue = TableManager.GetHeroTranscendenceLevelState(_HeroInfo.m_nUnitIndex, _HeroInfo.m_byTranscendenceLevel);
			TBL.WD_HeroCombination.HeroGrade.Values NextLevelTableValue = TableManager.GetHeroTranscendenceLevelState(_HeroInfo.m_nUnitIndex, _HeroInfo.m_byTranscendenceLevel + 1);

			Label_HeroHP_Plus.text = "(+" + (NextLevelTableValue.HPPoint - NowLevelTableValue.HPPoint).ToString("f0") + ")";
			Label_HeroAP_Plus.text = "(+" + (NextLevelTableValue.AtkPoint - NowLevelTableValue.AtkPoint).ToString("f0") + ")";
			Label_HeroDP_Plus.text = "(+" + (NextLevelTableValue.DefPoint - NowLevelTableValue.DefPoint).ToString("f0") + ")";
		}
	}
	
	
	private void SettingSelectHero( HallOfHeroListItemView _HeroView )
	{
		// Fills the slot at SelectFoodHeroNumber from the picked item; picking again for a filled
		// slot overwrites it.
		if( _HeroView != null )
		{
			if( TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex) != null )
			{
				TownMaster.Instance.SetSpriteImage(ref List_SelectFoodHeroList[SelectFoodHeroNumber].Spr_HeroImg, TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex).AtlasName);
			}
			
			List_SelectFoodHeroList[SelectFoodHeroNumber].HeroInfo = _HeroView.HeroInfo;
			if (_HeroView.HeroInfo.m_byTranscendenceLevel > 0)
			{
				List_SelectFoodHeroList[SelectFoodHeroNumber].Label_HeroLimitBreak.text = "+" + _HeroView.HeroInfo.m_byTranscendenceLevel.ToString();
			}
			else
			{
				List_SelectFoodHeroList[SelectFoodHeroNumber].Label_HeroLimitBreak.text = string.Empty;	
			}
			List_SelectFoodHeroList[SelectFoodHeroNumber].Label_HeroName.text = TableManager.GetHeroName(_HeroView.HeroInfo.m_nUnitIndex);
			List_SelectFoodHeroList[SelectFoodHeroNumber].Label_HeroSubName.text = TableManager.GetHeroTypeName(_HeroView.HeroInfo.m_nUnitIndex);
			List_SelectFoodHeroList[SelectFoodHeroNumber].Label_HeroLevel.text = _HeroView.HeroInfo.m_byLevel.ToString();
			List_SelectFoodHeroList[SelectFoodHeroNumber].Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).MaxClass);
			
			List_SelectFoodHeroList[SelectFoodHeroNumber].Obj_NoSelectHero.gameObject.SetActive(false);
			List_SelectFoodHeroList[SelectFoodHeroNumber].Obj_SelectHero.gameObject.SetActive(true);
			
			//재료 영웅 리스트 저장
			ReadyFoodHeroList.Clear();
			for( int j = 0; j < List_SelectFoodHeroList.Count; j++ )
			{
				if( List_SelectFoodHeroList[j].HeroInfo != null )
				{
					ReadyFoodHeroList.Add( List_SelectFoodHeroList[j].HeroInfo );
				}
			}
			

			// The same cost and button check as in SettingView, run again now that the material
			// count has changed.
			TBL.WD_HeroCombination.HeroTranscendence.Values HeroOverLimitPriceValue = TableManager.GetHeroTranscendence(_HeroManageSelectView.BaseHeroInfo.m_byTranscendenceLevel + 1);
			int NeedGold = HeroOverLimitPriceValue.NeedGold;
			int NeedMana = HeroOverLimitPriceValue.NeedManaStone;
			bool IsCheck = true;
			Label_NeedGold.text = TownMaster.Instance.NumberFormatConverter(NeedGold);
			Label_NeedMana.text = TownMaster.Instance.NumberFormatConverter(NeedMana);
			if (UserDataManager.Instance.GetGold() >= NeedGold)
			{
				Label_NeedGold.color = new Color32(246, 191, 40, 255);
			}
			else
			{
				Label_NeedGold.color = Color.red;
				IsCheck = false;
			}
			if (UserDataManager.Instance.GetManaStone() >= NeedMana)
			{
				Label_NeedMana.color = new Color32(246, 191, 40, 255);
			}
			else
			{
				Label_NeedMana.color = Color.red;
				IsCheck = false;
			}
			if(ReadyFoodHeroList.Count < TableManager.GetHeroTranscendence(_HeroManageSelectView.BaseHeroInfo.m_byTranscendenceLevel + 1).NeedCount)
			{
				IsCheck = false;
			}
			
			if (IsCheck)
			{
				Btn_LimitBreak.isEnabled = true;
				Btn_LimitBreak.enabled = true;
			}
			else
			{
				Btn_LimitBreak.isEnabled = false;
				Btn_LimitBreak.enabled = false;
			}

			
			//리스트 닫기
			CloseFoodHeroList();
		}
	}
	
	public void DoLimitBreak()
	{
		// Needs a pick since the last reset; the material count is checked only through the button
		// state set by SettingView and SettingSelectHero.
		if( SelectHeroItemView == null )
		{
			return;
		}
		if( _HeroManageSelectView != null && SelectHeroItemView != null )
		{
			//추가된 영웅들에 대한 정보 리스트
			WD_Struct.LongLongList tempList = new WD_Struct.LongLongList();
			
			tempList.elementVector.Clear();
			foreach( WD_Struct.HeroInfo temp in ReadyFoodHeroList )
			{
				tempList.elementVector.Add(temp.m_nUnitDBKey);
			}
			
			//List 보내서 한계 돌파 실행.
			ReqHeroOverLimit(_HeroManageSelectView.BaseHeroInfo, tempList);
		}
	}
	
	public void OnSimpleEffect()
	{
		// Blocks input through the controller, turns on each slot's effect and schedules the
		// result view and OffSimpleEffect after EffectDelayTime; OffSimpleEffect lifts the block.
		if( TownMaster.Instance._HeroManageViewController != null )
		{
			TownMaster.Instance._HeroManageViewController.OnBlock();
		}
		
		//이펙트 켜기
		for( int i = 0; i < List_SelectFoodHeroList.Count; i++ )
		{
			if( List_SelectFoodHeroList[i].Obj_Effect != null )
			{
				List_SelectFoodHeroList[i].Obj_Effect.SetActive(true);
			}
		}
		
		StartCoroutine(StartSimpleEffect(EffectDelayTime));
	}
	
	public void OffSimpleEffect()
	{
		//이펙트 끄기
		for( int i = 0; i < List_SelectFoodHeroList.Count; i++ )
		{
			if( List_SelectFoodHeroList[i].Obj_Effect != null )
			{
				List_SelectFoodHeroList[i].Obj_Effect.SetActive(false);
			}
		}
		
		// Refreshes the select view from BaseHeroInfo, which the reply handler has already set to
		// the upgraded hero.
		_HeroManageSelectView.UpdateHeroManageWindow(_HeroManageSelectView.BaseHeroInfo);

		if( TownMaster.Instance._HeroManageViewController != null )
		{
			TownMaster.Instance._HeroManageViewController.OffBlock();
		}
		// At the table's maximum limit-break level the window closes; otherwise Open runs again so
		// slots, levels and cost reflect the new level.
		if (_HeroManageSelectView.BaseHeroInfo.m_byTranscendenceLevel >= TableManager.GetHeroMaxTranscendence())
		{
			_HeroManageSelectView.CloseHeroLimitBreakWindow();
		}
		else
		{
			Open(_HeroManageSelectView.BaseHeroInfo);
		}
	}

	private IEnumerator StartSimpleEffect(float Time)
	{
		// After the delay the result view filled by the reply handler opens, then the effects are
		// cleared and the screen reset.
		yield return new WaitForSeconds(Time);
		
		TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.Open();
		
		OffSimpleEffect();
	}
	
	
			
	public void OnEffect()
	{
		// The effect prefab is loaded on first use. Both timers start before the effect is
		// created, so OffEffect fires DelayEffectTime seconds and DeleteObj DelayDeleteTime
		// seconds after this call.
		if( TownMaster.Instance._HeroManageViewController != null )
		{
			TownMaster.Instance._HeroManageViewController.OnBlock();
		}
		
		//이펙트 생성
		if( Obj_EffectPrefab == null )
		{
			Obj_EffectPrefab = (GameObject)BundleResources.Load("Prefab/Effect/Direction_Hero_LimitBreak");
		}
		if( Obj_EffectParent != null && Obj_EffectPrefab )
		{
			StartCoroutine(StartEffect(DelayEffectTime));
			StartCoroutine(DeleteObj(DelayDeleteTime, Obj_NeedDelete));
			GameObject obj_item = (GameObject)UnityEngine.Object.Instantiate(Obj_EffectPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			
			if( AudioClip_LimitBreakEffect != null )
			{
				SoundEffectModule.PlayEffect(AudioClip_LimitBreakEffect, 0f, 5);
			}
			
			//UI정리
			obj_item.transform.parent = Obj_EffectParent.transform;
			obj_item.transform.localPosition = new Vector3(0, 0, 0);
			obj_item.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	public void OffEffect()
	{
		// Does nothing when the controller is missing; otherwise it closes the window, destroys
		// the spawned effects and lifts the input block set by OnEffect.
		if( TownMaster.Instance._HeroManageViewController != null )
		{
			_HeroManageSelectView.CloseHeroLimitBreakWindow();
			
			//이펙트 끄기
			if( Obj_EffectParent != null )
			{
				// Destroy is deferred to the end of the frame, so the children stay in place while
				// this index loop walks childCount.
				for(int i = 0; i < Obj_EffectParent.transform.childCount; i++ )
				{
					Destroy(Obj_EffectParent.transform.GetChild(i).gameObject);
				}
			}
			
			TownMaster.Instance._HeroManageViewController.OffBlock();
		}
	}
	
	public void ViewInit()
	{
		// Same cleanup as OffEffect, but it ends with Close, which hides the view and resets slots
		// and materials instead of closing the window through the select view.
		if( TownMaster.Instance._HeroManageViewController != null )
		{
			//이펙트 끄기
			if( Obj_EffectParent != null )
			{
				for(int i = 0; i < Obj_EffectParent.transform.childCount; i++ )
				{
					Destroy(Obj_EffectParent.transform.GetChild(i).gameObject);
				}
			}
			
			TownMaster.Instance._HeroManageViewController.OffBlock();
			
			Close();
		}
	}
	
	private IEnumerator StartEffect(float Time)
	{
		yield return new WaitForSeconds(Time);
		
		OffEffect();
	}
	
	private IEnumerator DeleteObj(float Time, GameObject Obj)
	{
		yield return new WaitForSeconds(Time);
		
		// Destroys only the children of Obj, leaving Obj itself; Obj must not be null when the
		// timer fires.
		for(int i = 0; i < Obj.transform.childCount; i++)
		{
			Destroy(Obj.transform.GetChild(i).gameObject);
		}
	}
	
	public void OpenHelp()
	{
		if( Obj_HelpWindow != null )
		{
			Obj_HelpWindow.SetActive(true);
			
			// Registers CloseHelp with the back-button manager so the back key closes the help
			// window.
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseHelp");
		}
	}
	
	public void CloseHelp()
	{
		if( Obj_HelpWindow != null )
		{
			Obj_HelpWindow.SetActive(false);
		}
	}
	
	public void TestUp()
	{
		// Repeats SettingView's slot count and row offset with TestTLV instead of the table; each
		// call raises the count by one.
		TestTLV++;
		for( int i = 0; i < List_SelectFoodHeroList.Count; i++ )
		{
			if( i <= TestTLV - 1 )
			{
				List_SelectFoodHeroList[i].gameObject.SetActive(true);
			}
			else
			{
				List_SelectFoodHeroList[i].gameObject.SetActive(false);
			}
		}
		
		//재료 영웅 리스트 위치 포지션 조절
		if( SelectFoodHeroListParent != null )
		{
			switch (TestTLV)
			{
			case 1:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(160f, 0, 0);
				break;
			case 2:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(120f, 0, 0);
				break;
			case 3:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(80f, 0, 0);
				break;
			case 4:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(40f, 0, 0);			
				break;
			case 5:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(0, 0, 0);			
				break;
			default :
				SelectFoodHeroListParent.transform.localPosition = new Vector3(0, 0, 0);			
				break;
			}
		}
	}
	
	public void TestDown()
	{
		// No lower bound: at zero or below every slot hides and the row goes to x 0.
		TestTLV--;
		for( int i = 0; i < List_SelectFoodHeroList.Count; i++ )
		{
			if( i <= TestTLV - 1 )
			{
				List_SelectFoodHeroList[i].gameObject.SetActive(true);
			}
			else
			{
				List_SelectFoodHeroList[i].gameObject.SetActive(false);
			}
		}
		
		//재료 영웅 리스트 위치 포지션 조절
		if( SelectFoodHeroListParent != null )
		{
			switch (TestTLV)
			{
			case 1:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(160f, 0, 0);
				break;
			case 2:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(120f, 0, 0);
				break;
			case 3:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(80f, 0, 0);
				break;
			case 4:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(40f, 0, 0);			
				break;
			case 5:
				SelectFoodHeroListParent.transform.localPosition = new Vector3(0, 0, 0);			
				break;
			default :
				SelectFoodHeroListParent.transform.localPosition = new Vector3(0, 0, 0);			
				break;
			}
		}
	}
	
	//한계 돌파 프로토콜
	public void ReqHeroOverLimit( WD_Struct.HeroInfo BaseUnit, WD_Struct.LongLongList tempList )
	{
		// A call while a request is in flight does nothing; the flag is set inside the send
		// delegate, just before the send.
		if( IsServerRequest == true )
		{
			return;
		}

		// AsyncProcess gets three callbacks: the send delegate builds the request and sends it
		// with the receive callback, the receive delegate handles the reply, and the error
		// delegate clears the flag.
		AsyncSocketBase.Send_Process  _send_process = null;
		AsyncSocketBase.Recv_Process  _recv_process = null;
		AsyncSocketBase.Error_Process _error_process = null;

		_send_process = delegate( AsyncSocketBase.Recv_Process recv_proc )
		{
			WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ proto = WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ.CreateInstance();
			{
				proto.m_nBaseHeroIdentity = BaseUnit.m_nUnitDBKey;
				proto.m_kMaterialHeros = tempList;
			}
			
			if( Debug.isDebugBuild )
			{
				Debug.Log("HeroOverLimit[" + BaseUnit.m_nUnitDBKey + "]");
			}
			
			if( Debug.isDebugBuild )
			{
				string tempmsg = "MaterialHeros (";
				for( int i = 0; i < tempList.elementVector.Count; i++ )
				{
					tempmsg += "(" + tempList.elementVector[i] + ")";
				}
				Debug.Log(tempmsg);
			}
			
			if( Debug.isDebugBuild )
			{
				Debug.Log("HeroOverLimit NowLevel[" + BaseUnit.m_byLevel + "]");
			}
			
			IsServerRequest = true;
			AsyncSocket.Instance.Send(proto, recv_proc);
		};

		_recv_process = delegate( object protocol )
		{
			ReaL.Protocol packet = (ReaL.Protocol)protocol;

			// Replies are matched by repository id; the ACK and NAK checks are separate, and any
			// other id changes nothing, IsServerRequest included.
			if( packet.repository_id() == "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK" )
			{
				WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK recvpacket = packet as WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK;
				
				if( Debug.isDebugBuild )
				{
					Debug.Log("HeroOverLimit Level[" + recvpacket.m_byTranscendenceLevel + "]");
				}
				
				//POINT ACHIVE 통계
				{
				int type = 2;//한도 돌파 
				// Statistics use the cost rows for the returned level and the first material key,
				// so this path expects at least one material.
				int count = TableManager.GetHeroOverLimitPrice(recvpacket.m_byTranscendenceLevel);
				int gold = TableManager.GetHeroOverLimitPriceGold(recvpacket.m_byTranscendenceLevel);
				{
					PjwdLogUtility.Hero_Transcendence(gold, count, BaseUnit.m_nUnitIndex, BaseUnit.m_nUnitDBKey, BaseUnit.m_byLevel, BaseUnit.m_byGrade, (int)tempList.elementVector[0], tempList.elementVector[0], 1, 1);
				}
				}
				
				//재화 로그 남기기.
				{
					// User data is fetched before the new gold and mana-stone totals from the
					// reply are stored, then logged as a HeroManage_HeroLimitBreak asset change.
					WD_Struct.UserDataInfo currentuserinfo =UserDataManager.Instance.GetUserData();
					UserDataManager.Instance.SetGold(recvpacket.m_nTotalGold);
					UserDataManager.Instance.SetManaStone(recvpacket.m_nTotalManaStone);
					
					string detailinfo = "HeroDBKey["+BaseUnit.m_nUnitDBKey+"]";
					
					PjwdLogUtility.AssetVariance(currentuserinfo, NFreeLogAsset.AssetVarianceType.HeroManage_HeroLimitBreak, detailinfo);
				}
				
				//영웅 재화 갱신
				TownMaster.Instance.TownMenuView.UserDataSetting();
				
				//재료 영웅들 뺏기
				for( int i = 0; i < tempList.elementVector.Count; i++ )
				{
					// Material heroes are removed from the user's list by key before the base hero
					// is updated.
					UserDataManager.Instance.RemoveHeroList(tempList.elementVector[i]);
				}
				
				//강화된 영웅 저장
				foreach( WD_Struct.HeroInfo tempHeroInfo in UserDataManager.Instance.MyHeroList.elementVector )
				{
					// Only the base hero's entry gets the new level; it also becomes the select
					// view's BaseHeroInfo, which OffSimpleEffect reads later.
					if( tempHeroInfo.m_nUnitDBKey == BaseUnit.m_nUnitDBKey )
					{
						tempHeroInfo.m_byTranscendenceLevel = recvpacket.m_byTranscendenceLevel;
						
						if( _HeroManageSelectView != null )
						{
							_HeroManageSelectView.BaseHeroInfo = tempHeroInfo;
						}
						
						TownMaster.Instance._HeroManageViewController._HeroLobbyViewController.SettingTeamHero(TownMaster.Instance._HeroManageViewController._HeroLobbyViewController.SelectTeamNumber);
						
						QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_TRANSCENDENCE_AMOUNT, tempHeroInfo.m_nUnitIndex, recvpacket.m_byTranscendenceLevel);
					}
				}
				foreach( HallOfHeroListItemView tempHeroListInfo in TownMaster.Instance._HeroManageViewController.List_HallOfHeroView )
				{
					// Keeps the controller's hero list items in step with the new level.
					if( tempHeroListInfo.HeroInfo.m_nUnitDBKey == BaseUnit.m_nUnitDBKey )
					{
						tempHeroListInfo.HeroInfo.m_byTranscendenceLevel = recvpacket.m_byTranscendenceLevel;
					}
				}
				
				Btn_LimitBreak.isEnabled = false;
				Btn_LimitBreak.enabled = false;
				
				
				
				
				// The same slot reset as Open, so the next selection starts empty.
				SelectHeroItemView = null;
				for( int p = 0; p < List_SelectFoodHeroList.Count; p++ )
				{
					List_SelectFoodHeroList[p].Obj_SelectHero.gameObject.SetActive(false);
					List_SelectFoodHeroList[p].Obj_NoSelectHero.gameObject.SetActive(true);
					List_SelectFoodHeroList[p].HeroInfo = null;
				}
				ReadyFoodHeroList.Clear();
				
				
				
				// The result view and effect run only when _HeroMixReadyView is present; otherwise
				// the screen stays as reset above.
				if( TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null )
				{
					// The level in the result text is the limit-break level returned in the reply.
					TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(BaseUnit, "+" + recvpacket.m_byTranscendenceLevel.ToString() + " " + TableManager.GetETCString(350002363, eRegionCode.NONE), true, false, false, false);
					OnSimpleEffect();
					
					#region 전투씬 디펜스
					if (DefenceBattleBoard.Instance != null)
						DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
					#endregion
				}
				// Cleared last in the ACK branch, after all updates have run.
				IsServerRequest = false;
			}
			if(packet.repository_id() == "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK")
			{
				WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK recvpacket = packet as WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK;
				IsServerRequest = false;
				
				if( Debug.isDebugBuild )
				{
					Debug.Log("$$ GSC_HERO_TRANSCENDENCE_NAK Error<" + recvpacket.m_wErrorCode.ToString() + ">");
				}
				// The NAK error code goes to the town warning handler.
				TownMaster.Instance.DetectTownWarnning(recvpacket.m_wErrorCode, "WD_ProtocolTown");
			}
		};

		_error_process = delegate( System.Exception error )
		{
			// A socket error clears the flag so a new request can be sent.
			IsServerRequest = false;
		};

		AsyncSocket.Instance.AsyncProcess(_send_process, _recv_process, _error_process);
	}
	
}
