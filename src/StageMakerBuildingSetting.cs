/*
 * Runs the settings window for the building selected in _NewStageMaker. It shows that building's
 * name, level, hit points and position, lets the level be stepped, and lets the building be
 * swapped or removed. It shows one of three panels, chosen by the building's table type. The altar
 * panel fills a hero list from the hero table by category tab and holds the picked hero's index,
 * level, grade and transcendence in private fields until they are saved to a StatueBuilding. The
 * guardian panel keeps two grids of StrongholdItemView rows, every soldier type on one side and
 * the placed soldiers on the other, merged by unit index and grade, and on save rebuilds a
 * BunkerBuilding from the placed rows. Both panels read and write
 * _NewStageMaker.SelectDefaultBuilding, so that selection decides which building is edited.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageMakerBuildingSetting : MonoBehaviour {
	public NewStageMaker _NewStageMaker;
	
	public UILabel Label_SelectBuildingName;
	public UILabel Label_SelectBuildingLV;
	public UILabel Label_SelectBuildingPos;
	public UILabel Label_SelectBuildingHP;
	
	public GameObject Obj_SettingWindow;
	
	public GameObject BuildingSet_Normal;
	public GameObject BuildingSet_Altar;
	public GameObject BuildingSet_Guardian;
	
	/// <summary>
	/// Level shown and edited in the window. SettingBuildingInfo loads it from the table, the plus
	/// and minus steps move it only within 1 to 15, and ChangeBuilding passes it on.
	/// </summary>
	public int SelectBuilding_Level = 1;
	/// <summary>
	/// Altar hero values being edited. ClearHeroData resets them to level 1, max level 1 and grade
	/// 0, and SaveSetAltarHero copies them to the statue.
	/// </summary>
	private int SetAltarHeroLevel = 1;
	private int SetAltarHeroMaxLevel = 1;
	
	public GameObject Obj_AltarSetHero;
	public GameObject Obj_SetAltarHeroData;
	
	public UISprite Spr_SetAltarHeroFace;
    public UISprite Spr_SetAltarHeroType;
	public UILabel Label_SetAltarHeroClass;    
	public UILabel Label_SetAltarHeroTypeName;
	public UILabel Label_SetAltarHeroName;
    /// <summary>
    /// Zero means no hero is picked. The level and grade steps do nothing while it is zero, and
    /// LoadSetHeroData reads a statue index of zero as an empty statue.
    /// </summary>
    private int SetAltarHeroIndex;
    private int SetAltarHeroTranscendence;
    private int SetAltarHeroGrade;
    private int SetAltarHeroMaxGrade;
	public UILabel Label_SetAltarHeroLevel;
	public UILabel Label_SetAltarHeroMaxLevel;
    public UILabel Label_SetAltarHeroGrade;
    public UILabel Label_SetAltarHeroMaxGrade;
    	
    private MemoryBookHeroListItemView SelectHeroView;
    public UIDraggablePanel DPanel_HeroList;
    public UIGrid Grid_HeroList;
    public GameObject Obj_HeroListPrefab;
    public List<MemoryBookHeroListItemView> List_HeroView = new List<MemoryBookHeroListItemView>();
    
    public TapObjectView[] TapControllerViews;   // 탭 관리
    /// <summary>
    /// Index of the checked category tab: 0 adventurer, 1 protector, 2 for SelecCategory_Korn, 3
    /// for SelecCategory_Jinn and 4 legend. A repeat click on the current tab returns early.
    /// </summary>
    public int SelectTapNum = 0;
    
    public GameObject Obj_GuardianSetSoldier;
    /// <summary>
    /// True only while the guardian window is open. Update uses it to lay out the placed-soldier
    /// grid every frame.
    /// </summary>
    private bool IsGuardianSetSoldier = false;
    
	public UILabel MySoldierSpace;
    public UILabel MySoldierMaxSpace;
    /// <summary>
    /// Number of distinct rows, each an index and grade pair, in List_UserPlaceSoldierViews. It is
    /// raised for each new row, lowered for each removed row and reset in
    /// ClearUserPlaceSoldierList, and the add methods cap it at 4.
    /// </summary>
    private int SoldierTypeCount = 0;
    public GameObject UserSoldierListPrefab;
    public GameObject InsideSoldierPrefab;
    public Transform TempPrefabsParent;    
    public UIGrid Grid_UserPlaceSoldierList;
    /// <summary>
    /// Placed soldier rows, each holding a unit index, a grade and a count. No two rows share both
    /// index and grade, because the add methods merge such entries into one row.
    /// </summary>
    protected List<StrongholdItemView> List_UserPlaceSoldierViews = new List<StrongholdItemView>();
    public UIGrid Grid_MyHaveSoldierList;
    /// <summary>
    /// Built only while it is empty, with one row per soldier table entry that has a production
    /// entry whose OrderNum is not -1.
    /// </summary>
    protected List<StrongholdItemView> List_MyHaveSoldierViews = new List<StrongholdItemView>();
    
	/// <summary>
	/// Starts with the window and both sub-panels hidden. CloseAltarSetHero also resets the altar
	/// hero fields and their labels.
	/// </summary>
	void Awake()
	{
		if(Obj_SettingWindow != null)
			Obj_SettingWindow.SetActive(false);
		
		CloseAltarSetHero();
		CloseGuardianSetSoldier();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While the guardian window is open, the placed grid is laid out again every frame. This
		// also picks up rows whose Destroy took effect at the end of an earlier frame.
		if(IsGuardianSetSoldier && Grid_UserPlaceSoldierList != null)
		{
			Grid_UserPlaceSoldierList.repositionNow = false;
			Grid_UserPlaceSoldierList.Reposition();			
		}
	}
	
	public void OpenUI()
	{
		if(Obj_SettingWindow != null)
			Obj_SettingWindow.SetActive(true);
	}
	
	public void CloseUI()
	{
		if(Obj_SettingWindow != null)
			Obj_SettingWindow.SetActive(false);
	}
	
    /// <summary>
    /// Returns without change if any argument is null. The atlas is loaded from "Atlases/" plus
    /// AtlasName only when the sprite has no atlas or one with another name, so repeated calls with
    /// the same atlas only change the sprite name.
    /// </summary>
    public void SetSpriteImage(ref UISprite Image, string SpriteName, string AtlasName)
    {
        if (Image == null || SpriteName == null || AtlasName == null)
            return;

        if (Image.atlas == null || Image.atlas.name != AtlasName)
        {
			Image.atlas = BundleResources.Load("Atlases/"+AtlasName, typeof(UIAtlas)) as UIAtlas;
        }

        Image.spriteName = SpriteName;
    }
    
    /// <summary>
    /// Every state sprite (normal, pressed, hover and disabled) gets the same name, so the button
    /// shows one image in all states. The atlas is swapped only when its name differs.
    /// </summary>
    public void SetSpriteImage(ref UIImageButton Btn, string SpriteName, string AtlasName)
    {
        if (Btn == null)
            return;

        if (Btn.target.atlas.name != AtlasName)
        {
			Btn.target.atlas = BundleResources.Load("Atlases/"+AtlasName, typeof(UIAtlas)) as UIAtlas;
        }

        Btn.target.spriteName = SpriteName;
        Btn.normalSprite = SpriteName;
        Btn.pressedSprite = SpriteName;
        Btn.hoverSprite = SpriteName;
        Btn.disabledSprite = SpriteName;  
    }
    
    /// <summary>
    /// Puts a draggable panel back at local x 0 and y 0, keeping z. The drag effect is off while
    /// the panel moves and is then set to MomentumAndSpring. A SpringPanel gets its target zeroed
    /// and is disabled, so a leftover spring target does not move the panel off the origin. A null
    /// panel does nothing.
    /// </summary>
    public void InitDragPanel(ref UIDraggablePanel DragPanel)
    {
        if(DragPanel != null)
        {
            DragPanel.dragEffect = UIDraggablePanel.DragEffect.None;
            
            Vector3 pos = DragPanel.transform.localPosition;
            pos.x = 0;
            pos.y = 0;
            DragPanel.transform.localPosition = pos;
            
            DragPanel.dragEffect = UIDraggablePanel.DragEffect.MomentumAndSpring;
            
            if(DragPanel.GetComponent<SpringPanel>() != null)
            {
                DragPanel.GetComponent<SpringPanel>().target.x = 0;
                DragPanel.GetComponent<SpringPanel>().target.y = 0;
                DragPanel.GetComponent<SpringPanel>().enabled = false;
            }
			// Set before the UIPanel refresh so the refresh uses the reset position.
			DragPanel.repositionClipping = true;
            if(DragPanel.GetComponent<UIPanel>() != null)
                DragPanel.GetComponent<UIPanel>().Refresh();            
		}
        else
        {
            if(Debug.isDebugBuild)
            {
            }
        }
    }
    
    /// <summary>
    /// Destroy only takes effect at the end of the frame, so childCount stays the same during the
    /// loop. DetachChildren then removes the children from the grid at once, so the Reposition
    /// below lays out an empty grid.
    /// </summary>
    public void DeleteGridList(UIGrid ListGrid)
    {
        if(ListGrid != null)
        {
            Transform[] trans = new Transform[ListGrid.transform.childCount];
            
            for (int i = 0; i < ListGrid.transform.childCount; i++)
            {
                trans[i] = ListGrid.transform.GetChild(i);
                Destroy(trans[i].gameObject);
            }
            ListGrid.transform.DetachChildren();
            
            ListGrid.repositionNow = true;
            ListGrid.Reposition();
        }
    }
    
    
    /// <summary>
    /// Returns one '&amp;' per grade, with Grade capped at UnitManager.Instance.MaxHeroGrade. For
    /// example, grade 3 with a cap of 6 gives "&amp;&amp;&amp;", and grade 9 with that cap gives
    /// six marks. A grade of zero or less gives an empty string.
    /// </summary>
    public string ChangeGradeToStarNoBlank(int Grade, int MaxGrade)
    {
        string str = string.Empty;
        
        if (Grade >= UnitManager.Instance.MaxHeroGrade)
        {
            Grade = UnitManager.Instance.MaxHeroGrade;
        }

        if (MaxGrade >= UnitManager.Instance.MaxHeroGrade)
        {
            MaxGrade = UnitManager.Instance.MaxHeroGrade;
        }
        
        for (int i = 0; i < Grade; i++)
        {
            str += "&";
        }

        
        return str;
    }
    
    /// <summary>
    /// Maps the hero type to a sprite name: attack to HeroType00, support to HeroType02 and defence
    /// to HeroType04. Any other type sets an empty name. A null image returns before anything is
    /// set.
    /// </summary>
    public void SetHeroTypeImg(ref UISprite Image, WD_Define.HERO_TYPE Type)
    {
        if(Image != null)
        {}
        else
        {
            if(Debug.isDebugBuild)
            {}
            return;
        }
        
        string _str = string.Empty;
        switch (Type)
        {
            case WD_Define.HERO_TYPE.HT_ATTACK:
                {
                    _str = "HeroType00";
                    break;
                }
            case WD_Define.HERO_TYPE.HT_SUPPORT:
                {
                    _str = "HeroType02";
                    break;
                }
            case WD_Define.HERO_TYPE.HT_DEFENCE:
                {
                    _str = "HeroType04";
                    break;
                }
        }

        Image.spriteName = _str;
    }
    
    /// <summary>
    /// Returns at once for a null building or a TableIndex of -1. Each label is filled from the
    /// table by the building's TableIndex. SelectBuilding_Level is reloaded only when the level
    /// label is assigned. Position shows world x and z, for example (12.5, 40).
    /// </summary>
    public void SettingBuildingInfo(DefaultBuilding BuildingScript)
    {
        if(BuildingScript == null)
            return;
        
        if(BuildingScript.TableIndex == -1)
            return;
        
         
        if(Label_SelectBuildingName != null)
            Label_SelectBuildingName.text = TableManager.GetBuildingNameForTableIndex(BuildingScript.TableIndex);
        
        if(Label_SelectBuildingLV != null)
        {
            SelectBuilding_Level = TableManager.GetBuildingInfo(BuildingScript.TableIndex).BuildingLevel;
            Label_SelectBuildingLV.text = SelectBuilding_Level.ToString();
        }

        if(Label_SelectBuildingHP != null)
            Label_SelectBuildingHP.text = TableManager.GetBuildingUpgradeStateInfo(BuildingScript.TableIndex).HitPoint.ToString();

        if(Label_SelectBuildingPos != null)
            Label_SelectBuildingPos.text = "(" + BuildingScript.transform.position.x.ToString() + ", " + BuildingScript.transform.position.z.ToString() + ")";
        
		
		// 건물 타입별 ui 처리
		TBL.WD_Building.BuildingBase.Values _tb_BuildingBase = TableManager.GetBuildingBaseByTableIndex(BuildingScript.TableIndex);
		// With no base table entry, the panels keep their previous state. BT_GUARDIAN shows only
		// the guardian panel, BT_ALTAR only the altar panel, and every other type only the normal
		// panel.
		if(_tb_BuildingBase != null)
		{
			switch(_tb_BuildingBase.BuildingType)
			{
			case "BT_GUARDIAN":
				{
					if(BuildingSet_Normal != null)
						BuildingSet_Normal.SetActive(false);
					
					if(BuildingSet_Altar != null)
						BuildingSet_Altar.SetActive(false);
					
					if(BuildingSet_Guardian != null)
						BuildingSet_Guardian.SetActive(true);
					
					break;
				}
			case "BT_ALTAR":
				{
					if(BuildingSet_Normal != null)
						BuildingSet_Normal.SetActive(false);
					
					if(BuildingSet_Altar != null)
						BuildingSet_Altar.SetActive(true);
					
					if(BuildingSet_Guardian != null)
						BuildingSet_Guardian.SetActive(false);
					
					break;
				}
			default:
				{
					if(BuildingSet_Normal != null)
						BuildingSet_Normal.SetActive(true);
					
					if(BuildingSet_Altar != null)
						BuildingSet_Altar.SetActive(false);
					
					if(BuildingSet_Guardian != null)
						BuildingSet_Guardian.SetActive(false);
					
					break;
				}
			}
		}
    }
    
    /// <summary>
    /// Hands the selected building and SelectBuilding_Level to ChangeBuildingObj. Only a true
    /// result leads to DeleteBuilding, which also closes the window. The display and user level
    /// refresh run either way.
    /// </summary>
    private void ChangeBuilding()
    {
        if(_NewStageMaker == null)
            return;
        
        if(_NewStageMaker.SelectDefaultBuilding == null)
            return;
      
        if(_NewStageMaker.ChangeBuildingObj(_NewStageMaker.SelectDefaultBuilding, SelectBuilding_Level) == true)
            DeleteBuilding();

		_NewStageMaker.UpdateDisplay();
		_NewStageMaker.GetUserLV();
    }
    
    /// <summary>
    /// Removes the selected building from List_BuildBuilding, then destroys every child of
    /// BuildingParent whose DefaultBuilding is that same object. ClearTouch follows, then the
    /// display refresh and CloseUI.
    /// </summary>
    private void DeleteBuilding()
    {
        if(_NewStageMaker != null)
        {
            // Walking from the end lets Remove run inside the loop without skipping entries.
            for(int i = _NewStageMaker.List_BuildBuilding.Count - 1; i >= 0; --i)
            {
                if(_NewStageMaker.List_BuildBuilding[i] == _NewStageMaker.SelectDefaultBuilding)
                    _NewStageMaker.List_BuildBuilding.Remove(_NewStageMaker.List_BuildBuilding[i]);
            }
            
            if(_NewStageMaker.BuildingParent != null)
            {
                for(int i = 0; i < _NewStageMaker.BuildingParent.transform.childCount; ++i)
                {
                    DefaultBuilding _building = _NewStageMaker.BuildingParent.transform.GetChild(i).GetComponent<DefaultBuilding>();
                    
                    if(_building != null)
                    {
                        if(_building == _NewStageMaker.SelectDefaultBuilding)		
                            Destroy(_NewStageMaker.BuildingParent.transform.GetChild(i).gameObject);
                    }
                }
            }  
            
            // Both removals come before ClearTouch, so the touch state is cleared only after the
            // building is gone from the list and the scene.
            _NewStageMaker.ClearTouch();
        }

		_NewStageMaker.UpdateDisplay();
        CloseUI();
    }
	
	/// <summary>
	/// Steps the level down, never below 1. At 1 the label is left unchanged.
	/// </summary>
	private void BuildingLV_Minus()
	{
	    if (this.SelectBuilding_Level > 1)
	    {
	        --this.SelectBuilding_Level;
	        if(Label_SelectBuildingLV != null)
	            Label_SelectBuildingLV.text = SelectBuilding_Level.ToString();
	    }
	}
	
	/// <summary>
	/// Steps the level up to at most 15. When BotEditModeFlag is checked, the next level must also
	/// pass CheckBuildingLevelUp, or else a warning opens and the level stays. Without a selected
	/// building nothing happens.
	/// </summary>
	private void BuildingLV_Plus()
	{
	    if(this._NewStageMaker.SelectDefaultBuilding == null)
	        return;
	    
	    if (this.SelectBuilding_Level < 15)
	    {
	        if(_NewStageMaker.BotEditModeFlag.isChecked)
	        {
	            // The level tested is the one about to be set. For example, from level 4 the check
	            // is made for 5.
	            if(CheckBuildingLevelUp(this.SelectBuilding_Level + 1, 0, this._NewStageMaker.SelectDefaultBuilding.TableIndex) == false)
	            {
	                if(_NewStageMaker != null)
	                    _NewStageMaker.OpenWarnningMsg("시티홀 레벨이 부족합니다.");
	                
	                return;
	            }
	        }
	
	        ++this.SelectBuilding_Level;
	        if(Label_SelectBuildingLV != null)
	            Label_SelectBuildingLV.text = SelectBuilding_Level.ToString();	        
	    }
	}
    
    /// <summary>
    /// Finds the base building of BuildingIndex, then that base's table index at BuildingLV, then
    /// its tech tree entry. A -1 or null at any step gives false. Otherwise the result is what
    /// IsBuildingHave returns for the entry's first needed building and count.
    /// </summary>
    private bool CheckBuildingLevelUp(int BuildingLV, int CityHallLV, int BuildingIndex)	
	{
        int _baseBuildingIndex = TableManager.GetBuildingBaseByTableIndex(BuildingIndex).BaseBuildingIndex;
        if(_baseBuildingIndex == -1)
            return false;		
        
		int _upgradeIdx = TableManager.GetBuildingTableIndex(_baseBuildingIndex, BuildingLV);
		if(_upgradeIdx == -1)
			return false;
		
		TBL.WD_Building.BuildingTechTree.Values _upGradeInfo	= TableManager.GetBuildingTechInfo(_upgradeIdx);
		if(_upGradeInfo == null)
			return false;

		if(_NewStageMaker.IsBuildingHave(_upGradeInfo.Needbuilding1_Index, _upGradeInfo.Needbuilding1Count) == false)
			return false;
				
		return true;
	}
    
    
    /// <summary>
    /// Writes the edited hero only to a StatueBuilding. ClearTouch runs for any selected building,
    /// and the altar window is hidden in every case.
    /// </summary>
    private void SaveSetAltarHero()
    {
        if(_NewStageMaker != null)
        {
            if(_NewStageMaker.SelectDefaultBuilding != null)
            {
                // Only a StatueBuilding stores a hero. The old statue hero is cleared before the
                // new index, level, transcendence and grade are set and the statue is rebuilt.
                // SetAltarHeroTranscendence comes only from the statue it was loaded from, else 0.
                if(_NewStageMaker.SelectDefaultBuilding is StatueBuilding)
                {
                    (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).ClearStatueHero();
                    (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitIndex = SetAltarHeroIndex;
                    (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitLevel = SetAltarHeroLevel;
                    (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitTranscendence = SetAltarHeroTranscendence;
                    (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitGrade = SetAltarHeroGrade;
                    (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).MakeStatueHero(SetAltarHeroIndex, 1.2f);
                }
                
                _NewStageMaker.ClearTouch();
            }
        }
        
        if(Obj_AltarSetHero != null)
            Obj_AltarSetHero.SetActive(false);
    }
    
    
    /// <summary>
    /// Only clears the pending hero fields and hides the hero detail. The statue keeps its hero
    /// until a save writes the cleared values over it.
    /// </summary>
    private void RemoveAltarHero()
    {
        ClearHeroData();
    }
    
    /// <summary>
    /// Order matters here. The fields are cleared first, the window shows, LoadSetHeroData fills
    /// the fields from the statue, and ForceSelectFirstCategory builds the hero list. Nothing
    /// happens if Obj_AltarSetHero is unassigned.
    /// </summary>
    private void OpenAltarSetHero()
    {
        if(Obj_AltarSetHero != null)
        {
            ClearHeroData();
            
            Obj_AltarSetHero.SetActive(true);
            LoadSetHeroData();
            ForceSelectFirstCategory();
        }
    }
    
    /// <summary>
    /// A statue index of 0 is read as no hero: grade and level go to 0 and 1, and the detail stays
    /// hidden. Otherwise the statue's transcendence, grade and level are copied and shown through
    /// SetAltarHeroFromData.
    /// </summary>
    private void LoadSetHeroData()
    {
        if(_NewStageMaker != null)
        {
            if(_NewStageMaker.SelectDefaultBuilding != null)
            {
                if(_NewStageMaker.SelectDefaultBuilding is StatueBuilding)
                {
                    SetAltarHeroIndex = (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitIndex;
                    
                    if(SetAltarHeroIndex != 0)
                    {
                        SetAltarHeroTranscendence = (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitTranscendence;
                        SetAltarHeroGrade = (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitGrade;
                        SetAltarHeroLevel = (_NewStageMaker.SelectDefaultBuilding as StatueBuilding).StatueUnitLevel;

                        SetAltarHeroFromData(SetAltarHeroIndex, SetAltarHeroLevel, SetAltarHeroGrade);
                    }
                    else
                    {
                        SetAltarHeroGrade = 0;
                        SetAltarHeroLevel = 1;
                    }
                }
            }
        }   
    }
    
    /// <summary>
    /// Hides the window and drops any unsaved hero choice.
    /// </summary>
    private void CloseAltarSetHero()
    {
        if(Obj_AltarSetHero != null)
            Obj_AltarSetHero.SetActive(false);
        
        ClearHeroData();
    }
    
    /// <summary>
    /// Resets all altar hero fields and their labels, but only when Obj_SetAltarHeroData is
    /// assigned. Without it, the fields keep their values.
    /// </summary>
    private void ClearHeroData()
    {
        if(Obj_SetAltarHeroData != null)
        {
            Obj_SetAltarHeroData.SetActive(false);
            SelectHeroView = null;
            SetAltarHeroIndex = 0;
            SetAltarHeroLevel = 1;
            SetAltarHeroMaxLevel = 1;
			SetAltarHeroGrade = 0;
			SetAltarHeroMaxGrade = 0;
            SetAltarHeroTranscendence = 0;
            
            if(Label_SetAltarHeroLevel != null)
                Label_SetAltarHeroLevel.text = SetAltarHeroLevel.ToString();
            
            if(Label_SetAltarHeroMaxLevel != null)
                Label_SetAltarHeroMaxLevel.text = SetAltarHeroMaxLevel.ToString();
            
            if(Label_SetAltarHeroGrade != null)
                Label_SetAltarHeroGrade.text = SetAltarHeroGrade.ToString();
            
            if(Label_SetAltarHeroMaxGrade != null)
                Label_SetAltarHeroMaxGrade.text = SetAltarHeroMaxGrade.ToString();
        }
    }
    
    
    /// <summary>
    /// Rebuilds the hero grid for one category. The panel goes back to the origin, old rows are
    /// destroyed, and a row is made for each matching HeroBase entry.
    /// </summary>
    public void SettingHeroList(WD_Define.HEROBOOK_CATEGORY HeroCategoty)
    {
        InitDragPanel(ref DPanel_HeroList);
        DeleteGridList(Grid_HeroList);
        
        List_HeroView.Clear();
        
        // Category match is by text: HeroBookCategory must equal the enum member's name exactly,
        // for example HBC_LEGEND.
        for(int i = 0; i < TBL.WD_Hero.HeroBase.list.Count; ++i)
        {		
            if(TBL.WD_Hero.HeroBase.list[i].HeroBookCategory == HeroCategoty.ToString())
            {
                MakeHeroListItem(TBL.WD_Hero.HeroBase.list[i], Grid_HeroList, List_HeroView);
            }	
        }
        
        Grid_HeroList.repositionNow = true;
        Grid_HeroList.Reposition();
    }
    
    
    /// <summary>
    /// Creates one row from Obj_HeroListPrefab under Grid and adds its view to List. A null
    /// HeroBase or Grid returns before anything is made. Heroes with HeroBookHide 0 get the full
    /// view, and all others get the hidden view, both with this object passed in.
    /// </summary>
    public void MakeHeroListItem(TBL.WD_Hero.HeroBase.Values HeroBase, UIGrid Grid, List<MemoryBookHeroListItemView> List)
    {
        if(HeroBase == null)
            return;
        
        if(Grid == null)
            return;
        
        GameObject _tempItem = (GameObject)Instantiate(Obj_HeroListPrefab, new Vector3(0, 0, 0), Quaternion.identity);   
        MemoryBookHeroListItemView _itemView = _tempItem.GetComponent<MemoryBookHeroListItemView>();
        
        if(HeroBase.HeroBookHide == 0)
        {
            _itemView.SettingView(HeroBase, this.gameObject);
            _itemView.SetIsGot();
            
            // Marks the row as max level when the user data lists that hero in its max-level
            // achievement list.
            if(UserDataManager.Instance.CheckMaxLevelMyHeroAchievementList(HeroBase.HeroIndex) == true)
                _itemView.SetMaxLevel();
        
            // The name is 0 for shown and 1 for hidden heroes, then the index, an underscore and
            // the class. For example, hero 105 of class 3 is named 0105_3 when shown and 1105_3
            // when hidden.
            _tempItem.name = "0" + HeroBase.HeroIndex.ToString();
            _tempItem.name = _tempItem.name + "_" + HeroBase.Class.ToString(); 
        }
        else
        {
            _itemView.SettingHideView(HeroBase, this.gameObject);
            
            _tempItem.name = "1" + HeroBase.HeroIndex.ToString();
            _tempItem.name = _tempItem.name + "_" + HeroBase.Class.ToString(); 
        }
        
        _tempItem.transform.parent = Grid.transform;
        _tempItem.transform.localPosition = new Vector3(0, 0, 0);
        _tempItem.transform.localScale = new Vector3(1f, 1f, 1f);
        
        if(_tempItem.GetComponent<UIPanel>() != null)
            Destroy(_tempItem.GetComponent<UIPanel>());        
        
        List.Add(_itemView);
    }
    
    /// <summary>
    /// Unlike the SelecCategory handlers, it has no early return and also ticks the first tab's
    /// UICheckbox. It always checks tab 0 and rebuilds the adventurer list.
    /// </summary>
    public void ForceSelectFirstCategory()
    {
        SelectTapNum = 0;
        for(int i = 0; i < TapControllerViews.Length; ++i)
        {
            if(i == SelectTapNum)
            {
				// 수동으로 탭 체크처리
				UICheckbox _checbox = TapControllerViews[i].GetComponent<UICheckbox>();
				if(_checbox != null)
					_checbox.isChecked = true;
				
                TapControllerViews[i].Checked();
            }
            else
            {
                TapControllerViews[i].DisCheck();
            }
        }
        
        SettingHeroList(WD_Define.HEROBOOK_CATEGORY.HBC_ADVENTURER);
    }
    
    /// <summary>
    /// Each SelecCategory handler follows one pattern: return if its tab is already selected, mark
    /// its tab checked and all others unchecked, then rebuild the list for its category. This one
    /// is tab 4, the legend category.
    /// </summary>
    public void SelecCategory_Legend(GameObject Btn)
    {
        if(this.SelectTapNum == 4)
            return;
        
        SelectTapNum = 4;
        for(int i = 0; i < TapControllerViews.Length; ++i)
        {
            if(i == SelectTapNum)
            {
                TapControllerViews[i].Checked();
            }
            else
            {
                TapControllerViews[i].DisCheck();
            }
        }
        
        SettingHeroList(WD_Define.HEROBOOK_CATEGORY.HBC_LEGEND);
    }
    
    /// <summary>
    /// Tab 0, the adventurer category, which is also what ForceSelectFirstCategory shows.
    /// </summary>
    public void SelecCategory_Adventurer(GameObject Btn)
    {
        if(this.SelectTapNum == 0)
            return;
        
        SelectTapNum = 0;
        for(int i = 0; i < TapControllerViews.Length; ++i)
        {
            if(i == SelectTapNum)
            {
                TapControllerViews[i].Checked();
            }
            else
            {
                TapControllerViews[i].DisCheck();
            }
        }
        
        SettingHeroList(WD_Define.HEROBOOK_CATEGORY.HBC_ADVENTURER);
    }
    
    /// <summary>
    /// Tab 1, the protector category.
    /// </summary>
    public void SelecCategory_Protector(GameObject Btn)
    {
        if(this.SelectTapNum == 1)
            return;
        
        SelectTapNum = 1;
        for(int i = 0; i < TapControllerViews.Length; ++i)
        {
            if(i == SelectTapNum)
            {
                TapControllerViews[i].Checked();
            }
            else
            {
                TapControllerViews[i].DisCheck();
            }
        }
        
        SettingHeroList(WD_Define.HEROBOOK_CATEGORY.HBC_PROTECTOR);
    }
    
    /// <summary>
    /// Tab 2, listing the HBC_CORN category.
    /// </summary>
    public void SelecCategory_Korn(GameObject Btn)
    {
        if(this.SelectTapNum == 2)
            return;
        
        SelectTapNum = 2;
        for(int i = 0; i < TapControllerViews.Length; ++i)
        {
            if(i == SelectTapNum)
            {
                TapControllerViews[i].Checked();
            }
            else
            {
                TapControllerViews[i].DisCheck();
            }
        }
        
        SettingHeroList(WD_Define.HEROBOOK_CATEGORY.HBC_CORN);
    }
    
    /// <summary>
    /// Tab 3, the HBC_JINN category.
    /// </summary>
    public void SelecCategory_Jinn(GameObject Btn)
    {
        if(this.SelectTapNum == 3)
            return;
        
        SelectTapNum = 3;
        for(int i = 0; i < TapControllerViews.Length; ++i)
        {
            if(i == SelectTapNum)
            {
                TapControllerViews[i].Checked();
            }
            else
            {
                TapControllerViews[i].DisCheck();
            }
        }
        
        SettingHeroList(WD_Define.HEROBOOK_CATEGORY.HBC_JINN);
    }
    
    
    
    /// <summary>
    /// The clicked button's parent holds the row view. A click on a row without one does nothing.
    /// Picking a hero resets level to 1 and grade to 0 through SetAltarHero.
    /// </summary>
    private void SelectHero(GameObject Btn)
    {
        MemoryBookHeroListItemView _temp = Btn.transform.parent.GetComponent<MemoryBookHeroListItemView>();
        if(_temp != null)
        {
            SelectHeroView = _temp;
            SetAltarHeroIndex = SelectHeroView.HeroBaseData.HeroIndex;
            SetAltarHero(SelectHeroView);
        }
    }
    
    /// <summary>
    /// Shows a hero from stored values and keeps the given level and grade, whereas SetAltarHero
    /// resets them. Max level and max grade come from the hero table and bound the plus steps.
    /// </summary>
    private void SetAltarHeroFromData(int HeroIndex, int HeroLV, int HeroGrade)
    {
        if(Obj_SetAltarHeroData != null)
        {
            Obj_SetAltarHeroData.SetActive(true);
        }
        
        if( TableManager.GetHeroResource(HeroIndex) != null )
        {
            SetSpriteImage(ref Spr_SetAltarHeroFace, TableManager.GetHeroResource(HeroIndex).SpriteName1, TableManager.GetHeroResource(HeroIndex).AtlasName);
        }
        
        TBL.WD_Hero.HeroBase.Values _heroBase = TableManager.GetHeroBase(HeroIndex);
        // Enum.Parse throws if TypeClass does not name a HERO_TYPE member.
        WD_Define.HERO_TYPE _type = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), _heroBase.TypeClass);
        SetHeroTypeImg(ref Spr_SetAltarHeroType, _type);

        
        Label_SetAltarHeroName.text = TableManager.GetHeroName(_heroBase.HeroIndex);
        Label_SetAltarHeroTypeName.text = TableManager.GetHeroTypeName(_heroBase.HeroIndex);
        Label_SetAltarHeroClass.text = ChangeGradeToStarNoBlank(_heroBase.Class, _heroBase.MaxClass);
        

        SetAltarHeroLevel = HeroLV;
        
        SetAltarHeroGrade = HeroGrade;
        
        SetAltarHeroMaxLevel = TableManager.GetHeroBase(_heroBase.HeroIndex).MaxLevel;
        
        SetAltarHeroMaxGrade = TableManager.GetHeroBase(_heroBase.HeroIndex).MaxGrade;
        
        if(Label_SetAltarHeroLevel != null)
            Label_SetAltarHeroLevel.text = SetAltarHeroLevel.ToString();
        
        if(Label_SetAltarHeroMaxLevel != null)
            Label_SetAltarHeroMaxLevel.text = SetAltarHeroMaxLevel.ToString();
        
        if(Label_SetAltarHeroGrade != null)
            Label_SetAltarHeroGrade.text = SetAltarHeroGrade.ToString();
        
        if(Label_SetAltarHeroMaxGrade != null)
            Label_SetAltarHeroMaxGrade.text = SetAltarHeroMaxGrade.ToString();
    }
    
    
    /// <summary>
    /// Shows a hero picked from the list, starting at level 1 and grade 0. The face sprite is set
    /// only when the hero has a resource entry. Transcendence is left as it was.
    /// </summary>
    private void SetAltarHero(MemoryBookHeroListItemView HeroView)
    {
        if(Obj_SetAltarHeroData != null)
        {
            Obj_SetAltarHeroData.SetActive(true);
        }
        
        if( TableManager.GetHeroResource(HeroView.HeroBaseData.HeroIndex) != null )
        {
            SetSpriteImage(ref Spr_SetAltarHeroFace, TableManager.GetHeroResource(HeroView.HeroBaseData.HeroIndex).SpriteName1, TableManager.GetHeroResource(HeroView.HeroBaseData.HeroIndex).AtlasName);
        }
        
        WD_Define.HERO_TYPE _type = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), HeroView.HeroBaseData.TypeClass);
        SetHeroTypeImg(ref Spr_SetAltarHeroType, _type);
        
        
        Label_SetAltarHeroName.text = TableManager.GetHeroName(HeroView.HeroBaseData.HeroIndex);
        Label_SetAltarHeroTypeName.text = TableManager.GetHeroTypeName(HeroView.HeroBaseData.HeroIndex);
        Label_SetAltarHeroClass.text = ChangeGradeToStarNoBlank(HeroView.HeroBaseData.Class, HeroView.HeroBaseData.MaxClass);
        
        SetAltarHeroLevel = 1;
        
        SetAltarHeroGrade = 0;
        
        SetAltarHeroMaxLevel = TableManager.GetHeroBase(HeroView.HeroBaseData.HeroIndex).MaxLevel;
        
        SetAltarHeroMaxGrade = TableManager.GetHeroBase(HeroView.HeroBaseData.HeroIndex).MaxGrade;
        
        if(Label_SetAltarHeroLevel != null)
            Label_SetAltarHeroLevel.text = SetAltarHeroLevel.ToString();
        
        if(Label_SetAltarHeroMaxLevel != null)
            Label_SetAltarHeroMaxLevel.text = SetAltarHeroMaxLevel.ToString();
        
        if(Label_SetAltarHeroGrade != null)
            Label_SetAltarHeroGrade.text = SetAltarHeroGrade.ToString();
        
        if(Label_SetAltarHeroMaxGrade != null)
            Label_SetAltarHeroMaxGrade.text = SetAltarHeroMaxGrade.ToString();
    }
    
    
    /// <summary>
    /// Does nothing until a hero is picked. The level rises by one up to SetAltarHeroMaxLevel. For
    /// example, with a max of 60 it stops at 60, and further clicks only rewrite the label.
    /// </summary>
    private void HeroLV_Plus()
    {
        if(SetAltarHeroIndex == 0)
            return;
        
        if(SetAltarHeroLevel < SetAltarHeroMaxLevel)
        {
            ++SetAltarHeroLevel;
        }
        
        if(Label_SetAltarHeroLevel != null)
            Label_SetAltarHeroLevel.text = SetAltarHeroLevel.ToString();
    }
    
    /// <summary>
    /// Lowers the level, never below 1.
    /// </summary>
    private void HeroLV_Minus()
    {
        if(SetAltarHeroIndex == 0)
            return;
        
        if(SetAltarHeroLevel > 1)
        {
            --SetAltarHeroLevel;
        }
        
        if(Label_SetAltarHeroLevel != null)
            Label_SetAltarHeroLevel.text = SetAltarHeroLevel.ToString();
    }
    
    /// <summary>
    /// Raises the grade up to SetAltarHeroMaxGrade. A max of 0 keeps it at 0.
    /// </summary>
    private void HeroGrade_Plus()
    {
        if(SetAltarHeroIndex == 0)
            return;
        
        if(SetAltarHeroGrade < SetAltarHeroMaxGrade)
        {
            ++SetAltarHeroGrade;
        }
        
        if(Label_SetAltarHeroGrade != null)
            Label_SetAltarHeroGrade.text = SetAltarHeroGrade.ToString();
    }
    
    /// <summary>
    /// Lowers the grade, never below 0.
    /// </summary>
    private void HeroGrade_Minus()
    {
        if(SetAltarHeroIndex == 0)
            return;
        
        if(SetAltarHeroGrade > 0)
        {
            --SetAltarHeroGrade;
        }

        if(Label_SetAltarHeroGrade != null)
            Label_SetAltarHeroGrade.text = SetAltarHeroGrade.ToString();
    }

    
    ///////////////////////////////// 방어건물 병사 셋팅 ///////////////////////
    private void SettingGuardianSetSoldier()
    {
        // The list of all soldier types is built only when empty and kept for later openings. The
        // placed list is always cleared and rebuilt from the selected BunkerBuilding's
        // InsideUnitList with one call per unit, so units of the same index and level merge into
        // one row with a count.
        if(List_MyHaveSoldierViews.Count == 0)
        {
            foreach(TBL.WD_Soldier.SoldierBase.Values _soldier in TBL.WD_Soldier.SoldierBase.list)
            {
                AddBaseSoldierList(_soldier);
            }
            
            Grid_MyHaveSoldierList.repositionNow = true;
            Grid_MyHaveSoldierList.Reposition();
        }
        
        // Clearing before reading the bunker keeps rows from a previously opened building out of
        // the placed list.
        ClearUserPlaceSoldierList();
        
        if(_NewStageMaker != null)
        {
            if(_NewStageMaker.SelectDefaultBuilding != null)
            {
                if(_NewStageMaker.SelectDefaultBuilding is BunkerBuilding)
                {
                    BunkerBuilding _bunker = (_NewStageMaker.SelectDefaultBuilding as BunkerBuilding);
                    if(_bunker != null)
                    {
                        // Each inside object's DefaultUnit TableIndex and Level choose the row it
                        // joins.
                        for(int i = 0; i < _bunker.InsideUnitList.Count; ++i)
                        {
                            DefaultUnit _unit = _bunker.InsideUnitList[i].GetComponent<DefaultUnit>();
                            
                            AddGuardianSoldierList(_unit);
                        }
                    }
                }
            }
        }        
        
        // Also runs when no bunker is selected, so the used count then shows zero.
        GuardianSoldierPopCountUpdate();
    }
    
    /// <summary>
    /// Destroys the placed rows and resets the view list and SoldierTypeCount together, keeping the
    /// count equal to the row count.
    /// </summary>
    private void ClearUserPlaceSoldierList()
    {
        if(Grid_UserPlaceSoldierList == null)
            return;
 
        for (int i = 0; i < Grid_UserPlaceSoldierList.transform.childCount; ++i)
        {
            Destroy(Grid_UserPlaceSoldierList.transform.GetChild(i).gameObject);
        }   
    
        List_UserPlaceSoldierViews.Clear();
        SoldierTypeCount = 0;
    }
    

    /// <summary>
    /// Adds one selectable row per soldier table entry. Entries without a production entry, or with
    /// OrderNum -1, are skipped. The row's button sends SelectGuardSoldier to this object, and its
    /// count label is empty.
    /// </summary>
    private void AddBaseSoldierList(TBL.WD_Soldier.SoldierBase.Values  SoldierBase)
    {
        if(UserSoldierListPrefab == null)
            return;
        
        if(TableManager.GetSoldierProduction(SoldierBase.SoldierIndex, SoldierBase.Level) == null)
            return;
        
        if(TableManager.GetSoldierProduction(SoldierBase.SoldierIndex, SoldierBase.Level).OrderNum == -1)
            return;
        
        GameObject _tempTransform = (GameObject)Instantiate(UserSoldierListPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        StrongholdItemView _tempItemView = _tempTransform.GetComponent<StrongholdItemView>();
        if(_tempItemView == null)
            return;
        
        _tempItemView.UnitBaseIndex = SoldierBase.SoldierIndex;
        _tempItemView.UnitCount = 1;
        _tempItemView.Label_UnitCount.text = string.Empty;
        _tempItemView.UnitGrade = SoldierBase.Level;       
        _tempItemView.Label_Grade.text = SoldierBase.Level.ToString();  
        SetSpriteImage(ref _tempItemView.Btn_Unit, TableManager.GetSoldierResource(SoldierBase.SoldierIndex, 1).SpriteName1, TableManager.GetSoldierResource(SoldierBase.SoldierIndex, 1).AtlasName);
        _tempItemView.Msg_BtnMsg.target = this.gameObject;
        _tempItemView.Msg_BtnMsg.functionName = "SelectGuardSoldier";
        _tempItemView.OffLock();
        _tempItemView.Obj_RemoveMark.SetActive(false);
        // The name is OrderNum and level, each padded to two digits. For example, OrderNum 3 at
        // level 7 gives 03_07, and OrderNum 12 at level 10 gives 12_10, so text order matches
        // number order for values under 100.
        if(TableManager.GetSoldierProduction(SoldierBase.SoldierIndex, SoldierBase.Level).OrderNum < 10)
        {
            _tempTransform.transform.name = "0" + TableManager.GetSoldierProduction(SoldierBase.SoldierIndex, SoldierBase.Level).OrderNum.ToString();
            
            if(SoldierBase.Level < 10)
                _tempTransform.transform.name = _tempTransform.transform.name + "_0" + SoldierBase.Level.ToString();
            else
                _tempTransform.transform.name = _tempTransform.transform.name + "_" + SoldierBase.Level.ToString();
        }
        else
        {
            _tempTransform.transform.name = TableManager.GetSoldierProduction(SoldierBase.SoldierIndex, SoldierBase.Level).OrderNum.ToString();
            
            if(SoldierBase.Level < 10)
                _tempTransform.transform.name = _tempTransform.transform.name + "_0" + SoldierBase.Level.ToString();
            else
                _tempTransform.transform.name = _tempTransform.transform.name + "_" + SoldierBase.Level.ToString();  
        }
        
        _tempTransform.transform.parent = Grid_MyHaveSoldierList.gameObject.transform;
        _tempTransform.transform.localPosition = new Vector3(0, 0, 0);
        _tempTransform.transform.localScale = new Vector3(1f, 1f, 1f);
        
        if(_tempTransform.GetComponent<UIPanel>() != null)
            Destroy(_tempTransform.GetComponent<UIPanel>());
        
        
        List_MyHaveSoldierViews.Add(_tempItemView);
    }
    
    
    /// <summary>
    /// Used population is the sum over placed rows of the level-1 table population times the row
    /// count. For example, rows of population 2 with count 3 and population 5 with count 1 give 11.
    /// The maximum is the DefenseMySoldierAmount of SelectStageBuildingItem's table entry, or 0
    /// when no item is set.
    /// </summary>
    private void GuardianSoldierPopCountUpdate()
    {
        int _usePopulation = 0;
        foreach(StrongholdItemView _item in List_UserPlaceSoldierViews)
        {
            int _pop = TableManager.GetSoldierBase(_item.UnitBaseIndex, 1).Population;
            _usePopulation += (_pop * _item.UnitCount);
        }
        
        MySoldierSpace.text = _usePopulation.ToString();
        
        if(_NewStageMaker != null && _NewStageMaker.SelectStageBuildingItem != null)
        {
            int _popMax = TableManager.GetBuildingFunctionInfo(_NewStageMaker.SelectStageBuildingItem.TableIndex).DefenseMySoldierAmount;
            MySoldierMaxSpace.text = _popMax.ToString();
        }
        else
        {
            MySoldierMaxSpace.text = "0";
        }

    }
    
    /// <summary>
    /// Adds a unit from a bunker to the placed list. A row with the same table index and level
    /// takes the unit by raising its count. Otherwise a new row is made, unless four rows exist, in
    /// which case a warning opens and the unit is not added. New rows send DeleteGuardSoldier when
    /// clicked.
    /// </summary>
    private void AddGuardianSoldierList(DefaultUnit Unit)
    {
        if(UserSoldierListPrefab == null)
            return;
        
        bool _bAlreadyHave = false;
        foreach(StrongholdItemView _item in List_UserPlaceSoldierViews)
        {
            if(_item.UnitBaseIndex == Unit.TableIndex)
            {
                if(_item.UnitGrade == Unit.Level)
                {
                    // The count label shows an asterisk plus the count, for example *2.
                    _item.UnitCount++;
                    _item.Label_UnitCount.text = "*" + _item.UnitCount.ToString();
                    _bAlreadyHave = true; 
                }
            }
        }
        
        if(_bAlreadyHave)
        {
            GuardianSoldierPopCountUpdate();
            return;
        }

        // The limit counts rows, not soldiers. Four rows may hold any counts, but a fifth index
        // and level pair is refused.
        if(SoldierTypeCount >= 4)
        {
            if(_NewStageMaker != null)
            {
                _NewStageMaker.OpenWarnningMsg("병사 종류 초과(Max : 4)");
            }    
            return;
        }
        
        GameObject _tempTransform = (GameObject)Instantiate(UserSoldierListPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        StrongholdItemView _tempItemView = _tempTransform.GetComponent<StrongholdItemView>();
        if(_tempItemView == null)
            return;
        
        _tempItemView.UnitBaseIndex = Unit.TableIndex;
        _tempItemView.UnitGrade = Unit.Level;
        _tempItemView.UnitCount = 1;
        _tempItemView.Label_UnitCount.text = "*" + _tempItemView.UnitCount.ToString();        
        _tempItemView.Label_Grade.text = Unit.Level.ToString();    
        SetSpriteImage(ref _tempItemView.Btn_Unit, TableManager.GetSoldierResource(Unit.TableIndex, 1).SpriteName1, TableManager.GetSoldierResource(Unit.TableIndex, 1).AtlasName);
        _tempItemView.Msg_BtnMsg.target = this.gameObject;
        _tempItemView.Msg_BtnMsg.functionName = "DeleteGuardSoldier";
        _tempItemView.OffLock();
        _tempItemView.Obj_RemoveMark.SetActive(false);
        // Unlike base rows, the level here is not padded, so OrderNum 3 at level 7 gives 03_7.
        if(TableManager.GetSoldierProduction(Unit.TableIndex, Unit.Level).OrderNum < 10)
        {
            _tempTransform.transform.name = "0" + TableManager.GetSoldierProduction(Unit.TableIndex, Unit.Level).OrderNum.ToString();
            _tempTransform.transform.name = _tempTransform.transform.name + "_" + Unit.Level.ToString();
        }
        else
        {
            _tempTransform.transform.name = TableManager.GetSoldierProduction(Unit.TableIndex, Unit.Level).OrderNum.ToString();
            _tempTransform.transform.name = _tempTransform.transform.name + "_" + Unit.Level.ToString();
        }
        
        _tempTransform.transform.parent = Grid_UserPlaceSoldierList.gameObject.transform;
        _tempTransform.transform.localPosition = new Vector3(0, 0, 0);
        _tempTransform.transform.localScale = new Vector3(1f, 1f, 1f);
        
        if(_tempTransform.GetComponent<UIPanel>() != null)
            Destroy(_tempTransform.GetComponent<UIPanel>());
        
        List_UserPlaceSoldierViews.Add(_tempItemView);
        // Raised only for new rows, so a merge into an existing row never changes the type count.
        SoldierTypeCount++;
        
        GuardianSoldierPopCountUpdate();
        
        Grid_UserPlaceSoldierList.repositionNow = true;
        Grid_UserPlaceSoldierList.Reposition();
    }
    
    /// <summary>
    /// Same steps as the DefaultUnit overload, but the index and grade come from a clicked base
    /// row. One click adds one soldier: a matching row's count rises, or else a new row with count
    /// 1 is made.
    /// </summary>
    private void AddGuardianSoldierList(StrongholdItemView View)
    {
        if(UserSoldierListPrefab == null)
            return;
        
        bool _bAlreadyHave = false;
        foreach(StrongholdItemView _item in List_UserPlaceSoldierViews)
        {
            if(_item.UnitBaseIndex == View.UnitBaseIndex)
            {
                if(_item.UnitGrade == View.UnitGrade)
                {
                    _item.UnitCount++;
                    _item.Label_UnitCount.text = "*" + _item.UnitCount.ToString();
                    _bAlreadyHave = true; 
                }
            }
        }
        
        if(_bAlreadyHave)
        {
            GuardianSoldierPopCountUpdate();
            return;
        }
        
        if(SoldierTypeCount >= 4)
        {
            if(_NewStageMaker != null)
            {
                _NewStageMaker.OpenWarnningMsg("병사 종류 초과(Max : 4)");
            }    
            return;
        }        
        
        GameObject _tempTransform = (GameObject)Instantiate(UserSoldierListPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        StrongholdItemView _tempItemView = _tempTransform.GetComponent<StrongholdItemView>();
        if(_tempItemView == null)
            return;
        
        _tempItemView.UnitBaseIndex = View.UnitBaseIndex;
        _tempItemView.UnitGrade = View.UnitGrade;
        _tempItemView.UnitCount = 1;
        _tempItemView.Label_UnitCount.text = "*" + _tempItemView.UnitCount.ToString();        
        _tempItemView.Label_Grade.text = View.UnitGrade.ToString();    
        SetSpriteImage(ref _tempItemView.Btn_Unit, TableManager.GetSoldierResource(View.UnitBaseIndex, 1).SpriteName1, TableManager.GetSoldierResource(View.UnitBaseIndex, 1).AtlasName);
        _tempItemView.Msg_BtnMsg.target = this.gameObject;
        _tempItemView.Msg_BtnMsg.functionName = "DeleteGuardSoldier";
        _tempItemView.OffLock();
        _tempItemView.Obj_RemoveMark.SetActive(false);
        if(TableManager.GetSoldierProduction(View.UnitBaseIndex, View.UnitGrade).OrderNum < 10)
        {
            _tempTransform.transform.name = "0" + TableManager.GetSoldierProduction(View.UnitBaseIndex, View.UnitGrade).OrderNum.ToString();
            _tempTransform.transform.name = _tempTransform.transform.name + "_" + View.UnitGrade.ToString();
        }
        else
        {
            _tempTransform.transform.name = TableManager.GetSoldierProduction(View.UnitBaseIndex, View.UnitGrade).OrderNum.ToString();
            _tempTransform.transform.name = _tempTransform.transform.name + "_" + View.UnitGrade.ToString();
        }
        
        _tempTransform.transform.parent = Grid_UserPlaceSoldierList.gameObject.transform;
        _tempTransform.transform.localPosition = new Vector3(0, 0, 0);
        _tempTransform.transform.localScale = new Vector3(1f, 1f, 1f);
        
        if(_tempTransform.GetComponent<UIPanel>() != null)
            Destroy(_tempTransform.GetComponent<UIPanel>());
        
        List_UserPlaceSoldierViews.Add(_tempItemView);
        SoldierTypeCount++;
        
        GuardianSoldierPopCountUpdate();
        
        Grid_UserPlaceSoldierList.repositionNow = true;
        Grid_UserPlaceSoldierList.Reposition();
    }
    
    /// <summary>
    /// Reached from base rows, whose button message names this method. The row view sits on the
    /// button's parent.
    /// </summary>
    private void SelectGuardSoldier(GameObject Btn)
    {
        StrongholdItemView _temp = Btn.transform.parent.gameObject.GetComponent<StrongholdItemView>();
        if(_temp != null)
        {
            AddGuardianSoldierList(_temp);
        }
    }
    
    /// <summary>
    /// Removes one soldier from the row matching the clicked index and grade. A count above 1 drops
    /// by one, for example *3 becomes *2. At 1, the matching grid child is destroyed and the row
    /// leaves the list, with SoldierTypeCount lowered. The outer loop runs backward so removals do
    /// not skip entries.
    /// </summary>
    private void DeleteGuardSoldier(GameObject Btn)
    {
        StrongholdItemView _temp = Btn.transform.parent.gameObject.GetComponent<StrongholdItemView>();
        if(_temp != null)
        {
            if(List_UserPlaceSoldierViews != null)
            {
                for (int i = List_UserPlaceSoldierViews.Count - 1; i >= 0; --i)
                {
                    if(List_UserPlaceSoldierViews[i].UnitBaseIndex == _temp.UnitBaseIndex)
                    {
                        if(List_UserPlaceSoldierViews[i].UnitGrade == _temp.UnitGrade)
                        {
                            if(List_UserPlaceSoldierViews[i].UnitCount > 1)
                            {
                                List_UserPlaceSoldierViews[i].UnitCount--;
                                List_UserPlaceSoldierViews[i].Label_UnitCount.text = "*" + List_UserPlaceSoldierViews[i].UnitCount.ToString();
                            }
                            else
                            {
                                // Destroy takes effect after the frame, so the child count is
                                // stable during this loop.
                                for(int z = 0; z < Grid_UserPlaceSoldierList.transform.childCount; ++z)
                                {
                                    StrongholdItemView _temp1 = Grid_UserPlaceSoldierList.transform.GetChild(z).GetComponent<StrongholdItemView>();
                                    
                                    if(_temp1.UnitBaseIndex == _temp.UnitBaseIndex)
                                    {
                                        if(_temp1.UnitGrade == _temp.UnitGrade)
                                            Destroy(Grid_UserPlaceSoldierList.transform.GetChild(z).gameObject);
                                    }
                                }
                                
                                // This pass matches on the same index and grade as the grid pass,
                                // so a view and its grid row are removed together.
                                for(int y = List_UserPlaceSoldierViews.Count - 1; y >= 0; --y)
                                {
                                    if(List_UserPlaceSoldierViews[y].UnitBaseIndex == _temp.UnitBaseIndex)
                                    {
                                        if(List_UserPlaceSoldierViews[y].UnitGrade == _temp.UnitGrade)
                                        {
                                            List_UserPlaceSoldierViews.Remove(List_UserPlaceSoldierViews[y]);
                                            SoldierTypeCount--;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
                GuardianSoldierPopCountUpdate();
                
                // Destroyed rows stay children until the frame ends. Update lays the grid out
                // again on later frames while the window is open.
                Grid_UserPlaceSoldierList.repositionNow = false;
                Grid_UserPlaceSoldierList.Reposition();
            }
        }
    }
    
    
    /// <summary>
    /// Loads both lists before showing the window. The open flag is set only when the window object
    /// is assigned.
    /// </summary>
    void OpenGuardianSetSoldier()
    {
        SettingGuardianSetSoldier();
        if(Obj_GuardianSetSoldier != null)
        {
            Obj_GuardianSetSoldier.SetActive(true);
            IsGuardianSetSoldier = true;
        }
    }
    
    void CloseGuardianSetSoldier()
    {
        if(Obj_GuardianSetSoldier != null)
        {
            Obj_GuardianSetSoldier.SetActive(false);
            IsGuardianSetSoldier = false;
        }
    }
    
    /// <summary>
    /// Rewrites the selected BunkerBuilding from the placed rows. Its soldier info list and
    /// InsideUnitList are cleared first. Each row then adds one SoldierInfo with its index, level
    /// and count, plus one InsideSoldierPrefab copy per soldier carrying a new DefaultUnit with
    /// that index, that level and grade 0. For example, a row of count 3 adds one info entry and
    /// three objects.
    /// </summary>
    void SaveSetGuardSoldier()
    {
        if(_NewStageMaker != null)
        {
            if(_NewStageMaker.SelectDefaultBuilding != null)
            {
                if(_NewStageMaker.SelectDefaultBuilding is BunkerBuilding)
                {
                    (_NewStageMaker.SelectDefaultBuilding as BunkerBuilding).GuardianHaveSoldierList.elementVector.Clear();
                    (_NewStageMaker.SelectDefaultBuilding as BunkerBuilding).InsideUnitList.Clear();
                    
                    foreach(StrongholdItemView _item in List_UserPlaceSoldierViews)
                    {
                        WD_Struct.SoldierInfo _soldier = new WD_Struct.SoldierInfo();
                        _soldier.m_nUnitIndex = _item.UnitBaseIndex;
                        // The info struct stores the level as a byte and the count as a short.
                        _soldier.m_byLevel = (byte)_item.UnitGrade;
                        _soldier.m_nCount = (short)_item.UnitCount;
                        
                        (_NewStageMaker.SelectDefaultBuilding as BunkerBuilding).GuardianHaveSoldierList.elementVector.Add(_soldier);

						for(int i = 0; i < _soldier.m_nCount; ++i)
						{
	                        GameObject _unitObj = (GameObject)Instantiate(InsideSoldierPrefab, Vector3.zero, Quaternion.identity);
                            _unitObj.AddComponent<DefaultUnit>();
	                        _unitObj.GetComponent<DefaultUnit>().TableIndex = _item.UnitBaseIndex;
	                        _unitObj.GetComponent<DefaultUnit>().Level = _item.UnitGrade;
	                        _unitObj.GetComponent<DefaultUnit>().Grade = 0;
	                        
	                        // Copies go under TempPrefabsParent when one is set, or else stay at
	                        // the scene root. InsideUnitList is what SettingGuardianSetSoldier
	                        // reads back the next time the window opens.
	                        if(TempPrefabsParent != null)
	                            _unitObj.transform.parent = TempPrefabsParent;
	                        
	                        (_NewStageMaker.SelectDefaultBuilding as BunkerBuilding).InsideUnitList.Add(_unitObj);  
						}
                    }
                }
                
                // Runs for any selected building, bunker or not.
                _NewStageMaker.ClearTouch();
            }
        }
        
        // The window closes whether or not anything was saved.
        CloseGuardianSetSoldier();
    }
    
}
