/*
 * Holds the build menu's references for its five categories, Normal, Battle, Product, Deco and
 * Event, each with its own panel object, tab checkbox, draggable camera and new-icon object, plus
 * arrays of scroll views, tab views and viewports and a single item prefab.
 */
using UnityEngine;

public class MenuBuild : MonoBehaviour {

	//스크롤뷰 그리드 객체
	public GameObject[] BuildScrollViews;
	public TapObjectView[] TapControllerViews;
	
	public UIViewport[] UiViewPorts;
	
	public GameObject CategoryNormal;
	public GameObject CategoryBattle;
	public GameObject CategoryProduct;
	public GameObject CategoryDeco;
	public GameObject CategoryEvent;

	public UICheckbox CategoryNormalTap;
	public UICheckbox CategoryBattleTap;
	public UICheckbox CategoryProductTap;
	public UICheckbox CategoryDecoTap;
	public UICheckbox CategoryEventTap;
	
	public UIDraggableCamera DragCamera_Normal;
	public UIDraggableCamera DragCamera_Battle;
	public UIDraggableCamera DragCamera_Product;
	public UIDraggableCamera DragCamera_Deco;
	public UIDraggableCamera DragCamera_Event;
	
	public GameObject BuildItemPrefab;

	public GameObject	Obj_NewIconNormalTap;
	public GameObject	Obj_NewIconBattleTap;
	public GameObject	Obj_NewIconProductTap;
	public GameObject	Obj_NewIconDecoTap;
	public GameObject	Obj_NewIconEventTap;
}
