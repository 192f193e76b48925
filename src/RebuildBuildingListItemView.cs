/*
 * Holds the widgets for one rebuild-building list entry, plus the parent transform for its 3D
 * building objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class RebuildBuildingListItemView : MonoBehaviour
{
	[HideInInspector]
	public System.Collections.Generic.List<DefaultBuilding>	Obj_Building = new System.Collections.Generic.List<DefaultBuilding>();
	public Transform							Object3D_Parent;
	public UILabel								Label_Level;
	public UILabel								Label_Count;
	public UILabel								Label_Name;
	public UIDragCamera						DragCamera;
	public UISprite							Spr_Lv;

	/// <summary>
	/// Hidden from the inspector, like the building list above.
	/// </summary>
	[HideInInspector]
	public int									TableIndex;
}
