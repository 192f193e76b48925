/*
 * Holds the altar menu's references: three tab objects and tab checkboxes, the placed hero view,
 * the hero list panel, grid and prefab, a reset button, a 3D node, and sort tabs with their arrow
 * sprites.
 */
using UnityEngine;

public class MenuAltar : MonoBehaviour {
	public UILabel Label_SetBtn;
	public GameObject Tab_1;
	public GameObject Tab_2;
	public GameObject Tab_3;
	
	public AltarHeroListItemView PlacedAltarHero;

	public Transform DraggablePanel_HeroList;
	public UIGrid Grid_HeroList;
	public GameObject Prefab_HeroInfo;
	public GameObject Btn_Reset;
	public Transform Node_3DObject;
	
	public GameObject Obj_NoHeroMark;
	public GameObject Effect_Obj;
	
	public UICheckbox[] Taps;
	public TapObjectView[] TapControllerViews;
	public UICheckbox Tap_SortClass;
	public UICheckbox Tap_SortLevel;
	
	public UISprite SortClassArrow;
	public UISprite SortLevelArrow;	
}
