/*
 * Drives the hero grade-up screen, where the player picks a food hero to consume so that a base
 * hero gains grade-up points out of 100. SettingView fills the stat deltas and price for the base
 * hero. OpenFoodHeroList builds and sorts the candidate list, and a pick flows through SelectHero
 * into SettingSelectHero, which previews the points and enables the button. DoGradeUp either fakes
 * the result locally during the tutorial or sends a strength request and applies the server's
 * answer. OnEffect blocks input and plays the full effect, then a coroutine calls OffEffect after
 * DelayEffectTime to clean up and unblock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using ReaL;
using PD;
using ReaLNetwork;
using System;

public class HeroManageGradeUpView : MonoBehaviour
{
	/// <summary>
	/// Static handle to the live view, set in Awake and cleared in OnDestroy, so it is null
	/// whenever no instance exists.
	/// </summary>
	public static HeroManageGradeUpView Instance;

	/// <summary>
	/// Source of the base hero (BaseHeroInfo) that every price, point and request here is computed
	/// from; the food list stays empty while it or its BaseHeroInfo is null.
	/// </summary>
	public HeroManageSelectView	_HeroManageSelectView;

	/// <summary>
	/// Items in the food list, rebuilt by SettingFoodHeroList and renamed by the two sort methods.
	/// </summary>
	public List<HallOfHeroListItemView>	List_HallOfHeroView				= new List<HallOfHeroListItemView>();
	/// <summary>
	/// The food hero currently picked; null means nothing is picked, and DoGradeUp then does
	/// nothing.
	/// </summary>
	private HallOfHeroListItemView		SelectHeroItemView				= null;

	// UI members
	public UIImageButton		Btn_GradeUp;

	public UILabel				Label_Title;

	public UILabel				Label_Price;

	public UILabel				Label_NowGradeUpPoint;
	public UILabel				Label_MaxGradeUpPoint;
	public UILabel				Label_Hp;
	public UILabel				Label_Ap;
	public UILabel				Label_Dp;

	public UISprite				Spr_HeroImg;
	public UILabel				Label_HeroName;
	public UILabel				Label_HeroSubName;
	public UILabel				Label_HeroLevel;
	public UILabel				Label_HeroClass;

	public UILabel				Label_NowGrade;
	public UILabel				Label_NextGrade;

	public GameObject			Obj_NoSelectHero;
	public GameObject			Obj_SelectHero;

	public GameObject			Obj_FoodHeroList;
	public UIGrid				Grid_FoodHeroList;
	public GameObject			FoodHeroListItemPrefab;
	public UILabel				Label_NowHeroCount;
	public UILabel				Label_MaxHeroCount;

	public GameObject			Obj_HelpWindow;
	public UILabel				Label_HelpTitle;
	public UILabel				Label_HelpDesc;
	public UILabel				Label_HelpEtcDesc;

	public GameObject			Obj_EffectParent;
	public GameObject			Obj_EffectPrefab;
	public GameObject			Obj_EffectSimplePrefab;

	public GameObject			Obj_FullEfect;

	public Color				Color_NormalPoint;
	public Color				Color_MaxPoint;

	/// <summary>
	/// Direction flag for the class sort; OpenFoodHeroList resets it to false so that the SortClass
	/// call right after flips it to true (descending).
	/// </summary>
	private bool isSortClassDes				= false;

	public UISprite				SortClassArrow;
	public UISprite				SortLevelArrow;

	public GameObject			Obj_NoticeCheck;

	public GameObject			Obj_NoFoodHero;

	public AudioClip			AudioClip_GradeUpFullEffect;

	public UISlider				Slider_GradeUp;
	public UISlider				Slider_GradeUp_Add;

	// Define member
	public float				DelayEffectTime		= 8.0f;

	// flag
	private bool isButtonClass			= true;
	private bool isSortLevelDes			= true;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Both sub-windows start hidden; they are only shown through OpenFoodHeroList and
		// OpenHelp.
		CloseFoodHeroList();
		CloseHelp();
	}
	
	void LateUpdate()
	{
	}

	public void Open(WD_Struct.HeroInfo HeroInfo)
	{
		// Clears any earlier pick so the screen opens in the no-selection state with the button
		// disabled by SettingView.
		SelectHeroItemView = null;
		Obj_SelectHero.gameObject.SetActive(false);
		Obj_NoSelectHero.gameObject.SetActive(true);

		SettingView(HeroInfo);

		// Showing and hiding work by moving the whole hierarchy between the "GUI" and "Hide"
		// layers, not by deactivating it, so component state survives Close.
		NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("GUI"));
	}

	public void Close()
	{
		NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Hide"));
	}

	/// <summary>
	/// Shows the base hero's current points and what the next grade adds. Each stat line is the
	/// table's grade bonus at grade+1 minus the bonus at the current grade, e.g. an HP bonus of 120
	/// at +3 and 150 at +4 shows "+30". The grade-up button stays disabled until a food hero is
	/// picked.
	/// </summary>
	public void SettingView(WD_Struct.HeroInfo HeroInfo)
	{
		Label_NowGradeUpPoint.text = HeroInfo.m_bAddStrengthValue.ToString();
		Label_MaxGradeUpPoint.text = 100.ToString();

		Label_NowGradeUpPoint.color	= Color_NormalPoint;

		if (Slider_GradeUp != null && Slider_GradeUp_Add != null)
		{
			// Points are out of 100, so 40 points fills the base slider to 0.4; the add slider is
			// cleared because no food hero is chosen yet.
			Slider_GradeUp.sliderValue		= (float)HeroInfo.m_bAddStrengthValue / 100.0f;
			Slider_GradeUp_Add.sliderValue	= 0.0f;
		}

		Obj_FullEfect.SetActive(false);

		// The hero's class type comes from parsing the table's TypeClass string into the enum; a
		// string that names no member makes Enum.Parse throw.
		WD_Define.HERO_TYPE a = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).TypeClass);
		int b = TableManager.GetHeroHPByLevel(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		int c = TableManager.GetHeroAddHPByGrade(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		int d = TableManager.GetHeroAddHPByGrade(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, (short)(HeroInfo.m_byGrade + 1));

		Label_NowGrade.text  = "+" + HeroInfo.m_byGrade.ToString();
		Label_NextGrade.text = "+" + (HeroInfo.m_byGrade + 1).ToString();

		Label_Hp.text = "[F6BF28]+" +  ((int)Mathf.Round( d) - (int)Mathf.Round(c)).ToString();

		float e = TableManager.GetHeroAPByLevel(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		float f = TableManager.GetHeroAddAPByGrade(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		float g = TableManager.GetHeroAddAPByGrade(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade + 1);

		// AP and DP are floats shown to one decimal, e.g. 12.5 - 10.0 gives "+2.5".
		Label_Ap.text = "[F6BF28]+" +  (g - f).ToString("f1");

		float h = TableManager.GetHeroDPByLevel(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		float i = TableManager.GetHeroAddDPByGrade(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		float j = TableManager.GetHeroAddDPByGrade(a, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade + 1);

		Label_Dp.text = "[F6BF28]+" + (j-i).ToString("f1");

		// The price depends on the hero's class and current grade; it is shown gold when the
		// player's mana stones cover it and red otherwise.
		int k = TableManager.GetHeroGradeUpPrice(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class, HeroInfo.m_byGrade);

		Label_Price.text = TownMaster.Instance.NumberFormatConverter(k);
		
		if (UserDataManager.Instance.GetManaStone(false) >= k)
		{
			Label_Price.color = new Color32(246, 191, 40, 255);
		}
		else
		{
			Label_Price.color = Color.red;
		}
		Btn_GradeUp.isEnabled	= false;
		Btn_GradeUp.enabled		= false;
	}

	/// <summary>
	/// Resets the sort state before showing the list: with isButtonClass true and isSortClassDes
	/// false, the SortClass call below flips to descending class order. A back-button entry is
	/// registered so the back key closes the list.
	/// </summary>
	public void OpenFoodHeroList()
	{
		if (Obj_FoodHeroList != null)
		{
			isButtonClass = true;

			isSortClassDes	= false;
			isSortLevelDes	= true;

			SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);

			SettingFoodHeroList();

			if (_HeroManageSelectView != null)
			{
				// The hero display of the select view is turned off while the list covers it and
				// turned back on by CloseFoodHeroList.
				_HeroManageSelectView.OffHeroObj();
			}
			
			Obj_FoodHeroList.SetActive(true);
			SortClass();
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseFoodHeroList");
		}
	}
	
	public void CloseFoodHeroList()
	{
		if (Obj_FoodHeroList != null)
		{
			if (_HeroManageSelectView != null)
			{
				_HeroManageSelectView.OnHeroObj();
			}

			Obj_FoodHeroList.SetActive(false);
		}
	}

	/// <summary>
	/// Renames each item to a key of team, class, level and name joined by "_", then repositions
	/// the grid. Heroes in no team get "9" as team so they follow team members. Class uses 999 -
	/// class when descending, and level is always 999 - level. Example: no team, class 3
	/// descending, level 20, gives "9_996_979_Name".
	/// </summary>
	public void SortClass()
	{
		if (isButtonClass == true)
		{
			// Direction only flips on a repeated class press; the first class press after a level
			// sort keeps the stored direction.
			isSortClassDes = (isSortClassDes == true) ? false:true;	
		}

		if(isSortClassDes == true)
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		}
		else
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
		}

		isButtonClass = true;

		foreach(HallOfHeroListItemView child in List_HallOfHeroView)
		{
			child.transform.name = string.Empty;
			StringBuilder nameBuild = new StringBuilder();
			
			if (UserDataManager.Instance.FindHeroTeam(child.HeroInfo.m_nUnitDBKey) == 0)
			{
				nameBuild.Append("9");
			}
			else
			{
				nameBuild.Append(UserDataManager.Instance.FindHeroTeam(child.HeroInfo.m_nUnitDBKey).ToString());
			}
			
			int aDefineClass;

			if (isSortClassDes == true)
			{
				aDefineClass = 999 - TableManager.GetHeroBase(child.HeroInfo.m_nUnitIndex).Class;
			}
			else
			{
				aDefineClass = TableManager.GetHeroBase(child.HeroInfo.m_nUnitIndex).Class;
			}
			
			nameBuild.Append("_");
			nameBuild.Append(aDefineClass.ToString());					
			int aDefineLevel = 999 - child.HeroInfo.m_byLevel;	
			nameBuild.Append("_");
			nameBuild.Append(aDefineLevel.ToString());
			nameBuild.Append("_");
			nameBuild.Append(TableManager.GetHeroName(child.HeroInfo.m_nUnitIndex));				
			child.transform.name = nameBuild.ToString();
		}
		
		Grid_FoodHeroList.Reposition();
	}

	/// <summary>
	/// Same key scheme as SortClass but with level ahead of class, zero-padded to three digits so
	/// text order matches number order. Example: level 5 ascending gives "005"; descending gives
	/// "994". Class here always uses 999 - class.
	/// </summary>
	public void SortLevel()
	{
		if (isButtonClass == false)
		{
			// Flips only when the previous sort was also by level.
			isSortLevelDes = (isSortLevelDes == true) ? false:true;	
		}

		if(isSortLevelDes == true)
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		}
		else
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
		}

		isButtonClass = false;

		foreach(HallOfHeroListItemView child in List_HallOfHeroView)
		{
			child.transform.name = string.Empty;
			StringBuilder nameBuild = new StringBuilder();
			
			if (UserDataManager.Instance.FindHeroTeam(child.HeroInfo.m_nUnitDBKey) == 0)
			{
				nameBuild.Append("9");
			}
			else
			{
				nameBuild.Append(UserDataManager.Instance.FindHeroTeam(child.HeroInfo.m_nUnitDBKey).ToString());
			}
			
			int aDefineLevel;
			
			if (isSortLevelDes == true)
			{
				aDefineLevel = 999 - child.HeroInfo.m_byLevel;
			}
			else
			{
				aDefineLevel = child.HeroInfo.m_byLevel;
			}

			nameBuild.Append("_");
			nameBuild.Append(string.Format("{0:D3}", aDefineLevel));

			int aDefineClass = 999 - TableManager.GetHeroBase(child.HeroInfo.m_nUnitIndex).Class;				

			nameBuild.Append("_");
			nameBuild.Append(aDefineClass.ToString());
			nameBuild.Append("_");
			nameBuild.Append(TableManager.GetHeroName(child.HeroInfo.m_nUnitIndex));				
			child.transform.name = nameBuild.ToString();
		}
		
		Grid_FoodHeroList.Reposition();
	}
	
	/// <summary>
	/// Destroys the old grid children and clears the item list before rebuilding, so the list never
	/// holds stale items. During the tutorial the candidates come from the tutorial's preset
	/// heroes. Otherwise they come from the owned heroes, minus the base hero and any hero that is
	/// in a team, a leader, on the altar or a keeper.
	/// </summary>
	public void SettingFoodHeroList()
	{
		TownMaster.Instance.DeleteGridList(Grid_FoodHeroList);
		List_HallOfHeroView.Clear();
		
		// 00. load my hero list
		int totalHeroCount = 0;

		if (_HeroManageSelectView != null && _HeroManageSelectView.BaseHeroInfo != null)
		{
			if (GlobalData.Instance.IsTutorialPlaying == true)
			{
				for (int i = 0; i < MainTutorial.Instance.kHeroLevelUpFoodList.Count; i++)
				{
					DebugBattleHero kHero = MainTutorial.Instance.kHeroLevelUpFoodList[i];

					// 01. INIT HERO INFO
					WD_Struct.HeroInfo heroInfo						= new WD_Struct.HeroInfo();
					heroInfo.m_nUnitIndex							= (int)kHero.HeroIndex;
					heroInfo.m_byLevel								= (byte)kHero.HeroLevel;
					heroInfo.m_byGrade								= (byte)kHero.HeroGrade;
					heroInfo.m_byTranscendenceLevel					= (byte)kHero.HeroTranscendenceLV;
					// Tutorial heroes get three empty gem slots so that code reading gem slots
					// from the item finds entries.
					heroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
					heroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
					heroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
					
					MakeHeroItem(heroInfo);
					totalHeroCount++;
				}
			}
			else if (UserDataManager.Instance.MyHeroList != null)
			{
				for (int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++)
				{
					if (UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey != _HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)
					{
						if (UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false)
						{
							if (UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false)
							{
								if (UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false)
								{
									if (UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false)
									{
										MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
										totalHeroCount++;
									}
								}
							}
						}
					}
				}
			}

			// Shows the empty-list notice when no candidate was added; heroes skipped by
			// MakeHeroItem for a missing table entry still count toward totalHeroCount.
			if (totalHeroCount < 1)
			{
				if (Obj_NoFoodHero != null)
				{
					Obj_NoFoodHero.SetActive(true);
				}
			}
			else
			{
				if (Obj_NoFoodHero != null)
				{
					Obj_NoFoodHero.SetActive(false);
				}
			}

			if (Label_NowHeroCount != null && Label_MaxHeroCount != null)
			{
				Label_NowHeroCount.text	= totalHeroCount.ToString();
				// The maximum shown beside the count is the global hero-ownership cap from the
				// table.
				Label_MaxHeroCount.text	= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue.ToString();
			}
		}
		
		// Forces the grid to lay out the new children right away instead of waiting for its next
		// update.
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	/// <summary>
	/// Creates one list item for a hero and fills its name, type, level, grade and stars; a hero
	/// with no base table entry is skipped. The item's select message targets this view, which is
	/// how a tap reaches SelectHero.
	/// </summary>
	private void MakeHeroItem(WD_Struct.HeroInfo _Hero)
	{
		if (TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
		{
			return;
		}
		
		GameObject newItem					= Instantiate(FoodHeroListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		
		HallOfHeroListItemView hallOfHeroState	= newItem.GetComponent<HallOfHeroListItemView>();
		hallOfHeroState.HeroInfo				= _Hero;
		
		if (TableManager.GetHeroResource(_Hero.m_nUnitIndex) != null)
		{
			TownMaster.Instance.SetSpriteImage(ref hallOfHeroState.Spr_HeroImg, TableManager.GetHeroResource(_Hero.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_Hero.m_nUnitIndex).AtlasName);
		}
		
		TownMaster.Instance.SetHeroTypeImg(ref hallOfHeroState.Spr_TypeImg, _Hero);
		
		hallOfHeroState.SetNotCommander();
		
		hallOfHeroState.Label_Name.text			= TableManager.GetHeroName(_Hero.m_nUnitIndex);
		hallOfHeroState.Label_TypeName.text		= TableManager.GetHeroTypeName(_Hero.m_nUnitIndex);
		hallOfHeroState.Label_LV.text			= _Hero.m_byLevel.ToString();
		hallOfHeroState.Label_Grade.text		= "+" + _Hero.m_byGrade.ToString();
		hallOfHeroState.Label_Class.text		= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		hallOfHeroState.Msg_SelectHero.target	= gameObject;
		
		// New items start unselected.
		hallOfHeroState.OffSelect();
		
		newItem.transform.parent			= Grid_FoodHeroList.transform;
		newItem.transform.localPosition		= new Vector3(0, 0, 0);
		newItem.transform.localScale		= new Vector3(1, 1, 1);
		
		// Any UIPanel on the new item is removed so it draws under the list's own panel.
		if (newItem.GetComponent<UIPanel>() != null)
		{
			Destroy(newItem.GetComponent<UIPanel>());
		}
		
		List_HallOfHeroView.Add(hallOfHeroState);
	}
	
	/// <summary>
	/// The tapped button sits two levels below the item root that holds HallOfHeroListItemView. On
	/// a hit the back-button entry added by OpenFoodHeroList is dropped, because SettingSelectHero
	/// closes the list itself.
	/// </summary>
	private void SelectHero(GameObject Btn)
	{
		SelectHeroItemView		= Btn.transform.parent.parent.GetComponent<HallOfHeroListItemView>();

		if (SelectHeroItemView != null)
		{
			SettingSelectHero(SelectHeroItemView);
			BackButtonManager.Instance.DeleteBackMessage();
		}
	}

	/// <summary>
	/// Fills the right panel with the picked food hero and previews the result. The added points
	/// come from the table for the base and food classes and are capped at 100. Example: base at 70
	/// with a gain of 40 gives 110, capped to 100, which turns the label to the max color and shows
	/// the full effect.
	/// </summary>
	private void SettingSelectHero(HallOfHeroListItemView _HeroView)
	{
		if (_HeroView != null)
		{
			if (TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex) != null)
			{
				TownMaster.Instance.SetSpriteImage(ref this.Spr_HeroImg, TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex).AtlasName);
			}

			
			Label_HeroName.text				= TableManager.GetHeroName(_HeroView.HeroInfo.m_nUnitIndex);
			Label_HeroSubName.text			= TableManager.GetHeroTypeName(_HeroView.HeroInfo.m_nUnitIndex);
			Label_HeroLevel.text			= _HeroView.HeroInfo.m_byLevel.ToString();
			Label_HeroClass.text			= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).MaxClass);
			
			Obj_NoSelectHero.gameObject.SetActive(false);
			Obj_SelectHero.gameObject.SetActive(true);
			
			int aValue = TableManager.GetHeroGradeUpAddPoint(TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).Class);
			int bValue = _HeroManageSelectView.BaseHeroInfo.m_bAddStrengthValue + aValue;
						
			if (bValue > 100)
			{
				bValue = 100;
			}

			// The label shows current points in white and the gain in yellow, e.g. "70+40", even
			// when the sum passes 100.
			Label_NowGradeUpPoint.text = "[ffffff]" + _HeroManageSelectView.BaseHeroInfo.m_bAddStrengthValue.ToString() + "[ffFF00]+" + aValue.ToString();

			if (Slider_GradeUp != null && Slider_GradeUp_Add != null)
			{
				Slider_GradeUp.sliderValue = (float)_HeroManageSelectView.BaseHeroInfo.m_bAddStrengthValue / 100.0f;
				// The add slider shows the capped total behind the base slider, so the gap between
				// them is the preview gain.
				Slider_GradeUp_Add.sliderValue = (float)bValue / 100.0f;
			}

			if (bValue < 100)
			{
				Label_NowGradeUpPoint.color = Color_NormalPoint;
				Obj_FullEfect.SetActive(false);
			}
			else
			{
				Label_NowGradeUpPoint.color = Color_MaxPoint;
				Obj_FullEfect.SetActive(true);
			}

			// The price comes from the base hero's class and grade, not the food hero's.
			int k = TableManager.GetHeroGradeUpPrice(TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).Class, _HeroManageSelectView.BaseHeroInfo.m_byGrade);

			Label_Price.text = TownMaster.Instance.NumberFormatConverter(k);


			// The tutorial skips the mana stone check and always enables the button.
			if (UserDataManager.Instance.GetManaStone(false) >= k || GlobalData.Instance.IsTutorialPlaying == true)
			{
				Label_Price.color = new Color32(246, 191, 40, 255);
				Btn_GradeUp.isEnabled = true;
				Btn_GradeUp.enabled = true;
			}
			else
			{
				Label_Price.color = Color.red;
				Btn_GradeUp.isEnabled = false;
				Btn_GradeUp.enabled = false;
			}

			CloseFoodHeroList();
		}
	}

	public void SetTitle(bool bIsTutorial)
	{
		if (bIsTutorial)
		{
			// The tutorial title is the normal title with a second table string appended.
			Label_Title.text = TableManager.GetETCString(350001145) + TableManager.GetETCString(350002340);
		}
		else
		{
			Label_Title.text = TableManager.GetETCString(350001145);
		}
	}

	/// <summary>
	/// Lets tutorial code force the price display and button into the affordable state, whatever
	/// the mana stone total.
	/// </summary>
	public void SetGradeUpPriceForTutorial()
	{
		Label_Price.color = new Color32(246, 191, 40, 255);
		Btn_GradeUp.isEnabled = true;
		Btn_GradeUp.enabled = true;
	}

	/// <summary>
	/// Sends the base hero and the picked food hero either to the local tutorial path or to the
	/// server request.
	/// </summary>
	public void DoGradeUp()
	{	
		if (SelectHeroItemView == null)
		{
			return;
		}

		if (GlobalData.Instance.IsTutorialPlaying == true)
		{
			ReqHeroGradeUpForTutorial(_HeroManageSelectView.BaseHeroInfo, SelectHeroItemView.HeroInfo);
		}
		else
		{
			ReqHeroGradeUp(_HeroManageSelectView.BaseHeroInfo, SelectHeroItemView.HeroInfo);
		}
	}

	/// <summary>
	/// Light feedback for a gain that does not change the grade: no input block and no timer, so
	/// its instance stays under Obj_EffectParent until OffEffect or ViewInit clears the children.
	/// </summary>
	public void OnSimpleEffect()
	{
		if (Obj_EffectSimplePrefab == null)
		{
			// A prefab not set in the inspector is loaded from bundles once and kept for later
			// calls.
			Obj_EffectSimplePrefab = BundleResources.Load("Prefab/Effect/Direction_Hero_GradePoint") as GameObject;
		}
		
		if (Obj_EffectParent != null && Obj_EffectSimplePrefab != null)
		{
			GameObject newEffect = Instantiate(Obj_EffectSimplePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			newEffect.transform.parent = Obj_EffectParent.transform;
			// The simple effect sits 5 units right of the parent's origin; the full effect sits at
			// the origin.
			newEffect.transform.localPosition = new Vector3(5, 0, 0);
			newEffect.transform.localScale = new Vector3(1, 1, 1);
		}	
	}

	/// <summary>
	/// Blocks input through the manage controller, then spawns the full effect and starts the timer
	/// that calls OffEffect after DelayEffectTime. Without a parent or prefab no timer starts, so
	/// nothing here unblocks input.
	/// </summary>
	public void OnEffect()
	{
		if (TownMaster.Instance._HeroManageViewController != null)
		{
			TownMaster.Instance._HeroManageViewController.OnBlock();
		}

		if (Obj_EffectPrefab == null)
		{
			Obj_EffectPrefab = BundleResources.Load("Prefab/Effect/Direction_Hero_GradeUp") as GameObject;
		}

		if (Obj_EffectParent != null && Obj_EffectPrefab != null)
		{
			StartCoroutine(StartEffect(DelayEffectTime));

			GameObject newEffect = Instantiate(Obj_EffectPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			if (AudioClip_GradeUpFullEffect != null)
			{
				SoundEffectModule.PlayEffect(AudioClip_GradeUpFullEffect, 0.0f, 5);
			}
			newEffect.transform.parent = Obj_EffectParent.transform;
			newEffect.transform.localPosition = new Vector3(0, 0, 0);
			newEffect.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	/// <summary>
	/// Runs when the effect timer ends. If the base hero in the owned list has reached its max
	/// grade the grade-up window is closed, since no further grade exists. It then destroys the
	/// effect children and lifts the input block. Nothing happens when the controller is null.
	/// </summary>
	public void OffEffect()
	{
		if (TownMaster.Instance._HeroManageViewController != null)
		{
			foreach (WD_Struct.HeroInfo child in UserDataManager.Instance.MyHeroList.elementVector)
			{
				if (child.m_nUnitDBKey == _HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)
				{
					if (child.m_byGrade >= TableManager.GetHeroBase(child.m_nUnitIndex).MaxGrade)
					{
						_HeroManageSelectView.CloseHeroGradeUpWindow();
					}
				}
			}

			if (Obj_EffectParent != null)
			{
				for (int i = 0; i < Obj_EffectParent.transform.childCount; i++)
				{
					// Destroy takes effect at the end of the frame, so childCount stays stable
					// while this loop runs.
					Destroy(Obj_EffectParent.transform.GetChild(i).gameObject);
				}
			}

			TownMaster.Instance._HeroManageViewController.OffBlock();
		}
	}
	/// <summary>
	/// Resets the screen by clearing leftover effects, lifting the input block and hiding the view.
	/// </summary>
	public void ViewInit()
	{
		if (TownMaster.Instance._HeroManageViewController != null)
		{		
			if (Obj_EffectParent != null)
			{
				for (int i = 0; i < Obj_EffectParent.transform.childCount; i++)
				{
					Destroy(Obj_EffectParent.transform.GetChild(i).gameObject);
				}
			}
			
			TownMaster.Instance._HeroManageViewController.OffBlock();
			Close();
		}
	}

	/// <summary>
	/// Waits the given seconds, then cleans up through OffEffect.
	/// </summary>
	IEnumerator StartEffect(float Time)
	{
		yield return new WaitForSeconds(Time);

		OffEffect();
	}

	// help
	public void OpenHelp()
	{
		if (Obj_HelpWindow != null)
		{
			Obj_HelpWindow.SetActive(true);
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseHelp");
		}
	}
	
	public void CloseHelp()
	{
		if (Obj_HelpWindow != null)
		{
			Obj_HelpWindow.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the notice for trying to grade up without a food hero.
	/// </summary>
	public void NoticeNotSelectFoodHero()
	{
		TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350002481));
	}

	public void ReqHeroGradeUpForTutorial(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
	{
		BaseUnit.m_bAddStrengthValue = 100;
		BaseUnit.m_byGrade++;

		Btn_GradeUp.isEnabled	= false;
		Btn_GradeUp.enabled		= false;
		SelectHeroItemView		= null;
		Obj_SelectHero.gameObject.SetActive(false);
		Obj_NoSelectHero.gameObject.SetActive(true);
		
		// Only the mix-ready view is null-checked, but the result view on the same menu view is
		// used as well.
		if (TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null)
		{
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(BaseUnit, "+" + BaseUnit.m_byGrade.ToString() + " " + TableManager.GetETCString(350002360), true, false, false, false);
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingBaseHeroData(BaseUnit);
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingFoodHeroData(FoodUnit);
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.DelayTime = DelayEffectTime;
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.Open();
			
			OnEffect();
		}
	}

	// Send request hero grade up
	public void ReqHeroGradeUp(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
	{
		// send request
		AsyncSocketBase.Send_Process send_proc = null;
		
		// recv process
		AsyncSocketBase.Recv_Process recv_proc = null;
		
		// error process
		AsyncSocketBase.Error_Process error_proc = null;
		
		#region LAMBDA
		
		// The send step builds a strength request naming the base hero and the material hero by
		// their DB keys, and passes the receive callback along with it.
		send_proc										=	(recv_proc => {
			WD_ProtocolHero.CGS_HERO_STRENGTH_REQ CsHeroMixReq	= WD_ProtocolHero.CGS_HERO_STRENGTH_REQ.CreateInstance();
			CsHeroMixReq.m_nBaseHeroIdentity				= BaseUnit.m_nUnitDBKey;
			CsHeroMixReq.m_nMaterialIdentity				= FoodUnit.m_nUnitDBKey;

			AsyncSocket.Instance.Send(CsHeroMixReq, recv_proc);
		});
		
		// Only a reply whose repository id matches the strength acknowledgement is handled; any
		// other protocol falls through with no change.
		recv_proc										=	(protocol => {
			Protocol recv_protocol						= (Protocol)protocol;
			
			if (recv_protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_STRENGTH_ACK")
			{	
				WD_ProtocolHero.GSC_HERO_STRENGTH_ACK ScHeroGradeUpAck		= recv_protocol as WD_ProtocolHero.GSC_HERO_STRENGTH_ACK;

				// The old grade is taken before the owned-hero entries are overwritten below, so
				// the result view can show the change from old to new.
				int oldGrade = BaseUnit.m_byGrade;
				// The gain is the server's new point value minus the old one, e.g. 40 to 65 gives
				// 25. A reply of 0 is read as a full bar, so the gain becomes 100 minus the old
				// value, e.g. 70 to 0 gives 30.
				int AddPoint = ScHeroGradeUpAck.m_nAddValue - BaseUnit.m_bAddStrengthValue;
				if (ScHeroGradeUpAck.m_nAddValue == 0)
				{
					AddPoint = 100 - BaseUnit.m_bAddStrengthValue;
				}				
				
				// log add for hero_refinement
				int Price = TableManager.GetHeroGradeUpPrice(TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class, BaseUnit.m_byGrade);
				PjwdLogUtility.Hero_Refinement(Price, BaseUnit.m_nUnitIndex, BaseUnit.m_nUnitDBKey, 
				                                    BaseUnit.m_byGrade, BaseUnit.m_bAddStrengthValue, AddPoint, 
				                                    ScHeroGradeUpAck.m_nGrade, FoodUnit.m_nUnitIndex, FoodUnit.m_nUnitDBKey, 
				                                    FoodUnit.m_byLevel, FoodUnit.m_byGrade);

				// User data is fetched before the mana stone total is replaced with the server's
				// value, and is then handed to the asset variance log.
				WD_Struct.UserDataInfo currentUserInfo = UserDataManager.Instance.GetUserData();

				UserDataManager.Instance.SetManaStone(ScHeroGradeUpAck.m_nTotalManaStone, false);

				string varActionComment = "HeroDBKey[" + BaseUnit.m_nUnitDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(currentUserInfo, NFreeLogAsset.AssetVarianceType.Hero_GradeUp, varActionComment);	

				TownMaster.Instance.TownMenuView.UserDataSetting();

				// True when the server's grade differs from the hero's stored grade, meaning the
				// grade-up completed; that chooses the full result sequence below instead of the
				// simple effect.
				bool isNotMaxGrade = false;	
				if (BaseUnit.m_byGrade == ScHeroGradeUpAck.m_nGrade)
				{
					isNotMaxGrade = false;
				}
				else
				{
					isNotMaxGrade = true;
				}	

				foreach (WD_Struct.HeroInfo Child in UserDataManager.Instance.MyHeroList.elementVector)
				{
					if (Child.m_nUnitDBKey == BaseUnit.m_nUnitDBKey)
					{
						Child.m_bAddStrengthValue = ScHeroGradeUpAck.m_nAddValue;
						Child.m_byGrade = ScHeroGradeUpAck.m_nGrade;
						_HeroManageSelectView.UpdateHeroManageWindow(Child);

						// The view is only refreshed below max grade, since it shows next-grade
						// values; at max grade OffEffect closes the window instead.
						if (Child.m_byGrade < TableManager.GetHeroBase(Child.m_nUnitIndex).MaxGrade)
						{
							SettingView(Child);
						}
					}
					
				}

				// The manage controller keeps its own list items, so their HeroInfo and grade
				// label are updated separately.
				foreach (HallOfHeroListItemView Child in TownMaster.Instance._HeroManageViewController.List_HallOfHeroView)
				{
					if (Child.HeroInfo.m_nUnitDBKey == BaseUnit.m_nUnitDBKey)
					{
						Child.HeroInfo.m_bAddStrengthValue	= ScHeroGradeUpAck.m_nAddValue;
						Child.HeroInfo.m_byGrade			= ScHeroGradeUpAck.m_nGrade;
						Child.Label_Grade.text				= "+" + ScHeroGradeUpAck.m_nGrade.ToString();
					}
				}

				// The consumed food hero is removed from the owned list on the client to match the
				// server.
				UserDataManager.Instance.RemoveHeroList(FoodUnit.m_nUnitDBKey);

				// Returns to the no-selection state so the same food hero cannot be sent twice.
				Btn_GradeUp.isEnabled	= false;
				Btn_GradeUp.enabled		= false;
				SelectHeroItemView		= null;
				Obj_SelectHero.gameObject.SetActive(false);
				Obj_NoSelectHero.gameObject.SetActive(true);

				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_STRENGTH_AMOUNT, BaseUnit.m_nUnitIndex, 1);

				if (isNotMaxGrade == true)
				{
					if (TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null)
					{
						TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingChangeState(BaseUnit.m_nUnitIndex, BaseUnit.m_byLevel, oldGrade, BaseUnit.m_byLevel, ScHeroGradeUpAck.m_nGrade);
						TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(BaseUnit, "+" + ScHeroGradeUpAck.m_nGrade.ToString() + TableManager.GetETCString(350002360), true, true, false, false);
						TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingBaseHeroData(BaseUnit);
						TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingFoodHeroData(FoodUnit);
						TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.DelayTime = DelayEffectTime;
						TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.Open();

						OnEffect();

						if (DefenceBattleBoard.Instance != null)
						{
							DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
						}
					}
				}
				else
				{
					OnSimpleEffect();
				}

				// Class 5 heroes at both max level and max grade are reported to the achievement
				// list.
				if (TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class == 5)
				{
					if (BaseUnit.m_byLevel >= TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).MaxLevel && ScHeroGradeUpAck.m_nGrade >= (byte)TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).MaxGrade)
					{
						UserDataManager.Instance.MaxMyHeroAchievementList(BaseUnit.m_nUnitIndex);
					}
				}

				// Rebuilds the lobby's currently selected team so it shows the new grade.
				TownMaster.Instance._HeroManageViewController._HeroLobbyViewController.SettingTeamHero(TownMaster.Instance._HeroManageViewController._HeroLobbyViewController.SelectTeamNumber);
			}
		});
		
		error_proc								=	(error => {
		});	
		#endregion		
		// Hands the three steps to the socket, which runs the send step and routes replies and
		// errors to the callbacks.
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
}
