using UnityEngine;

/// <summary>
/// Inspector references for the crystal temple production lists, tabs and buff info popup.
/// </summary>
public class MenuCrystalTemple : MonoBehaviour {
	public UIGrid ProductingList;
	public Transform[] ProductingListObjects;	//리스트를 꽉 채워서 표시한다.
	
	/// <summary>
	/// ProductionLists, ProductionList_Grids and Production_Taps line up by index.
	/// </summary>
	public GameObject[] ProductionLists;		//3종류의 그리드를 가진 리스트 객체들.
	public UIGrid[] ProductionList_Grids;		//리스트 객체 중 그리드 객체.

	public UICheckbox[] Production_Taps;
	public GameObject ProductionPrefab;
	public UILabel TotalProductTime;
	
	public GameObject Obj_BuffInfoWindow;
	public UISprite Spr_BuffInfo_Img;		//광물이나 보석.
	public UILabel Label_BuffInfo_Name;		//이름.
	public UILabel Label_BuffInfo_Desc;		//버프 설명.	
}
