/*
 * List item for a building upgrade. It shows the current and next level, a 3D model of the
 * building, and a button wired to a caller-supplied target and function name.
 */
using UnityEngine;

public class LevelUpBuildingListItemView : MonoBehaviour
{
    public Transform Trans_3DParent = null;

    public GameObject Obj_3DInst = null;

    public UIDragCamera DragCamera = null;

    public UIButtonMessage ButtonMessage_Building = null;

    public UILabel Label_NowLevel;
    public UILabel Label_NextLevel;

    public int BuildingIndex = -1;

    /// <summary>
    /// The current level is taken as one below the required building's level, with a minimum of 1:
    /// a required level of 3 gives 2, and a level of 1 gives 1. That level's table index is used to
    /// find the entry of this building's base whose required index matches; if none is found (-1),
    /// "Lv0" is shown.
    /// </summary>
    public void SettingView( int BuildingTableIndex, int NeedBuildingIndex, GameObject TargetObj, string FuncName, UIDraggableCamera DraggableCamera )
    {
        BuildingIndex = BuildingTableIndex;

        int currentLevel = TableManager.GetBuildingInfo( NeedBuildingIndex ).BuildingLevel - 1;

        if( currentLevel < 1 )
        {
            currentLevel = 1;
        }

        int currentBuildingIndex = TableManager.GetBuildingTableIndex( TableManager.GetBuildingBaseByTableIndex( NeedBuildingIndex ).BaseBuildingIndex, currentLevel );
        
        int prevLevelIndex = TableManager.GetBuildingTableIndexByNeedIndex( TableManager.GetBuildingBaseByTableIndex( BuildingTableIndex ).BaseBuildingIndex,
            currentBuildingIndex );

        if( prevLevelIndex == -1 )
        {
            Label_NowLevel.text = "Lv0";
        }
        else
        {
            Label_NowLevel.text = "Lv" + TableManager.GetBuildingInfo( prevLevelIndex ).BuildingLevel.ToString();
        }

        Label_NextLevel.text = "Lv" + TableManager.GetBuildingInfo( BuildingTableIndex ).BuildingLevel.ToString();

        ButtonMessage_Building.target = TargetObj;
        ButtonMessage_Building.functionName = FuncName;

        // Any earlier model is destroyed before a new one is created, so repeated calls keep one
        // instance.
        if( Obj_3DInst != null )
        {
            Destroy( Obj_3DInst );
        }

        Obj_3DInst = BuildingManager.Instance.InstantiateBuildingForUI( BuildingTableIndex, false );

        if( Obj_3DInst != null )
		{
			// Scale is read before reparenting and restored afterwards, because Unity keeps the
			// world transform when a parent changes.
			Vector3 OrigSize = Obj_3DInst.transform.localScale;

            NGUITools.SetLayer( Obj_3DInst, LayerMask.NameToLayer( "GUI" ) );
            Obj_3DInst.transform.parent = Trans_3DParent;
            Obj_3DInst.transform.localPosition = new Vector3( 0, 0, 0 );
            Obj_3DInst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;            
            Obj_3DInst.transform.localScale = OrigSize;
        }

        // Hooks the item into the caller's draggable camera, so dragging on the item scrolls the
        // list.
        DragCamera.draggableCamera = DraggableCamera;
    }
}
