/*
 * Holds the widgets of one soldier slot. The detail window sets UnitIndex, which is 99999 for
 * empty padding slots.
 */
using UnityEngine;

public class BattleDetailSoldierListItemView : MonoBehaviour
{
    public int UnitIndex;
    public UISprite Soldier_Image;
    public UILabel Soldier_Grade;
    public UILabel Soldier_Count;
    public UISprite Soldier_LevelIcon;
    public GameObject Obj_Exist;
    public GameObject Obj_NotExist;
}
