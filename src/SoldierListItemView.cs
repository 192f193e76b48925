/*
 * Entry in a soldier list that holds the unit's index, grade and count together with its labels,
 * buttons and drag camera. OnUnit and OffUnit show or hide Obj_UnitOn, but only when it is
 * assigned.
 */
using UnityEngine;

public class SoldierListItemView : MonoBehaviour {

    public int                      UnitIndex;
    public int                      Grade;
    public int                      Count;
    public UILabel                  Unit_Name;
    public UILabel                  Unit_Grade;
    public UILabel                  Unit_Count;
    public UIImageButton            Unit_Btn;       //유닛 업그레이드 버튼
    public UIImageButton            Info_Btn;
    public Transform                Trans_3DParent;
    public GameObject               Obj_3DInst;
    public UIDragCamera             DragCamera;
    public GameObject               Obj_UnitOn;

    public void OnUnit()
    {
        if(Obj_UnitOn != null)
            Obj_UnitOn.SetActive(true);
    }

    public void OffUnit()
    {
        if(Obj_UnitOn != null)
            Obj_UnitOn.SetActive(false);
    }
}
