/*
 * Holds the attendance menu's references: list item prefab and grid, a remaining label, reward
 * effect, image and name.
 */
using UnityEngine;

public class MenuAttendance : MonoBehaviour {
	
	public GameObject Prefab_AttendanceListItem;
	public UIGrid Grid_AttendanceList;
	public UILabel Label_RegularlyRemain;
	public GameObject Obj_GetRewardEffect;
	
	public UISprite Spr_RewardImg;
	public UILabel Label_RewardName;
}
