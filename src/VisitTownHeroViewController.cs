/*
 * Shows another user's heroes. UIOn shows the root, hides the info window, builds one list item
 * per hero from the visited user's data and turns on the menu camera. UIOff hides the root,
 * destroys the items and turns the camera off. Each item's buttons send their messages to this
 * object. OnHeroInfoWindow copies the clicked item's values into the Select fields and opens the
 * info window.
 */
using UnityEngine;
using System;


public class VisitTownHeroViewController : MonoBehaviour {

	public GameObject HeroMenuCamera;
	public GameObject TopParent;


	/// <summary>
	/// Filled by OnHeroInfoWindow from the clicked list item.
	/// </summary>
	private int SelectHeroUnitIndex;	
	private int SelectHeroLevel;
	private int SelectHeroGrade;
	private int SelectHeroSkillUpgrade;
	
	public GameObject HeroListItemPrefab;
	public UIGrid HeroListGrid;


	public GameObject HeroInfo_Window;
	public HeroInfoWindowView _HeroInfoWindowView;

    private Camera mUIMenuCamera;
    private UICamera mUIMenuUICamera;

	void Start() {		
		InitUI();
	}

	void InitUI() {
		if (this.HeroInfo_Window != null) { this.HeroInfo_Window.SetActive(false); }
	}

	public void UIOff() {
		UIState(false);
		DeleteList(HeroListGrid);
		CameraState(false);
	}

	public void UIOn() {
		UIState(true);
		InitUI();
		InitHaveHeroList();
		CameraState(true);
	}

	void UIState(bool IsOn) {
		if (this.TopParent != null) {
			this.TopParent.SetActive(IsOn);
		}
	}
	void CameraState(bool IsOn) {
		SetCameraActive(IsOn);
	}

    /// <summary>
    /// Gets the Camera and UICamera from HeroMenuCamera the first time it is called and keeps them.
    /// After that it only changes enabled when the value differs. If HeroMenuCamera was never set,
    /// nothing is toggled.
    /// </summary>
    public void SetCameraActive(bool bActive)
    {
        if(HeroMenuCamera != null)
        {
            if (mUIMenuCamera == null) mUIMenuCamera = HeroMenuCamera.GetComponent<Camera>();
            if (mUIMenuUICamera == null) mUIMenuUICamera = HeroMenuCamera.GetComponent<UICamera>();
        }
        if (mUIMenuCamera != null && mUIMenuCamera.enabled != bActive)
        {
            mUIMenuCamera.enabled = bActive;
        }
        if (mUIMenuUICamera != null && mUIMenuUICamera.enabled != bActive)
        {
            mUIMenuUICamera.enabled = bActive;
        }
    }



	void LateUpdate() {
		// Lines up the grid every frame, so items added by InitHaveHeroList or removed by
		// DeleteList are laid out without a separate call.
		if (this.HeroListGrid != null) { HeroListGrid.Reposition(); }
	}

	
	
	public void DeleteList(UIGrid ListGrid) {		
		if (ListGrid != null) {
			Transform[] ChildList = new Transform[ListGrid.transform.childCount];
			// Destroy only takes effect at the end of the frame, so childCount stays the same
			// during this loop and every child is reached.
			for (int i = 0; i < ListGrid.transform.childCount; i++) {
				ChildList[i] = ListGrid.transform.GetChild(i);
				Destroy(ChildList[i].gameObject);
			}		
		}				
	}
	
	void InitHaveHeroList() {

		// Items are added without clearing the grid, so the earlier set must already have been
		// removed by UIOff.
		if(UserDataManager.Instance.VisitUser.VisitUserHeroList == null) 
		{
			return;
		}
		
		foreach (WD_Struct.VisitHeroInfo heroInfo in UserDataManager.Instance.VisitUser.VisitUserHeroList.elementVector) {

			// Each hero in elementVector gets one item.
			GameObject newList = Instantiate(HeroListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			HeroListItemView HeroListItemView = newList.GetComponent<HeroListItemView>();

			Int32 UnitIndex = heroInfo.m_nHeroIndex;

			HeroListItemView.UnitIndex = UnitIndex;            
			HeroListItemView.HeroLevel = heroInfo.m_nHeroLevel;
			HeroListItemView.HeroGrade = heroInfo.m_nHeroGrade;
			HeroListItemView.HeroSkillLevel = heroInfo.m_nHeroSlotIndex;

			HeroListItemView.Label_Name.text = TableManager.GetHeroName(UnitIndex);
			HeroListItemView.Label_Level.text  = heroInfo.m_nHeroLevel.ToString();
			HeroListItemView.Label_Grade.text = TownMaster.Instance.ChangeGradeToStar(heroInfo.m_nHeroGrade);

			TownMaster.Instance.SetSpriteImage(ref HeroListItemView.Sprite_UnitImage,  TableManager.GetHeroResource(UnitIndex).SpriteName1 ,TableManager.GetHeroResource(UnitIndex).AtlasName);
			
			// Points both buttons' messages at this controller, so clicks reach it.
			HeroListItemView.InfoBtn.GetComponent<UIButtonMessage>().target = this.gameObject;

			HeroListItemView.UnitBtn.GetComponent<UIButtonMessage>().target = this.gameObject;

			HeroListItemView.SetFree();
			
			
			// Items are named by hero index, so two entries for the same hero get the same name.
			newList.name = heroInfo.m_nHeroIndex.ToString();
			// Setting transform.parent keeps world scale, so the local position and scale are
			// reset afterwards and the grid places the item.
			newList.transform.parent = this.HeroListGrid.transform;
			newList.transform.localPosition = new Vector3(0, 0, 0);
			newList.transform.localScale = new Vector3(1f, 1f, 1f);
			
			
			// Removes any UIPanel copied from the prefab, so the item is drawn by the grid's
			// enclosing panel.
			if (newList.GetComponent<UIPanel>() != null) {
				Destroy(newList.GetComponent<UIPanel>());
			}
		}
	}

	void OffUnitInfoWindow() {
		HeroInfo_Window.SetActive(false);
	}

	void OnHeroInfoWindow(GameObject btn) {
		// The item view sits two levels above the button. If it is not found there, the previous
		// selection is kept, but the window still opens.
		if (btn.transform.parent.transform.parent.GetComponent<HeroListItemView>() != null) {
			SelectHeroUnitIndex = btn.transform.parent.parent.GetComponent<HeroListItemView>().UnitIndex;
			SelectHeroLevel = btn.transform.parent.parent.GetComponent<HeroListItemView>().HeroLevel;
			SelectHeroGrade = btn.transform.parent.parent.GetComponent<HeroListItemView>().HeroGrade;
			SelectHeroSkillUpgrade = btn.transform.parent.transform.parent.transform.GetComponent<HeroListItemView>().HeroSkillLevel;
		}
		HeroInfo_Window.SetActive(true);
	}
}
