/*
 * Fills the city hall's level-up panel and lists the buildings whose allowed count rises at the
 * next level. SettingUI runs the inherited SettingUIBase and the HP and DP helpers. When a next
 * level exists, SettingUI then calls SettingAddBuildingList, which empties the AddBuildingList
 * grid and adds one AddBuildingListPrefab item per such building. Each item carries the count
 * increase, a 3D preview and a tooltip button, and the grid is re-laid out at the end. UpdateUI
 * forwards only to UpdateUIBase.
 */
using UnityEngine;
using System.Text;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_CityHall : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;

    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public UIGrid AddBuildingList;
    public GameObject AddBuildingListPrefab;
    public UIDraggableCamera DragCamera;

    #region <Override>

    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );

        // The list is skipped when the building or its table row is null, or when
        // NextBuilding_Index is -1, meaning there is no further level.
        if ( thisDefaultBuilding != null && TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ) != null ) {
            int NextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;

            if ( NextBuildingIndex != -1 ) {
                SettingAddBuildingList( NextBuildingIndex );
            }
        }
    }

    public void SettingAddBuildingList ( int NextBuildingIndex ) {

        if ( AddBuildingList != null ) {

            ClearAddBuildingList();

            int newLevel = TableManager.GetBuildingInfo( NextBuildingIndex ).BuildingLevel;

            // Levels 1 and below return with the grid left empty, since newLevel - 2 would index
            // before the start of CH_BuildCounts.
            if ( newLevel <= 1 ) {
                return;
            }

            foreach ( WD_Building.BuildingBase.Values buildingBaseInfo in WD_Building.BuildingBase.list ) {
                // Base buildings with OrderNum -1 are never listed.
                if ( TableManager.GetBuildingBase( buildingBaseInfo.BaseBuildingIndex ).OrderNum == -1 ) {
                    continue;
                }
                // CH_BuildCounts is indexed by level - 1. For newLevel 3 and counts {1, 1, 3},
                // entries 2 and 1 differ, so diffCount is 3 - 1 = 2 and the item shows "*2".
                // Buildings whose count is unchanged get no item.
                if ( buildingBaseInfo.CH_BuildCounts[newLevel - 1] != buildingBaseInfo.CH_BuildCounts[newLevel - 2] ) {
                    // The item and its preview use the base building's level-1 table index; -1
                    // means no such row, and the building is skipped.
                    int thisBuildingIndex = TableManager.GetBuildingTableIndex( buildingBaseInfo.BaseBuildingIndex, 1 );

                    if ( thisBuildingIndex == -1 ) { continue; }

                    int diffCount = buildingBaseInfo.CH_BuildCounts[newLevel - 1] - buildingBaseInfo.CH_BuildCounts[newLevel - 2];

                    GameObject createInst = GameObject.Instantiate( AddBuildingListPrefab, new Vector3( 0f, 0f, 0f ), Quaternion.identity ) as GameObject;
                    AddBuildingListItemView buildingView = createInst.GetComponent<AddBuildingListItemView>();

					buildingView.BuildingCount.text = "*" + diffCount.ToString();
					
					buildingView.BuildingIndex = thisBuildingIndex;
					
					// Pressing the button sends ShowBuildingInfoTooltip to the level-up window
					// view.
					buildingView.ButtonMessage_Building.target = TownMaster.Instance.TownMainView._BuildingLevelUpWindowView.gameObject;
					buildingView.ButtonMessage_Building.functionName = "ShowBuildingInfoTooltip";
					
					
					// Any preview already on the fresh instance is destroyed before a new one is
					// built.
					if( buildingView.Obj_3DInst != null)
						GameObject.Destroy( buildingView.Obj_3DInst);
					
                    buildingView.Obj_3DInst = BuildingManager.Instance.InstantiateBuildingForUI( thisBuildingIndex, false);
					if( buildingView.Obj_3DInst)
					{

						// Setting transform.parent keeps the world scale, which changes
						// localScale. The model's own localScale is therefore saved here and
						// restored after parenting.
						Vector3 vecScaleTemp = buildingView.Obj_3DInst.transform.localScale;
						// NGUITools.SetLayer puts the model and its children on the GUI layer, so
						// the UI camera draws the preview.
						NGUITools.SetLayer( buildingView.Obj_3DInst, LayerMask.NameToLayer( "GUI" ) );
						buildingView.Obj_3DInst.transform.parent = buildingView.Trans_3DParent;
						buildingView.Obj_3DInst.transform.localPosition = new Vector3(0f,0f,0f);
						buildingView.Obj_3DInst.transform.localEulerAngles = TownMaster.Instance.BuildingUIAngleTypeB;
						buildingView.Obj_3DInst.transform.localScale = vecScaleTemp;
					}
					
					// Linking the item to DragCamera lets a drag that starts on the item scroll
					// the list.
					buildingView.DragCamera.draggableCamera = DragCamera;

                    // OrderNum is padded to two digits so names sort in numeric order: 5 gives
                    // "05", which sorts before "14".
                    if (TableManager.GetBuildingBase( buildingBaseInfo.BaseBuildingIndex ).OrderNum < 10) {
                        StringBuilder tempSb = new StringBuilder();
                        tempSb.Append("0");
                        tempSb.Append( TableManager.GetBuildingBase( buildingBaseInfo.BaseBuildingIndex ).OrderNum.ToString());

                        createInst.transform.name = tempSb.ToString();
                    } else {
                        createInst.name = TableManager.GetBuildingBase( buildingBaseInfo.BaseBuildingIndex ).OrderNum.ToString();
                    }

                    createInst.transform.parent = AddBuildingList.transform;
                    createInst.transform.localPosition = new Vector3( 0f, 0f, 0f );
                    createInst.transform.localScale = new Vector3( 1f, 1f, 1f );

                    if ( createInst.GetComponent<UIPanel>() != null ) {
                        GameObject.Destroy( createInst.GetComponent<UIPanel>() );
                    }
                }

            }

            AddBuildingList.GetComponent<UIGrid>().repositionNow = true;
            AddBuildingList.GetComponent<UIGrid>().Reposition();
        }
    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {

        UpdateUIBase( thisDefaultBuilding );
    }

    #endregion

    

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children keep their indices while the
    /// loop walks them.
    /// </summary>
    public void ClearAddBuildingList () {

        Transform[] items = new Transform[AddBuildingList.transform.childCount];

        for ( int i=0; i < AddBuildingList.transform.childCount; ++i ) {

            items[i] = AddBuildingList.transform.GetChild( i );
            GameObject.Destroy( items[i].gameObject );
        }

        AddBuildingList.GetComponent<UIGrid>().repositionNow = true;
        AddBuildingList.GetComponent<UIGrid>().Reposition();
    }
}
