/*
 * Builds the soldier overview screen: a grid of every soldier at the user's current refinement
 * level, each with a 3D model, plus three special team slots and three navigation buttons. UIOn
 * builds the list and the team slots, sets IsViewing, and then styles the navigation buttons from
 * town building state. UIOff clears IsViewing and destroys the grid items, so the next UIOn
 * rebuilds them without duplicates. While IsViewing is set, LateUpdate repositions the grid every
 * frame. Item buttons send their messages back to this object, which opens the hero info window
 * for the chosen soldier.
 */
using UnityEngine;
using AsyncProtocol;


public class SoldierViewController : GameViewController {
	#region Singleton
    public UICamera ViewCamera;
	public GameObject TopParent;
	
	/// <summary>
	/// Last soldier chosen for the info window; it is kept when a click comes from a button with no
	/// item view above it.
	/// </summary>
	int SelectUnitIndex = 0;
	int SelectUnitGrade = 0;
	
	public HeroInfoWindowView _HeroInfoWindowView;
	
	public GameObject SoldierListItemPrefab;
	public UIGrid SoldierListGrid;
	
	public UILabel Label_NowSoldierCount;
	public UILabel Label_MaxSoldierCount;
	
	public UIDraggableCamera DragCamera_Soldier;

	
    public Shader HaveUnitShader;
	public Shader NotHaveUnitShader;
    /// <summary>
    /// Passed to UnitManager.InstantiateUnitForUI for each list model.
    /// </summary>
    public float Unit3DSizeFix = 180f;
	/// <summary>
	/// Local Euler angles given to every list model after it is parented.
	/// </summary>
	public Vector3 UnitRotation = new Vector3(5f, 12f, 0f);
	
	public UIImageButton ImageButton_GoToBlackSmith;
	public UISprite Image_GoToBlackSmith;
	
	public UIImageButton ImageButton_GoToBarrack;
	public UISprite Image_GoToBarrack;
	
	public UIImageButton ImageButton_GoToSpecialTeam;
	public UISprite Image_GoToSpecialTeam;
	
	public UISprite Spr_Team1_SoldierImg;
	public UISprite Spr_Team1_SoldierFrame;
	public UISprite Spr_Team1_SoldierBG;
	public UISprite Spr_Team1_SoldierShip;
	public UILabel Label_Team1_SoldierCount;
	public GameObject Obj_Team1_Lock;
	
	public UISprite Spr_Team2_SoldierImg;
	public UISprite Spr_Team2_SoldierFrame;
	public UISprite Spr_Team2_SoldierBG;
	public UISprite Spr_Team2_SoldierShip;
	public UILabel Label_Team2_SoldierCount;
	public GameObject Obj_Team2_Lock;
	
	public UISprite Spr_Team3_SoldierImg;
	public UISprite Spr_Team3_SoldierFrame;
	public UISprite Spr_Team3_SoldierBG;
	public UISprite Spr_Team3_SoldierShip;
	public UILabel Label_Team3_SoldierCount;
	public GameObject Obj_Team3_Lock;
	
	#endregion
	
	#region UnityBaseEvent
	void Start() {
		// Replaces whatever shaders were assigned in the Inspector; Shader.Find returns null when
		// no shader of that name is available in the build.
		HaveUnitShader = Shader.Find("Custom/Unit/3DCharacter_ForUI");
		NotHaveUnitShader = Shader.Find("Custom/Etc/Grayscale Effect");
	}
	#endregion
	
	#region Init
	private void InitUI() {
		
	}
	#endregion
	
	#region UIViewControl
	// UI OFF
	public override void UIOff() {
		UIState(false);
		// Clearing IsViewing stops LateUpdate from repositioning a grid whose children are being
		// destroyed.
		IsViewing = false;
    	DeleteList(SoldierListGrid);
        CameraState(false);
        OffBaseMenu(false);
    }
	
	
	// 1. UI On
	// 2. Camera On
	public override void UIOn() {
		UIState(true);
        this.BaseInitUSerDataSetting();
        this.SetBaseMenuBuildingName(TableManager.GetETCString(350001334, eRegionCode.NONE));
        OnBaseMenu(true);
		InitUI();
    	// The list is rebuilt from scratch on each open, because UIOff destroys the previous
    	// items.
    	InitHaveSoldierList();
		SettingSpecialTeamInfo();
	
		IsViewing = true;
		CameraState(true);
		
		// Every navigation button starts as Button26, and the checks below switch some of them to
		// Button03. Any one condition is enough to switch a button, and none of the later checks
		// switches it back.
		ImageButton_GoToBlackSmith.normalSprite = "Button26";
		ImageButton_GoToBlackSmith.hoverSprite = "Button26";	
		ImageButton_GoToBlackSmith.pressedSprite = "Button26";
		ImageButton_GoToBlackSmith.disabledSprite = "Button26";
		Image_GoToBlackSmith.spriteName = "Button26";
		
		ImageButton_GoToBarrack.normalSprite = "Button26";
		ImageButton_GoToBarrack.hoverSprite = "Button26";	
		ImageButton_GoToBarrack.pressedSprite = "Button26";
		ImageButton_GoToBarrack.disabledSprite = "Button26";
		Image_GoToBarrack.spriteName = "Button26";
		
		ImageButton_GoToSpecialTeam.normalSprite = "Button26";
		ImageButton_GoToSpecialTeam.hoverSprite = "Button26";	
		ImageButton_GoToSpecialTeam.pressedSprite = "Button26";
		ImageButton_GoToSpecialTeam.disabledSprite = "Button26";
		Image_GoToSpecialTeam.spriteName = "Button26";
		
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL, false) == false)
		{
			ImageButton_GoToSpecialTeam.normalSprite = "Button03";
			ImageButton_GoToSpecialTeam.hoverSprite = "Button03";	
			ImageButton_GoToSpecialTeam.pressedSprite = "Button03";
			ImageButton_GoToSpecialTeam.disabledSprite = "Button03";
			Image_GoToSpecialTeam.spriteName = "Button03";
		}
		
		if(TownMaster.Instance.IsExistBlackSmithMyTown() == false)
		{
			ImageButton_GoToBlackSmith.normalSprite = "Button03";
			ImageButton_GoToBlackSmith.hoverSprite = "Button03";	
			ImageButton_GoToBlackSmith.pressedSprite = "Button03";
			ImageButton_GoToBlackSmith.disabledSprite = "Button03";
			Image_GoToBlackSmith.spriteName = "Button03";
		}
		
		// The blacksmith button gets Button03 when the building is missing or is still being built
		// or upgraded; the earlier IsExistBlackSmithMyTown check and this else branch both cover
		// the missing case.
		if(TownMaster.Instance.GetBlackSmithBuildingScriptMyTown() != null)
		{
			if(TownMaster.Instance.GetBlackSmithBuildingScriptMyTown().BuildingState == WD_Define.BUILDING_STATE.BS_BUILD 
			|| TownMaster.Instance.GetBlackSmithBuildingScriptMyTown().BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
			{
				ImageButton_GoToBlackSmith.normalSprite = "Button03";
				ImageButton_GoToBlackSmith.hoverSprite = "Button03";	
				ImageButton_GoToBlackSmith.pressedSprite = "Button03";
				ImageButton_GoToBlackSmith.disabledSprite = "Button03";
				Image_GoToBlackSmith.spriteName = "Button03";
			}
		}
		else
		{
			ImageButton_GoToBlackSmith.normalSprite = "Button03";
			ImageButton_GoToBlackSmith.hoverSprite = "Button03";	
			ImageButton_GoToBlackSmith.pressedSprite = "Button03";
			ImageButton_GoToBlackSmith.disabledSprite = "Button03";
			Image_GoToBlackSmith.spriteName = "Button03";
		}
		
		if(TownMaster.Instance._BuildController.MyBarrackBuildingScripts.Count <= 0)
		{
			ImageButton_GoToBarrack.normalSprite = "Button03";
			ImageButton_GoToBarrack.hoverSprite = "Button03";	
			ImageButton_GoToBarrack.pressedSprite = "Button03";
			ImageButton_GoToBarrack.disabledSprite = "Button03";
			Image_GoToBarrack.spriteName = "Button03";
		}
		
		// Each flag is true only when barrack index 1, 2 or 3 exists and is neither being built
		// nor upgraded; a missing barrack leaves its flag false.
		bool bBarracksState1 = false;
		bool bBarracksState2 = false;
		bool bBarracksState3 = false;
		if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(3) != null)
		{
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(3).BuildingState == WD_Define.BUILDING_STATE.BS_BUILD 
			|| TownMaster.Instance.GetBarrackBuildingScriptForIndex(3).BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
			{
				bBarracksState3 = false;
			}
			else
			{
				bBarracksState3 = true;
			}
		}
		
		if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(2) != null)
		{
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(2).BuildingState == WD_Define.BUILDING_STATE.BS_BUILD 
			|| TownMaster.Instance.GetBarrackBuildingScriptForIndex(2).BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
			{
				bBarracksState2 = false;
			}
			else
			{
				bBarracksState2 = true;
			}			
		}
		
		if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(1) != null)
		{
			if(TownMaster.Instance.GetBarrackBuildingScriptForIndex(1).BuildingState == WD_Define.BUILDING_STATE.BS_BUILD 
			|| TownMaster.Instance.GetBarrackBuildingScriptForIndex(1).BuildingState == WD_Define.BUILDING_STATE.BS_UPGRADE)
			{
				bBarracksState1 = false;
			}
			else
			{
				bBarracksState1 = true;
			}
		}
		
		// The barrack button keeps Button26 if at least one barrack is usable. For example,
		// barrack 1 upgrading, barrack 2 missing and barrack 3 idle give false, false, true, so
		// the button is not changed.
		if(bBarracksState1 == false && bBarracksState2 == false && bBarracksState3 == false)
		{
			ImageButton_GoToBarrack.normalSprite = "Button03";
			ImageButton_GoToBarrack.hoverSprite = "Button03";	
			ImageButton_GoToBarrack.pressedSprite = "Button03";
			ImageButton_GoToBarrack.disabledSprite = "Button03";
			Image_GoToBarrack.spriteName = "Button03";
		}
		
		
    }
	#endregion
	#region UIScrollControl
	void LateUpdate() {
		// Repositioning every frame lays out items added since the last frame, including those
		// instantiated during UIOn.
		if(IsViewing) {
			if(SoldierListGrid != null)
				SoldierListGrid.Reposition();
		}
	}
	private void UIState(bool IsOn) {
		if(TopParent != null)
			TopParent.SetActive(IsOn);
	}
    private void CameraState(bool IsOn) {
        SetCameraActive(IsOn);
    }
    protected override GameObject GetUICamera() {
        if(ViewCamera == null)
            return null;
        return ViewCamera.gameObject;
    }
	#endregion
	
	#region TileListControl
	/// <summary>
	/// Object.Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
	/// stable while the loop walks every child.
	/// </summary>
	public void DeleteList(UIGrid ListGrid) {
        if(ListGrid != null) {
            for(int i = 0;i < ListGrid.transform.childCount;i++) {
                var t = ListGrid.transform;
                Transform[] InactiveAllChild = new Transform[t.childCount];
                InactiveAllChild[i] = t.GetChild(i);
                Destroy(InactiveAllChild[i].gameObject);
            }
        }
    }
	
	private void InitHaveSoldierList() {
		// Without the user's soldier list nothing is built, and the population labels keep their
		// previous text.
		if(UserDataManager.Instance.MySoldierList == null)
			return;
		
		int MyTotalHavingSoldier = 0;
		// Walks every soldier table row. The filters below keep only the row whose level equals
		// the user's refinement level for that soldier, and drop soldiers with no level-1
		// production entry or a negative OrderNum.
		foreach(TBL.WD_Soldier.SoldierBase.Values item in TBL.WD_Soldier.SoldierBase.list)
		{
            var TableSoldierProduction = TableManager.GetSoldierProduction(item.SoldierIndex, 1);
            if(TableSoldierProduction == null)
            {
                continue;
            }

            if(TableSoldierProduction.OrderNum < 0)
				continue;
			if(item.Level != UserDataManager.Instance.GetSoldierRefinementLevel(item.SoldierIndex))
				continue;
			// Soldier index 20000901 is listed only when the SDK config flag soldierguardian_yn is
			// true.
			if(SolriTroSDKManager.Instance.Conf.soldierguardian_yn == false && item.SoldierIndex == 20000901) continue;
			
			// 인스턴스화
			GameObject obj = Instantiate(SoldierListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

			// 컴포넌트
			SoldierListItemView item_view = obj.GetComponent<SoldierListItemView>();
			
			int item_soldierIndex = item.SoldierIndex;
			int item_refinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(item_soldierIndex);
			
			// This count sets the label, the model's shader and whether OnUnit or OffUnit is
			// called below.
			int item_count = UserDataManager.Instance.GetSoldierCount(item_soldierIndex, true);
			MyTotalHavingSoldier += item_count;
			
			// 값 입력
			item_view.UnitIndex = item_soldierIndex;
			item_view.Grade = item_refinementLevel;
			item_view.Count = item_count;
			item_view.Unit_Name.text = TableManager.GetSoldierName(item_soldierIndex, 1);
			item_view.Unit_Grade.text = item_refinementLevel.ToString();
			// A count of 3 shows "*3"; a count of zero hides the label instead of showing "*0".
			if(item_count > 0) {
				item_view.Unit_Count.gameObject.SetActive(true);
				item_view.Unit_Count.text = "*" + item_count.ToString();
			}
			else {
				item_view.Unit_Count.gameObject.SetActive(false);
			}
			
			
			//AutoIndex를 통해 3D 프리팹을 불러온다.
			int Item_AutoIndex = TableManager.GetSoldierAutoIndex(item_soldierIndex, item_refinementLevel);
			
			// 레벨도 넣어줌
			item_view.Obj_3DInst = UnitManager.Instance.InstantiateUnitForUI(item_soldierIndex, this.Unit3DSizeFix,  true, true, true, false, item.Level );
				
			// UI에서 유닛 컬러를 변경해야 되기 때문에 renderer를 건드린다.
			if(item_view.Obj_3DInst != null ) {
				// GetComponentsInChildren includes the model root itself and, by default, only
				// active children, so renderers on inactive children are left untouched.
				Transform[] UnitAllChild = item_view.Obj_3DInst.GetComponentsInChildren<Transform>();
				//해당 유닛에 속해있는 렌더링 객체를 HaveUnitShader로 변경한다.
				foreach(Transform UnitChild in UnitAllChild) {
					Renderer[] UnitRenderer = UnitChild.GetComponents<Renderer>();
					foreach(Renderer Unit_Render in UnitRenderer) {
						//보유한 숫자만큼 렌더링이 활성화된 상태라면 HaveUnitShader로 Material 제어
						if(item_count > 0) {
							// When owned, a renderer whose shader name matches NotHaveUnitShader
							// is switched to HaveUnitShader and any other renderer is enabled.
							// When not owned, one matching HaveUnitShader is switched to
							// NotHaveUnitShader and any other is disabled.
							if(Unit_Render.material.shader.name.CompareTo(NotHaveUnitShader.name) == 0) Unit_Render.material.shader = HaveUnitShader;
							else Unit_Render.enabled = true;
							// Called once per renderer, not once per item, so a model with several
							// renderers calls it several times.
							item_view.OnUnit();
						}
						else {
							if(Unit_Render.material.shader.name.CompareTo(HaveUnitShader.name) == 0) Unit_Render.material.shader = NotHaveUnitShader;
							else Unit_Render.enabled = false;
							item_view.OffUnit();
						}
					}
				}
				// Moved to the GUI layer recursively, then parented under the item's 3D anchor
				// with a zero local position and UnitRotation.
				NGUITools.SetLayer(item_view.Obj_3DInst, LayerMask.NameToLayer("GUI"));
				item_view.Obj_3DInst.transform.parent = item_view.Trans_3DParent;
				item_view.Obj_3DInst.transform.localPosition = new Vector3(0f, 0f, 0f);
				item_view.Obj_3DInst.transform.localEulerAngles = UnitRotation;
			}
			
			// UIButtonMessage sends its message to this object. SendMessage can reach private
			// methods, so a private handler such as OnUnitInfoWindow can receive the click.
			item_view.Info_Btn.GetComponent<UIButtonMessage>().target = this.gameObject;
			item_view.Unit_Btn.GetComponent<UIButtonMessage>().target = this.gameObject;
			
			// Item names are the OrderNum at the user's level padded to two digits, so 7 becomes
			// "07" and 12 stays "12", and name order matches numeric order below 100.
			int MyRefinementLevel = UserDataManager.Instance.GetSoldierRefinementLevel(item.SoldierIndex);
			// 이름 정해주기
			if(TableManager.GetSoldierProduction(item.SoldierIndex, MyRefinementLevel).OrderNum < 10) {
				obj.name = "0" + TableManager.GetSoldierProduction(item.SoldierIndex, MyRefinementLevel).OrderNum.ToString();
			}
			else {
				obj.name = TableManager.GetSoldierProduction(item.SoldierIndex, MyRefinementLevel).OrderNum.ToString();
			}
			
			// 부모 붙여주기
			obj.transform.parent = this.SoldierListGrid.transform;
			// Position and scale are reset after parenting, so the grid alone decides where the
			// item sits.
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			
			if(obj.GetComponent<UIPanel>() != null)
				Destroy(obj.GetComponent<UIPanel>());
		}
		// The header shows the town's current and limit population from TownMaster, not a sum of
		// the counts above.
		this.Label_NowSoldierCount.text = TownMaster.Instance.GetNowPopulation().ToString();
		this.Label_MaxSoldierCount.text = TownMaster.Instance.GetNowLimitPopulationDefaultBuilding().ToString();
    }
    private void UpdateHaveSoldierList() {
		
		
    }
	#endregion

	#region SoldierWindowControl
	private void OnUnitInfoWindow(GameObject btn) {
		// Expects the clicked button to sit two levels below the item view; if none is found, the
		// previous selection is shown again.
		if(btn.transform.parent.parent.GetComponent<SoldierListItemView>() != null) {
			SelectUnitIndex = btn.transform.parent.parent.GetComponent<SoldierListItemView>().UnitIndex;
			SelectUnitGrade = btn.transform.parent.parent.GetComponent<SoldierListItemView>().Grade;
		}
		// The window is opened before it is filled with the selected soldier's index and grade.
		_HeroInfoWindowView.Open();
		_HeroInfoWindowView.SettingSoldierInfoWindow(SelectUnitIndex, SelectUnitGrade);
	}
	#endregion

	#region DefaultTeam
	/// <summary>
	/// Slots 0, 1 and 2 map to teams 1, 2 and 3. A locked slot hides its image and count, turns its
	/// frame, background and ship sprites gray and shows the lock. An unlocked slot is filled by
	/// SettingSpecialTeam and restored to white.
	/// </summary>
	public void SettingSpecialTeamInfo() {
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_1_LOCKOFF_LEVEL, false) == false)
		{
			Spr_Team1_SoldierImg.gameObject.SetActive(false);
			Spr_Team1_SoldierFrame.color = Color.gray;
			Spr_Team1_SoldierBG.color = Color.gray;
			Spr_Team1_SoldierShip.color = Color.gray;
			Label_Team1_SoldierCount.gameObject.SetActive(false);
			Obj_Team1_Lock.SetActive(true);
		}
		else
		{
			SettingSpecialTeam(0);
			Spr_Team1_SoldierImg.gameObject.SetActive(true);
			Spr_Team1_SoldierFrame.color = Color.white;
			Spr_Team1_SoldierBG.color = Color.white;
			Spr_Team1_SoldierShip.color = Color.white;
			Label_Team1_SoldierCount.gameObject.SetActive(true);
			Obj_Team1_Lock.SetActive(false);
		}
		
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_2_LOCKOFF_LEVEL, false) == false)
		{
			Spr_Team2_SoldierImg.gameObject.SetActive(false);
			Spr_Team2_SoldierFrame.color = Color.gray;
			Spr_Team2_SoldierBG.color = Color.gray;
			Spr_Team2_SoldierShip.color = Color.gray;
			Label_Team2_SoldierCount.gameObject.SetActive(false);
			Obj_Team2_Lock.SetActive(true);
		}
		else
		{
			SettingSpecialTeam(1);
			Spr_Team2_SoldierImg.gameObject.SetActive(true);
			Spr_Team2_SoldierFrame.color = Color.white;
			Spr_Team2_SoldierBG.color = Color.white;
			Spr_Team2_SoldierShip.color = Color.white;
			Label_Team2_SoldierCount.gameObject.SetActive(true);
			Obj_Team2_Lock.SetActive(false);
		}
		
		if(TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_3_LOCKOFF_LEVEL, false) == false)
		{
			Spr_Team3_SoldierImg.gameObject.SetActive(false);
			Spr_Team3_SoldierFrame.color = Color.gray;
			Spr_Team3_SoldierBG.color = Color.gray;
			Spr_Team3_SoldierShip.color = Color.gray;
			Label_Team3_SoldierCount.gameObject.SetActive(false);
			Obj_Team3_Lock.SetActive(true);
		}
		else
		{
			SettingSpecialTeam(2);
			Spr_Team3_SoldierImg.gameObject.SetActive(true);
			Spr_Team3_SoldierFrame.color = Color.white;
			Spr_Team3_SoldierBG.color = Color.white;
			Spr_Team3_SoldierShip.color = Color.white;
			Label_Team3_SoldierCount.gameObject.SetActive(true);
			Obj_Team3_Lock.SetActive(false);
		}
	}
	
	public void SettingSpecialTeam(int iTeamIndex)
	{
        // A null team entry returns early, leaving that slot's sprite and count label from the
        // last fill.
        RuntimeSoldierInfo soldierInfo = UserDataManager.Instance.GetTeamSoldierByIndex(iTeamIndex);
		if(soldierInfo == null)
			return;
		// Indexes other than 0 to 2 fall through the switch and change nothing.
		switch(iTeamIndex)
		{
			case 0:
				// The sprite comes from the soldier's level-1 resource only when both the index
				// and the count are positive; otherwise the sprite name is set to a fixed string.
				if(soldierInfo.UnitIndex > 0 && soldierInfo.UnitCount > 0)
                    TownMaster.Instance.SetSpriteImage(ref Spr_Team1_SoldierImg, TableManager.GetSoldierResource (soldierInfo.UnitIndex, 1 ).SpriteName1, TableManager.GetSoldierResource (soldierInfo.UnitIndex, 1 ).AtlasName );
				else
					Spr_Team1_SoldierImg.spriteName = "00000000";
				// The count label is written in both cases, so a zero count shows "*0".
				Label_Team1_SoldierCount.text = "*" + soldierInfo.UnitCount.ToString();
			break;
			
			case 1:
				if(soldierInfo.UnitIndex > 0 && soldierInfo.UnitCount > 0)
                    TownMaster.Instance.SetSpriteImage(ref Spr_Team2_SoldierImg, TableManager.GetSoldierResource(soldierInfo.UnitIndex, 1).SpriteName1, TableManager.GetSoldierResource(soldierInfo.UnitIndex, 1).AtlasName);
				else
					Spr_Team2_SoldierImg.spriteName = "00000000";
				Label_Team2_SoldierCount.text = "*" + soldierInfo.UnitCount.ToString();
			break;
			
			case 2:
				if(soldierInfo.UnitIndex > 0 && soldierInfo.UnitCount > 0)
                    TownMaster.Instance.SetSpriteImage(ref Spr_Team3_SoldierImg, TableManager.GetSoldierResource(soldierInfo.UnitIndex, 1).SpriteName1, TableManager.GetSoldierResource(soldierInfo.UnitIndex, 1).AtlasName);
				else
					Spr_Team3_SoldierImg.spriteName = "00000000";
				Label_Team3_SoldierCount.text = "*" + soldierInfo.UnitCount.ToString();
			break;
			
		
		}
	}
	#endregion
}
