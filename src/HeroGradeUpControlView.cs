/*
 * Drives a hero-management panel that runs four operations on a chosen base hero: mix, grade-up,
 * evolve and limit-break. Each Setting*Menu call fills the base hero's labels, sets the start
 * button's message name to the matching Do* method and stores NeedPrice. It then rebuilds the
 * food-hero grid from the user's roster, filtered for that mode. Picking a grid item goes through
 * SelectFoodHero and SettingFoodHero, which store FoodHeroInfo and enable the start button only
 * when mana covers NeedPrice. Do* opens a confirm window, its Call*Fun sends the server request,
 * and each ACK handler updates mana, the roster, both hero lists and quests.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroGradeUpControlView : MonoBehaviour
{
	/// <summary>
	/// Owning hall controller; the confirm window, the hall hero list, the manage window and the
	/// user-data refresh are all reached through it.
	/// </summary>
	public HallOfHeroViewController	_HallOfHeroViewController;
	
	public int 						MaxClass = 5;
	/// <summary>
	/// Cost shown for the current mode. Each Setting*Menu sets it, and SettingFoodHero recomputes
	/// it only in grade-up mode. Do* hands it to the confirm window and SettingFoodHero compares it
	/// with the mana stone count.
	/// </summary>
	private int						NeedPrice;
	/// <summary>
	/// Base hero of the current operation, assigned from the hall item passed to a Setting*Menu
	/// call. The Do* and Req* methods and the price checks read it.
	/// </summary>
	public WD_Struct.HeroInfo		BasetHeroInfo 	= new WD_Struct.HeroInfo();
	/// <summary>
	/// Hero picked from the food grid by SettingFoodHero; Do* treats a DB key of 0 here as no
	/// selection.
	/// </summary>
	public WD_Struct.HeroInfo		FoodHeroInfo	= new WD_Struct.HeroInfo();
	
	public UILabel					Label_Title;
	public UILabel					Label_MenuDesc;
	public UILabel					Label_MenuSubDesc;
	
	public UISprite					Spr_BaseHeroImg;
	public UISprite					Spr_BaseHeroTypeImg;
	public UILabel					Label_BaseHeroClass;
	public UILabel					Label_BaseHeroGrade;
	public UILabel					Label_BaseHeroLV;
	public UILabel					Label_BaseHeroTypeName;
	public UILabel					Label_BaseHeroName;
	
	/// <summary>
	/// Panel that shows the picked food hero; every Setting*Menu and every ACK handler hides it,
	/// and SettingFoodHero shows it.
	/// </summary>
	public GameObject				FoodHeroObj;
	public UISprite					Spr_FoodHeroImg;
	public UISprite					Spr_FoodHeroTypeImg;
	public UILabel					Label_FoodHeroClass;
	public UILabel					Label_FoodHeroGrade;	
	public UILabel					Label_FoodHeroLV;
	public UILabel					Label_FoodHeroTypeName;
	public UILabel					Label_FoodHeroName;
	
	public UIDraggablePanel			DPanel_FoodHeroList;
	public UIGrid					Grid_FoodHeroList;
	public GameObject				FoodHeroListItemPrefab;
	
	/// <summary>
	/// Views created by MakeHeroItem for the current grid, matched by DB key when selecting or
	/// deleting an item; cleared whenever a food list is rebuilt.
	/// </summary>
	private List<FoodHeroListItemView> List_FoodHeroView = new List<FoodHeroListItemView>();
	
	public UILabel					Label_Chance;
	public UILabel					Label_ChanceBonus;
	public UILabel					Label_NeedResource;
	
	public UIImageButton			Btn_GradeUpStart;
	/// <summary>
	/// Its functionName selects the mode: the Setting*Menu methods write DoHeroMix, DoGradeUp,
	/// DoHeroEvolve or DoHeroOverLimit, and SettingFoodHero compares it with "DoGradeUp".
	/// </summary>
	public UIButtonMessage			Msg_GradeUpStart;
	public UILabel					Label_StartMsg;
	
	public GetActionResultView 		_GetActionResultView;
	public HeroMixReadyView			_HeroMixReadyView;
	public HeroMixReadyView			_HeroGradeUpReadyView;
	
	public void Open()
	{
		this.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Hides the panel and destroys the food-grid items, then puts the draggable panel back at
	/// local (0, 0, -10) and asks it to recompute clipping so the next opening starts unscrolled.
	/// </summary>
	public void Close()
	{
		this.gameObject.SetActive(false);
		
		DeleteList(Grid_FoodHeroList);
		
		if( DPanel_FoodHeroList != null )
		{
			DPanel_FoodHeroList.transform.localPosition = new Vector3(0.0f,0.0f,-10.0f);
			DPanel_FoodHeroList.repositionClipping = true;
		}
	}
	
	/// <summary>
	/// Repositions the grid every frame, so items added or destroyed during the frame are laid out
	/// without an explicit call.
	/// </summary>
	void LateUpdate()
	{
		if( Grid_FoodHeroList != null )
		{
			Grid_FoodHeroList.Reposition ();
		}
	}
	
	/// <summary>
	/// Prepares mix mode for the given hall item: resets chance, bonus and cost labels, disables
	/// the start button, hides the food panel, shows the base hero and builds the mix food list.
	/// </summary>
	public void SettingMixMenu(HallOfHeroListItemView BaseHero)
	{
		Label_Chance.text 		= "0%";
		Label_ChanceBonus.text 	= "(0%)";
		Label_NeedResource.text	= "0" ;
		// The start button stays off until SettingFoodHero finds enough mana for a picked food
		// hero.
		Btn_GradeUpStart.isEnabled		= false;
		
		if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
		
		Label_Title.text 						= "영웅 조합";
		Label_MenuDesc.text 					= "최대레벨까지 성장시킨 영웅을 소모하여 상위등급의 영웅 1명을 랜덤으로 획득합니다.";
		Label_MenuSubDesc.text 				= "조합에 사용할 영웅을 선택하세요.";
		Label_StartMsg.text 					= "조합 실행";
		
		// From here on the Do* and Req* methods read the base hero from this field, not from the
		// hall item.
		BasetHeroInfo = BaseHero.HeroInfo;
		
		if( TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage( ref Spr_BaseHeroImg, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).SpriteName1, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).AtlasName );
		
		}
		Label_BaseHeroClass.text 			= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).MaxClass);
		Label_BaseHeroGrade.text 			= "+" + BaseHero.HeroInfo.m_byGrade.ToString();
		Label_BaseHeroLV.text 				= BaseHero.HeroInfo.m_byLevel.ToString();
		Label_BaseHeroTypeName.text 		= TableManager.GetHeroTypeName(BaseHero.HeroInfo.m_nUnitIndex);
		Label_BaseHeroName.text 			= TableManager.GetHeroName(BaseHero.HeroInfo.m_nUnitIndex);
		
		// The start button's message now reaches DoHeroMix.
		Msg_GradeUpStart.functionName 	= "DoHeroMix";
	
		// The mix cost depends only on the base hero's class, not its grade or level.
		NeedPrice = TableManager.GetHeroMixPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		Label_NeedResource.text 		= NeedPrice.ToString();
		
		// Must run after BasetHeroInfo is set, since the list filter compares candidates against
		// the base hero.
		SettingMixFoodHeroList(BaseHero);
	}
	
	/// <summary>
	/// Prepares grade-up mode. Unlike the other modes, it also colours the cost at once against the
	/// current mana stone count and sets the base hero's type icon.
	/// </summary>
	public void SettingGradeUPMenu(HallOfHeroListItemView BaseHero)
	{
		Label_Chance.text 		= "0%";
		Label_NeedResource.text	= "0" ;
		Btn_GradeUpStart.isEnabled		= false;
		
		if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
		
		Label_Title.text 						= "영웅 강화";
		Label_MenuDesc.text 					= "강화를 통하여 다시한번 영웅을 더욱 더욱 강하게 성장 시킬수 있습니다. (조합에 사용되는 영웅에 따라 성공확률이 달라집니다.)";
		Label_MenuSubDesc.text 			= "강화에 사용할 영웅을 선택하세요.";
		Label_StartMsg.text 					= "강화 실행";
		
		BasetHeroInfo = BaseHero.HeroInfo;
		
		if( TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage( ref Spr_BaseHeroImg, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).SpriteName1, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).AtlasName );
		
		}
		
		
		TownMaster.Instance.SetHeroTypeImg( ref Spr_BaseHeroTypeImg, BasetHeroInfo );
		Label_BaseHeroClass.text 			= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).MaxClass);
		Label_BaseHeroGrade.text 			= "+" + BaseHero.HeroInfo.m_byGrade.ToString();
		Label_BaseHeroLV.text 				= BaseHero.HeroInfo.m_byLevel.ToString();
		Label_BaseHeroTypeName.text 		= TableManager.GetHeroTypeName(BaseHero.HeroInfo.m_nUnitIndex);
		Label_BaseHeroName.text 			= TableManager.GetHeroName(BaseHero.HeroInfo.m_nUnitIndex);
		
		Msg_GradeUpStart.functionName 	= "DoGradeUp";
	
		// The grade-up cost takes both the class and the current grade, so the same hero can cost
		// differently at +2 and +3.
		NeedPrice = TableManager.GetHeroGradeUpPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class, BasetHeroInfo.m_byGrade);
		Label_NeedResource.text 		= NeedPrice.ToString();
		
		// Example: with 900 mana stones and a NeedPrice of 1000 the cost is drawn red; at 1000 or
		// more it gets the gold-like Color32 tint.
		if( UserDataManager.Instance.GetManaStone(false) < NeedPrice )
		{
			Label_NeedResource.color = Color.red;		
		}
		else
		{
			Label_NeedResource.color = (Color)new Color32(246, 191, 040, 255);
		}
		
		Btn_GradeUpStart.isEnabled		= false;
		
		SettingGradeUpFoodHeroList(BaseHero);
	}
	
	/// <summary>
	/// Prepares evolve mode; its food list admits only max-level heroes of the base hero's class
	/// and Kind.
	/// </summary>
	public void SettingEvolveMenu(HallOfHeroListItemView BaseHero)
	{
		Label_Chance.text 		= "0%";
		Label_ChanceBonus.text 	= "(0%)";
		Label_NeedResource.text	= "0" ;
		Btn_GradeUpStart.isEnabled		= false;
		
		if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
		
		Label_Title.text 						= "영웅 진화";
		Label_MenuDesc.text 					= "최대레벨까지 성장시킨 동일한 영웅을 조합하여 동일한 상위 등급의 영웅을 획득합니다.";
		Label_MenuSubDesc.text 				= "진화에 사용할 영웅을 선택하세요.";
		Label_StartMsg.text 					= "진화 실행";
		
		BasetHeroInfo = BaseHero.HeroInfo;
		
		if( TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage( ref Spr_BaseHeroImg, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).SpriteName1, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).AtlasName );
		
		}
		TownMaster.Instance.SetHeroTypeImg( ref Spr_BaseHeroTypeImg, BasetHeroInfo );
		Label_BaseHeroClass.text 			= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).MaxClass);
		Label_BaseHeroGrade.text 			= "+" + BaseHero.HeroInfo.m_byGrade.ToString();
		Label_BaseHeroLV.text 				= BaseHero.HeroInfo.m_byLevel.ToString();
		Label_BaseHeroTypeName.text 		= TableManager.GetHeroTypeName(BaseHero.HeroInfo.m_nUnitIndex);
		Label_BaseHeroName.text 			= TableManager.GetHeroName(BaseHero.HeroInfo.m_nUnitIndex);
		
		// The start button's message now reaches DoHeroEvolve.
		Msg_GradeUpStart.functionName 	= "DoHeroEvolve";
		
		
		// The evolve cost is looked up by the base hero's class alone.
		NeedPrice = TableManager.GetHeroEvolvePrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		Label_NeedResource.text 		= NeedPrice.ToString();
		
		SettingEvolveFoodHeroList(BaseHero);
	}
	
	/// <summary>
	/// Prepares limit-break mode. The food list admits max-level heroes whose class reaches the
	/// base hero's MaxClass.
	/// </summary>
	public void SettingOverLimitMenu(HallOfHeroListItemView BaseHero)
	{
		Label_Chance.text 		= "0%";
		Label_ChanceBonus.text 	= "(0%)";
		Label_NeedResource.text	= "0" ;
		Btn_GradeUpStart.isEnabled		= false;
		
		if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
		
		Label_Title.text 						= "영웅 한계돌파";
		Label_MenuDesc.text 					= "한계돌파는 영웅의 최대레벨을 확장시켜 잠재력을 끝까지 끌어냅니다.(강화 단계와 장착된 보석은 유지됩니다.)";
		Label_MenuSubDesc.text 				= "한계돌파에 사용할 영웅을 선택하세요.";
		Label_StartMsg.text 					= "한계돌파 실행";
		
		BasetHeroInfo = BaseHero.HeroInfo;
		
		if( TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage( ref Spr_BaseHeroImg, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).SpriteName1, TableManager.GetHeroResource( BaseHero.HeroInfo.m_nUnitIndex ).AtlasName );
		
		}
		TownMaster.Instance.SetHeroTypeImg( ref Spr_BaseHeroTypeImg, BasetHeroInfo );
		Label_BaseHeroClass.text 			= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(BaseHero.HeroInfo.m_nUnitIndex).MaxClass);
		Label_BaseHeroGrade.text 			= "+" + BaseHero.HeroInfo.m_byGrade.ToString();
		Label_BaseHeroLV.text 				= BaseHero.HeroInfo.m_byLevel.ToString();
		Label_BaseHeroTypeName.text 		= TableManager.GetHeroTypeName(BaseHero.HeroInfo.m_nUnitIndex);
		Label_BaseHeroName.text 			= TableManager.GetHeroName(BaseHero.HeroInfo.m_nUnitIndex);
		
		// The start button's message now reaches DoHeroOverLimit.
		Msg_GradeUpStart.functionName 	= "DoHeroOverLimit";
		
		
		// The limit-break mana cost by class; ReqHeroOverLimit also reads a gold cost by class for
		// its log.
		NeedPrice = TableManager.GetHeroOverLimitPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		Label_NeedResource.text 		= NeedPrice.ToString();
		
		SettingOverLimitFoodHeroList(BaseHero);
	}
	
	
	
	
	/// <summary>
	/// Destroys every child of the grid's transform and then repositions it; a null grid is
	/// ignored.
	/// </summary>
	public void DeleteList(UIGrid ListGrid)
	{
		if( ListGrid != null )
		{
			Transform[] ChildList = new Transform[ListGrid.transform.childCount];
			
			// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
			// while this loop walks the children.
			for(int i = 0;i < ListGrid.transform.childCount; i++)
			{	
				ChildList[i] = ListGrid.transform.GetChild(i);
				
				Destroy(ChildList[i].gameObject);
			}
			
			ListGrid.Reposition();
		}
	}
	
	/// <summary>
	/// Destroys the grid view whose HeroInfo has the given DB key, drops it from List_FoodHeroView,
	/// and repositions the grid. Used by the ACK handlers after the server has consumed heroes.
	/// </summary>
	public void DeleteFoodHeroListItem(long UnitDBkey)
	{
		if( List_FoodHeroView != null && Grid_FoodHeroList != null )
		{
			for( int i = 0; i < List_FoodHeroView.Count; i++ )
			{
				if( List_FoodHeroView[i].HeroInfo.m_nUnitDBKey == UnitDBkey )
				{
					Destroy( List_FoodHeroView[i].gameObject );
					List_FoodHeroView.Remove(List_FoodHeroView[i]);
				}
			}
			
			Grid_FoodHeroList.Reposition();
		}
	}
	
	/// <summary>
	/// Rebuilds the food grid for limit-break. It clears the old items, then scans the roster for
	/// heroes other than the base.
	/// </summary>
	void SettingOverLimitFoodHeroList(HallOfHeroListItemView BaseHero)
	{
		if( Grid_FoodHeroList != null )
		{
			DeleteList(Grid_FoodHeroList);
			
			if( List_FoodHeroView != null )
			{
				List_FoodHeroView.Clear();
			}
		}
		
		if( UserDataManager.Instance.MyHeroList != null )
		{
			for( int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++ )
			{
				// The base hero itself can never be its own material.
				if( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey != BaseHero.HeroInfo.m_nUnitDBKey )
				{
					int MaxLevel = TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).MaxLevel;
					
					// A candidate must be at its MaxLevel, and its class must be at least the base
					// hero's MaxClass. It must also not be a team member, total leader, altar hero
					// or keeper hero.
					if( UserDataManager.Instance.MyHeroList.elementVector[i].m_byLevel >= MaxLevel &&
						TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).Class >= TableManager.GetHeroBase( BaseHero.HeroInfo.m_nUnitIndex ).MaxClass &&
						UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false
					   )
					{
						MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
					}
				}
			}
		}
		// Forces an immediate layout instead of waiting for the next LateUpdate.
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	/// <summary>
	/// Rebuilds the food grid for evolve. It lists max-level heroes whose class and Kind both match
	/// the base hero and that hold none of the protected roles.
	/// </summary>
	void SettingEvolveFoodHeroList(HallOfHeroListItemView BaseHero)
	{
		if( Grid_FoodHeroList != null )
		{
			DeleteList(Grid_FoodHeroList);
			
			if( List_FoodHeroView != null )
			{
				List_FoodHeroView.Clear();
			}
		}
		
		if( UserDataManager.Instance.MyHeroList != null )
		{
			for( int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++ )
			{
				if( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey != BaseHero.HeroInfo.m_nUnitDBKey )
				{
					// Roster entries without a hero-base table row are skipped before MaxLevel is
					// read from that row.
					if( null == TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ) ) continue;
					
					int MaxLevel = TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).MaxLevel;
					
					// Example: a class-3 base of some Kind admits a class-3 hero of the same Kind
					// at level 30 when its MaxLevel is 30. A level-29 hero or one of another Kind
					// is left out.
					if( UserDataManager.Instance.MyHeroList.elementVector[i].m_byLevel >= MaxLevel &&
						TableManager.GetHeroBase( BaseHero.HeroInfo.m_nUnitIndex ).Class == TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).Class &&
						TableManager.GetHeroBase( BaseHero.HeroInfo.m_nUnitIndex ).Kind == TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).Kind &&
						UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false  &&
						UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false
					   )
					{
						MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
					}
				}
			}
		}
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	/// <summary>
	/// Rebuilds the food grid for mix. Like evolve, but only the class must match, not the Kind.
	/// </summary>
	void SettingMixFoodHeroList(HallOfHeroListItemView BaseHero)
	{
		if( Grid_FoodHeroList != null )
		{
			DeleteList(Grid_FoodHeroList);
			
			if( List_FoodHeroView != null )
			{
				List_FoodHeroView.Clear();
			}
		}
		
		if( UserDataManager.Instance.MyHeroList != null )
		{
			for( int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++ )
			{
				if( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey != BaseHero.HeroInfo.m_nUnitDBKey )
				{
					if( null == TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ) ) continue;
					
					int MaxLevel = TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).MaxLevel;
					
					// The material must be at its own MaxLevel and share the base hero's class.
					// Team members, the total leader, altar heroes and keeper heroes are excluded.
					if( UserDataManager.Instance.MyHeroList.elementVector[i].m_byLevel >= MaxLevel &&
						TableManager.GetHeroBase( BaseHero.HeroInfo.m_nUnitIndex ).Class == TableManager.GetHeroBase( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitIndex ).Class  &&
						UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
						UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false
					   )
					{
						MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
					}
				}
			}
		}
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	/// <summary>
	/// Rebuilds the food grid for grade-up. Every roster hero other than the base is listed unless
	/// it holds a protected role; there is no level or class requirement.
	/// </summary>
	void SettingGradeUpFoodHeroList(HallOfHeroListItemView BaseHero)
	{
		if( Grid_FoodHeroList != null )
		{
			DeleteList(Grid_FoodHeroList);
			
			if( List_FoodHeroView != null )
			{
				List_FoodHeroView.Clear();
			}
		}
		
		if( UserDataManager.Instance.MyHeroList != null )
		{
			for( int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; i++ )
			{
				if( UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey != BaseHero.HeroInfo.m_nUnitDBKey &&
					UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
					UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
					UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false &&
					UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[i].m_nUnitDBKey) == false
				   )
				{
					MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[i]);
				}
			}
		}
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	/// <summary>
	/// Creates one grid item for a roster hero. It fills its image and labels, routes its button
	/// message to this object and parents it under the food grid.
	/// </summary>
	void MakeHeroItem(WD_Struct.HeroInfo _Hero)
	{
		// Heroes with no hero-base table row get no item, since the class label below needs that
		// row.
		if( null == TableManager.GetHeroBase( _Hero.m_nUnitIndex ) ) return;
		
		GameObject 			MakeObj 	= Instantiate(FoodHeroListItemPrefab, new Vector3(0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
		
		FoodHeroListItemView 		View 			= MakeObj.GetComponent<FoodHeroListItemView>();
		
		View.HeroInfo = _Hero;
		if( TableManager.GetHeroResource( _Hero.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage( ref View.Spr_HeroImg, TableManager.GetHeroResource( _Hero.m_nUnitIndex ).SpriteName1, TableManager.GetHeroResource( _Hero.m_nUnitIndex ).AtlasName );
		}
		View.Label_Name.text 		= TableManager.GetHeroName(_Hero.m_nUnitIndex);
		View.Label_TypeName.text 	= TableManager.GetHeroTypeName(_Hero.m_nUnitIndex);
		View.Label_LV.text 			= _Hero.m_byLevel.ToString();	
		View.Label_Grade.text		= "+" + _Hero.m_byGrade.ToString();	
		View.Label_Class.text		= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		
		// Clicks on the item's select button are sent to this component's GameObject, where
		// SelectFoodHero picks them up.
		View.Msg_Select.target	= this.gameObject;
		
		// New items start unselected, so a rebuilt list never shows a stale highlight.
		View.OffSelect();
		
		// Parenting is followed by resetting local position and scale so the item takes the grid's
		// space; the grid then lays it out on reposition.
		MakeObj.transform.parent 		= Grid_FoodHeroList.transform;
	 	MakeObj.transform.localPosition 	= new Vector3(0.0f,0.0f,0.0f);
    	MakeObj.transform.localScale		= new Vector3(1.0f,1.0f,1.0f);
		
		// Any UIPanel on the instance is removed so the item draws within the draggable panel
		// rather than as its own panel.
		if( MakeObj.GetComponent<UIPanel>() != null ) Destroy(MakeObj.GetComponent<UIPanel>());
		
		// Registering the view here is what lets selection and DeleteFoodHeroListItem find it by
		// DB key.
		List_FoodHeroView.Add(View);
	}
	
	/// <summary>
	/// Runs for every menu mode. Only grade-up reprices the selection here; the mix, evolve or
	/// limit-break price that the menu showed is kept and later passed to the accept window as
	/// NeedPrice.
	/// </summary>
	public void SettingFoodHero(FoodHeroListItemView FoodHero)
	{
		if( null != FoodHeroObj )FoodHeroObj.SetActive(true);
		
		FoodHeroInfo = FoodHero.HeroInfo;
		
		if( TableManager.GetHeroResource( FoodHero.HeroInfo.m_nUnitIndex ) != null )
		{
			TownMaster.Instance.SetSpriteImage( ref Spr_FoodHeroImg, TableManager.GetHeroResource( FoodHero.HeroInfo.m_nUnitIndex ).SpriteName1, TableManager.GetHeroResource( FoodHero.HeroInfo.m_nUnitIndex ).AtlasName );
		}
		
		TownMaster.Instance.SetHeroTypeImg( ref Spr_FoodHeroTypeImg, FoodHeroInfo );
		Label_FoodHeroClass.text 			= TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(FoodHero.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(FoodHero.HeroInfo.m_nUnitIndex).MaxClass);
		Label_FoodHeroGrade.text 			= "+" + FoodHero.HeroInfo.m_byGrade.ToString();	
		Label_FoodHeroLV.text 				= FoodHero.HeroInfo.m_byLevel.ToString();
		Label_FoodHeroTypeName.text 		= TableManager.GetHeroTypeName(FoodHero.HeroInfo.m_nUnitIndex);			
		Label_FoodHeroName.text 			= TableManager.GetHeroName(FoodHero.HeroInfo.m_nUnitIndex);
		
		// Class gap between base and food hero, clamped at 0; for example a class-3 base and a
		// class-5 food hero give -2, which becomes 0.
		short ClassDiff = (short)( TableManager.GetHeroBase( BasetHeroInfo.m_nUnitIndex ).Class - TableManager.GetHeroBase( FoodHero.HeroInfo.m_nUnitIndex ).Class );
		if( ClassDiff < 0 ) ClassDiff = 0;
		
		// Grade-up recomputes from the base hero's current class and grade; other modes keep the
		// price their Setting*Menu stored.
		if( Msg_GradeUpStart.functionName == "DoGradeUp" ) NeedPrice = TableManager.GetHeroGradeUpPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class, BasetHeroInfo.m_byGrade);
		Label_NeedResource.text 		= NeedPrice.ToString();
		
		// The start button is enabled only here, and only when mana stones cover NeedPrice.
		if( UserDataManager.Instance.GetManaStone(false) < NeedPrice )
		{
			Label_NeedResource.color = Color.red;		
			
			Btn_GradeUpStart.isEnabled		= false;
		}
		else
		{
			Label_NeedResource.color = (Color)new Color32(246, 191, 040, 255);
			
			Btn_GradeUpStart.isEnabled		= true;
		}
	}
	
	/// <summary>
	/// Handles a click on a food item's button: the view sits on the button's parent. Exactly the
	/// items sharing the clicked DB key are highlighted, and the rest are cleared.
	/// </summary>
	void SelectFoodHero(GameObject Btn)
	{
		FoodHeroListItemView SelectItem = Btn.transform.parent.GetComponent<FoodHeroListItemView>();
		if( SelectItem != null )
		{
			foreach( FoodHeroListItemView Item in List_FoodHeroView )
			{
				if( Item.HeroInfo.m_nUnitDBKey == SelectItem.HeroInfo.m_nUnitDBKey )
				{
					Item.OnSelect();
				}
				else
				{
					Item.OffSelect();
				}
			}
			
			// Runs after the highlight loop, so the food panel and cost always reflect the item
			// just highlighted.
			SettingFoodHero(SelectItem);
		}
		
	}
	
	void CancelFoodHero()
	{
	}
	
	/// <summary>
	/// Sent by the start button in grade-up mode. With both heroes chosen, it opens the confirm
	/// window set to call back CallGradeUpFun on this object; otherwise it shows a notice.
	/// </summary>
	void DoGradeUp()
	{
		// A DB key of 0 on either hero is treated as "not chosen".
		if( BasetHeroInfo.m_nUnitDBKey != 0 && FoodHeroInfo.m_nUnitDBKey != 0 )
		{
			_HallOfHeroViewController._HeroManageAcceptView.SettingAcceptWindow("영웅 강화", "영웅을 강화하시겠습니까?", this.gameObject, "CallGradeUpFun",
				BasetHeroInfo, FoodHeroInfo, NeedPrice); 
			_HallOfHeroViewController._HeroManageAcceptView.Open();
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage( "강화에 사용할 영웅을 선택해 주십시오." );
		}
	}
	
	/// <summary>
	/// Confirm-window callback for grade-up; passes the panel's current base and food heroes to the
	/// request.
	/// </summary>
	public void CallGradeUpFun()
	{
		ReqHeroGradeUp(BasetHeroInfo, FoodHeroInfo);
	}
	
	/// <summary>
	/// Sent by the start button in mix mode. It checks the mix cost against usable mana before
	/// opening the confirm window, and stops with a notice if mana falls short.
	/// </summary>
	void DoHeroMix()
	{
		// Repriced from the base hero's class rather than reading NeedPrice; both use the same
		// table lookup.
		int NeedMana = TableManager.GetHeroMixPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		
		if( BasetHeroInfo.m_nUnitDBKey != 0 && FoodHeroInfo.m_nUnitDBKey != 0 )
		{
			_HallOfHeroViewController._HeroManageAcceptView.SettingAcceptWindow("영웅 조합", "영웅을 조합하시겠습니까?", this.gameObject, "CallHeroMixFun", 
				BasetHeroInfo, FoodHeroInfo, NeedPrice); 
			_HallOfHeroViewController._HeroManageAcceptView.Open();
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage( "조합에 사용할 영웅을 선택해 주십시오." );
		}
	}
	
	/// <summary>
	/// Confirm-window callback for mix.
	/// </summary>
	public void CallHeroMixFun()
	{
		ReqHeroMix(BasetHeroInfo, FoodHeroInfo);
	}
	
	/// <summary>
	/// Sent by the start button in evolve mode. Like DoHeroMix, it checks the mana cost, then both
	/// DB keys, then opens the confirm window with CallHeroEvolveFun.
	/// </summary>
	void DoHeroEvolve()
	{
		int NeedMana = TableManager.GetHeroEvolvePrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		
		if( BasetHeroInfo.m_nUnitDBKey != 0 && FoodHeroInfo.m_nUnitDBKey != 0 )
		{
			_HallOfHeroViewController._HeroManageAcceptView.SettingAcceptWindow("영웅 진화", "영웅을 진화시겠습니까?", this.gameObject, "CallHeroEvolveFun", 
				BasetHeroInfo, FoodHeroInfo, NeedPrice); 
			_HallOfHeroViewController._HeroManageAcceptView.Open();
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage( "진화에 사용할 영웅을 선택해 주십시오." );
		}
	}
	
	/// <summary>
	/// Confirm-window callback for evolve; passes only the two DB keys, so the request reads the
	/// base hero's class from BasetHeroInfo.
	/// </summary>
	public void CallHeroEvolveFun()
	{
		ReqHeroEvolve(BasetHeroInfo.m_nUnitDBKey, FoodHeroInfo.m_nUnitDBKey);
	}
	
	/// <summary>
	/// Sent by the start button in limit-break mode. It checks the limit-break mana cost, then both
	/// DB keys, then opens the confirm window with CallHeroOverLimitFun.
	/// </summary>
	public void DoHeroOverLimit()
	{
		int NeedMana = TableManager.GetHeroOverLimitPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}

		if( BasetHeroInfo.m_nUnitDBKey != 0 && FoodHeroInfo.m_nUnitDBKey != 0 )
		{
			_HallOfHeroViewController._HeroManageAcceptView.SettingAcceptWindow("영웅 한계돌파", "영웅을 한계돌파시겠습니까?", this.gameObject, "CallHeroOverLimitFun", 
				BasetHeroInfo, FoodHeroInfo, NeedPrice); 
			_HallOfHeroViewController._HeroManageAcceptView.Open();
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage( "한계돌파에 사용할 영웅을 선택해 주십시오." );
		}
	}
	
	/// <summary>
	/// Confirm-window callback for limit-break; passes only the two DB keys.
	/// </summary>
	public void CallHeroOverLimitFun()
	{
		ReqHeroOverLimit(BasetHeroInfo.m_nUnitDBKey, FoodHeroInfo.m_nUnitDBKey);
	}
	
	
		
	/// <summary>
	/// Sends a grade-up request for BaseUnit using FoodUnit as material. On ACK it applies the new
	/// grade and mana, and removes the material from the food grid, the hall list and the roster.
	/// </summary>
	public void ReqHeroGradeUp( WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit )
	{
		// The mana check is repeated here because this method is public and runs after the confirm
		// window; it returns before anything is sent when mana is short.
		int NeedMana = TableManager.GetHeroGradeUpPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class, BasetHeroInfo.m_byGrade);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		
		// The three callbacks are handed together to AsyncProcess, which starts the exchange with
		// Send_Proc.
		AsyncSocketBase.Send_Process 		Send_Proc 	= null;
		AsyncSocketBase.Recv_Process 		Recv_Proc	 = null;
    	AsyncSocketBase.Error_Process		Error_Proc	 = null;
		
		// 보내기
		Send_Proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			// 프로토콜생성
			WD_ProtocolHero.CGS_HERO_STRENGTH_REQ	CGSProtocol	= WD_ProtocolHero.CGS_HERO_STRENGTH_REQ.CreateInstance();
			
			// 베이스캐릭터
			CGSProtocol.m_nBaseHeroIdentity = BaseUnit.m_nUnitDBKey;
			CGSProtocol.m_nMaterialIdentity = FoodUnit.m_nUnitDBKey;
			
			// The receive callback given to Send_Proc travels with the request, so the reply
			// reaches Recv_Proc.
			AsyncSocket.Instance.Send(CGSProtocol, recv_proc);
			
			return;
			
		};

		// 받기
		Recv_Proc = delegate(object protocol)
		{
			// 받은 프로토콜
			ReaL.Protocol Protocol = (ReaL.Protocol)protocol;
			
			// The reply is told apart by its repository_id string; an ACK and a NAK are checked
			// separately.
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_STRENGTH_ACK" )
			{
				WD_ProtocolHero.GSC_HERO_STRENGTH_ACK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_STRENGTH_ACK;
				
				if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
				
				// Mana is set to the server's total rather than subtracted locally, so the client
				// matches the server after the cost.
				UserDataManager.Instance.SetManaStone( GSCProtocol.m_nTotalManaStone, false );
				
				_HallOfHeroViewController.BaseInitUSerDataSetting();
				
				// The material is removed from the food grid, then the hall list, then the roster,
				// leaving no view pointing at a deleted hero.
				DeleteFoodHeroListItem(FoodUnit.m_nUnitDBKey);
				
				_HallOfHeroViewController.DeleteHeroListItem(FoodUnit.m_nUnitDBKey);
				
				UserDataManager.Instance.RemoveHeroList(FoodUnit.m_nUnitDBKey);
				
				// BaseUnit is the hall item's roster entry, so the reply's grade and points reach
				// the roster, the item's label and the quest.
				BaseUnit.m_bAddStrengthValue	= GSCProtocol.m_nAddValue;
				BaseUnit.m_byGrade				= GSCProtocol.m_nGrade;
				Label_BaseHeroGrade.text 		= "+" + BaseUnit.m_byGrade.ToString();
				
				// Copies the new "+grade" text to every hall item carrying the base hero's DB key.
				foreach( HallOfHeroListItemView Item in _HallOfHeroViewController.List_HallOfHeroView )
				{
					if( Item.HeroInfo.m_nUnitDBKey == BaseUnit.m_nUnitDBKey ) Item.Label_Grade.text = Label_BaseHeroGrade.text;
				}
				
				// Reports the new grade value, not a count, to the grade-up quest condition.
				QuestManager.Instance.CheckAllQuestCondition( WD_Define.QUEST_CONDITION.QT_HERO_STRENGTH_AMOUNT, BaseUnit.m_nUnitIndex, BaseUnit.m_byGrade );
			}
			
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_STRENGTH_NAK" )
			{
				WD_ProtocolHero.GSC_HERO_STRENGTH_NAK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_STRENGTH_NAK;
				
			}
			
		};

		// 오류
		Error_Proc = delegate(System.Exception error)
		{
 		};

		AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);
	}
	
	/// <summary>
	/// Sends a mix request that consumes both heroes. On ACK it shows the resulting hero and swaps
	/// the two inputs for it in the roster and hall list. It then closes the confirm window, this
	/// panel and the manage window.
	/// </summary>
	public void ReqHeroMix(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
	{
		int NeedMana = TableManager.GetHeroMixPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
		
		
		AsyncSocketBase.Send_Process 		Send_Proc 	= null;
		AsyncSocketBase.Recv_Process 		Recv_Proc 	= null;
    	AsyncSocketBase.Error_Process		Error_Proc	 = null;
		
		// 보내기
		Send_Proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			// 프로토콜생성
			WD_ProtocolHero.CGS_HERO_COMPOSE_REQ	CGSProtocol	= WD_ProtocolHero.CGS_HERO_COMPOSE_REQ.CreateInstance();
			
			// 베이스캐릭터, 재료캐릭터
			CGSProtocol.m_byClass = (byte)TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class;
			// The request lists the base hero's key first, then the material's, after the base
			// hero's class.
			CGSProtocol.m_kHeros.elementVector.Add(BaseUnit.m_nUnitDBKey);
			CGSProtocol.m_kHeros.elementVector.Add(FoodUnit.m_nUnitDBKey);
			
			AsyncSocket.Instance.Send(CGSProtocol, recv_proc);
			
			return;
			
		};

		// 받기
		Recv_Proc = delegate(object protocol)
		{
			// 받은 프로토콜
			ReaL.Protocol Protocol = (ReaL.Protocol)protocol;
			
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK" )
			{
				WD_ProtocolHero.GSC_HERO_COMPOSE_ACK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_COMPOSE_ACK;
				
				// The result view is set up with the new hero from the reply, and the mix-ready
				// view gets the consumed base hero.
				_GetActionResultView.SettingActionResultView( GSCProtocol.m_kHeroInfo, TableManager.GetETCString(350002362), true, false, false, false );
					
				_HeroMixReadyView.SettingBaseHeroData(BaseUnit);
					
				_HeroMixReadyView.Open();
					
				// The Facebook share button is offered only when the session and Facebook are
				// connected, the new hero's class is 4 or higher, and the config allows posting.
				if( NFreeSDKManager.Instance.IsEnableNFreeSession() == true && NFreeSDKManager.Instance.IsConnectFaceBook() )
				{
					if( ( TableManager.GetHeroBase(GSCProtocol.m_kHeroInfo.m_nUnitIndex).Class >= 4) &&
						( NFreeSDKManager.Instance.Conf.facebookpost_yn == true ) )
					{
						_GetActionResultView.FacebookButtonOpen();
					}
				}
				
				if( null != FoodHeroObj )FoodHeroObj.SetActive(false);
				
				// The user data is read before SetManaStone, so the asset log records the amounts
				// from before the mix.
				WD_Struct.UserDataInfo BeforeInfo = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetManaStone( GSCProtocol.m_nTotalManaStone, false );
				
				string AssetRequest = string.Format( "HeroDBKey [{0}], [{1}]", BaseUnit.m_nUnitDBKey.ToString(), FoodUnit.m_nUnitDBKey.ToString() );
				
				PjwdLogUtility.AssetVariance(BeforeInfo, NFreeLogAsset.AssetVarianceType.HeroManage_HeroMix, AssetRequest );
				
				_HallOfHeroViewController.BaseInitUSerDataSetting();
				
				// Both inputs are removed from the food grid, the hall list and the roster before
				// the new hero is added, so no stale item remains.
				DeleteFoodHeroListItem(BaseUnit.m_nUnitDBKey);
				DeleteFoodHeroListItem(FoodUnit.m_nUnitDBKey);
				
				_HallOfHeroViewController.DeleteHeroListItem(BaseUnit.m_nUnitDBKey);
				_HallOfHeroViewController.DeleteHeroListItem(FoodUnit.m_nUnitDBKey);
				
				UserDataManager.Instance.RemoveHeroList(BaseUnit.m_nUnitDBKey);
				UserDataManager.Instance.RemoveHeroList(FoodUnit.m_nUnitDBKey);
				
				// The new hero goes into the roster first, then gets a hall-list item.
				UserDataManager.Instance.AddHyHeroList( GSCProtocol.m_kHeroInfo );
				
				_HallOfHeroViewController.MakeHeroItem(GSCProtocol.m_kHeroInfo);
				
				_HallOfHeroViewController._HeroManageAcceptView.Close();
				
				
				// Closes this panel after the accept window and before the manage window, which
				// also clears the food grid.
				this.Close();
				
				_HallOfHeroViewController._HeroManageWindowView.Close();
				
				QuestManager.Instance.CheckAllQuestCondition( WD_Define.QUEST_CONDITION.QT_HERO_COMBINATION_AMOUNT, GSCProtocol.m_kHeroInfo.m_nUnitIndex, 1 );
				QuestManager.Instance.CheckAllQuestCondition( WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, GSCProtocol.m_kHeroInfo.m_nUnitIndex, 1 );
			}
			
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_COMPOSE_NAK" )
			{
				WD_ProtocolHero.GSC_HERO_COMPOSE_NAK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_COMPOSE_NAK;
				
				// On refusal the server's error code is handed to the town warning handler, and
				// the lists stay untouched.
				TownMaster.Instance.DetectTownWarnning(GSCProtocol.m_wErrorCode,"WD_ProtocolTown");
			}
			
		};

		// 오류
		Error_Proc = delegate(System.Exception error)
		{
 		};

		AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);

	}
	
	
	/// <summary>
	/// Sends an evolve request for the base hero's DB key. On ACK it replaces both heroes with the
	/// returned one and points the manage window at the new hall item. Then it shows the result
	/// view.
	/// </summary>
	public void ReqHeroEvolve( long BaseUnitDBKey, long FoodUnitDBKey )
	{
		// The mana check reads the class from BasetHeroInfo, because only DB keys are passed in.
		int NeedMana = TableManager.GetHeroEvolvePrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}	
		
		AsyncSocketBase.Send_Process 		Send_Proc 	= null;
		AsyncSocketBase.Recv_Process 		Recv_Proc 	= null;
    	AsyncSocketBase.Error_Process		Error_Proc	 = null;
		
		// 보내기
		Send_Proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			// 프로토콜생성
			WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ	CGSProtocol	= WD_ProtocolHero.CGS_HERO_EVOLUTION_REQ.CreateInstance();
			
			// 베이스캐릭터
			CGSProtocol.m_nBaseHeroIdentity = BaseUnitDBKey;
			      
			AsyncSocket.Instance.Send(CGSProtocol, recv_proc);
			
			return;
			
		};

		// 받기
		Recv_Proc = delegate(object protocol)
		{
			// 받은 프로토콜
			ReaL.Protocol Protocol = (ReaL.Protocol)protocol;
			
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK" )
			{
				WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_EVOLUTION_ACK;
				
				if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
				
				WD_Struct.UserDataInfo BeforeInfo = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetManaStone( GSCProtocol.m_nTotalManaStone, false  );
				
				
				// The log line records both input DB keys, base first.
				string AssetRequest = string.Format( "HeroDBKey [{0}], [{1}]", BaseUnitDBKey.ToString(), FoodUnitDBKey.ToString() );
				
				PjwdLogUtility.AssetVariance(BeforeInfo, NFreeLogAsset.AssetVarianceType.HeroManage_HeroEvolve, AssetRequest );
				
				_HallOfHeroViewController.BaseInitUSerDataSetting();
				
				// Both heroes are fetched while still in the roster, before RemoveHeroList below.
				WD_Struct.HeroInfo BaseHero = UserDataManager.Instance.GetHeroInfoByDBKey(BaseUnitDBKey);
				WD_Struct.HeroInfo FoodHero = UserDataManager.Instance.GetHeroInfoByDBKey(FoodUnitDBKey);
				
				DeleteFoodHeroListItem(BaseUnitDBKey);
				DeleteFoodHeroListItem(FoodUnitDBKey);
				
				_HallOfHeroViewController.DeleteHeroListItem(BaseUnitDBKey);
				_HallOfHeroViewController.DeleteHeroListItem(FoodUnitDBKey);
				
				UserDataManager.Instance.RemoveHeroList(BaseUnitDBKey);
				UserDataManager.Instance.RemoveHeroList(FoodUnitDBKey);
				
				UserDataManager.Instance.AddHyHeroList( GSCProtocol.m_kHeroInfo );
				
				_HallOfHeroViewController._HeroManageAcceptView.Close();
				
				// The hall item for the returned hero is created before the loop below looks for
				// it by DB key.
				_HallOfHeroViewController.AddHeroListItem(GSCProtocol.m_kHeroInfo);
				
				// Finding that item makes it the manage window's subject and the controller's
				// BaseHeroView, so later operations start from the evolved hero.
				foreach( HallOfHeroListItemView Item in _HallOfHeroViewController.List_HallOfHeroView )
				{
					if( Item.HeroInfo.m_nUnitDBKey == GSCProtocol.m_kHeroInfo.m_nUnitDBKey )
					{
						_HallOfHeroViewController._HeroManageWindowView.SettingHeroManageWindow(Item);
						
						_HallOfHeroViewController.BaseHeroView = Item;
					}
				}
				
				
				
				// The panel closes before the result view opens, so the result is shown over the
				// hall screen.
				Close();
				
				_GetActionResultView.SettingActionResultView( GSCProtocol.m_kHeroInfo, TableManager.GetETCString(350002361), true, false, false, false );
				
				_GetActionResultView.Open();
				
				if( NFreeSDKManager.Instance.IsEnableNFreeSession() == true && NFreeSDKManager.Instance.IsConnectFaceBook() )
				{
					if( ( TableManager.GetHeroBase(GSCProtocol.m_kHeroInfo.m_nUnitIndex).Class >= 4) &&
						( NFreeSDKManager.Instance.Conf.facebookpost_yn == true ) )
					{
						_GetActionResultView.FacebookButtonOpen();
					}
				}
				
				// Shows a pickup notice built from the new hero's name.
				TownMaster.Instance.OnNoticeMessage( TableManager.GetHeroName(GSCProtocol.m_kHeroInfo.m_nUnitIndex) + " 을 획득했습니다!" );
				
				QuestManager.Instance.CheckAllQuestCondition( WD_Define.QUEST_CONDITION.QT_HERO_EVOLUTION_AMOUNT, GSCProtocol.m_kHeroInfo.m_nUnitIndex, 1 );
				QuestManager.Instance.CheckAllQuestCondition( WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, GSCProtocol.m_kHeroInfo.m_nUnitIndex, 1 );
				
				
			}
			
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK" )
			{
				WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_EVOLUTION_NAK;
				
				TownMaster.Instance.DetectTownWarnning(GSCProtocol.m_wErrorCode,"WD_ProtocolTown");
			}
			
		};

		// 오류
		Error_Proc = delegate(System.Exception error)
		{
 		};

		AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);
		
		
	}
	
	
	/// <summary>
	/// Sends a limit-break request for the base hero with a single material. On ACK the base hero
	/// stays and only its transcendence level changes. The material is removed, and the result view
	/// and log follow.
	/// </summary>
	public void ReqHeroOverLimit( long BaseUnitDBKey, long FoodUnitDBKey )
	{
		int NeedMana = TableManager.GetHeroOverLimitPrice(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		// The gold cost is not checked here; it is only passed to the log once the ACK arrives.
		int NeedGold = TableManager.GetHeroOverLimitPriceGold(TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class);
		if (DefenceBattleBoard.Instance.IsUsableMana(NeedMana) == false)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939));
			return;
		}
			
		AsyncSocketBase.Send_Process 		Send_Proc 	= null;
		AsyncSocketBase.Recv_Process 		Recv_Proc 	= null;
    	AsyncSocketBase.Error_Process		Error_Proc	 = null;
		
		// 보내기
		Send_Proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			// 프로토콜생성
			WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ	CGSProtocol	= WD_ProtocolHero.CGS_HERO_TRANSCENDENCE_REQ.CreateInstance();
			
			// 베이스캐릭터
			CGSProtocol.m_nBaseHeroIdentity = BaseUnitDBKey;
			
			// 재료캐릭터
			WD_Struct.LongLongList Food_List = new WD_Struct.LongLongList();
			Food_List.elementVector.Add(FoodUnitDBKey);
			CGSProtocol.m_kMaterialHeros = Food_List;
			
			AsyncSocket.Instance.Send(CGSProtocol, recv_proc);
			
			return;
			
		};

		// 받기
		Recv_Proc = delegate(object protocol)
		{
			// 받은 프로토콜
			ReaL.Protocol Protocol = (ReaL.Protocol)protocol;
			
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK" )
			{
				WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_ACK;
				
				if( null != FoodHeroObj ) FoodHeroObj.SetActive(false);
				
				UserDataManager.Instance.SetManaStone( GSCProtocol.m_nTotalManaStone, false );
				
				_HallOfHeroViewController.BaseInitUSerDataSetting();
				
				// Fetched before RemoveHeroList, since the log call at the end reads the
				// material's index, key, level and grade.
				WD_Struct.HeroInfo BaseHero = UserDataManager.Instance.GetHeroInfoByDBKey(BaseUnitDBKey);
				WD_Struct.HeroInfo FoodHero = UserDataManager.Instance.GetHeroInfoByDBKey(FoodUnitDBKey);
				
				// Only the material is deleted; the base hero keeps its roster entry and hall
				// item.
				DeleteFoodHeroListItem(FoodUnitDBKey);
				
				_HallOfHeroViewController.DeleteHeroListItem(FoodUnitDBKey);
				
				UserDataManager.Instance.RemoveHeroList(FoodUnitDBKey);
				
				// Sets the new level on every roster entry with the base key and reports it to the
				// limit-break quest condition.
				foreach( WD_Struct.HeroInfo Hero in UserDataManager.Instance.MyHeroList.elementVector )
				{
					if( Hero.m_nUnitDBKey == BaseUnitDBKey )
					{
						Hero.m_byTranscendenceLevel = GSCProtocol.m_byTranscendenceLevel;
						
						QuestManager.Instance.CheckAllQuestCondition( WD_Define.QUEST_CONDITION.QT_HERO_TRANSCENDENCE_AMOUNT, Hero.m_nUnitIndex, GSCProtocol.m_byTranscendenceLevel ); 
					}
				}
				
				// The hall items' HeroInfo gets the same level, and the manage window is refreshed
				// from the matching item.
				foreach( HallOfHeroListItemView Item in _HallOfHeroViewController.List_HallOfHeroView )
				{
					if( Item.HeroInfo.m_nUnitDBKey == BaseUnitDBKey )
					{
						Item.HeroInfo.m_byTranscendenceLevel = GSCProtocol.m_byTranscendenceLevel;
						
						_HallOfHeroViewController._HeroManageWindowView.SettingHeroManageWindow(Item);
					}
				}
				
				_HallOfHeroViewController._HeroManageAcceptView.Close();
				
				Close();
				
				// The result view and the Facebook class check use BasetHeroInfo, the base hero of
				// the current operation.
				_GetActionResultView.SettingActionResultView( BasetHeroInfo, TableManager.GetETCString(350002363), true, false, false, false );
				_GetActionResultView.Open();
				
				if( NFreeSDKManager.Instance.IsEnableNFreeSession() == true && NFreeSDKManager.Instance.IsConnectFaceBook() )
				{
					if( ( TableManager.GetHeroBase(BasetHeroInfo.m_nUnitIndex).Class >= 4) &&
						( NFreeSDKManager.Instance.Conf.facebookpost_yn == true ) )
					{
						_GetActionResultView.FacebookButtonOpen();
					}
				}
				
				// The log gets the gold and mana costs computed before the request, plus the base
				// and material heroes' index, key, level and grade.
				PjwdLogUtility.Hero_Transcendence(NeedGold, NeedMana, BaseHero.m_nUnitIndex, BaseHero.m_nUnitDBKey, BaseHero.m_byLevel, BaseHero.m_byGrade
																		   ,FoodHero.m_nUnitIndex, FoodHero.m_nUnitDBKey, FoodHero.m_byLevel, FoodHero.m_byGrade);
				
				
			}
			
			// On refusal the error code goes to the town warning handler; the roster and lists
			// stay unchanged.
			if( Protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK" )
			{
				WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK GSCProtocol = Protocol as WD_ProtocolHero.GSC_HERO_TRANSCENDENCE_NAK;
				
				TownMaster.Instance.DetectTownWarnning(GSCProtocol.m_wErrorCode,"WD_ProtocolTown");
			}
			
		};

		// 오류
		Error_Proc = delegate(System.Exception error)
		{
 		};

		// Starts the exchange; all later updates happen inside Recv_Proc when the reply arrives.
		AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);
		
	}
	
	
	
}
