/*
 * Fills the blacksmith's level-up panel and lists the soldiers that the next level unlocks.
 * SettingUI runs the inherited SettingUIBase, then the HP and DP helpers, then CheckAddSoldier.
 * CheckAddSoldier empties the AddSoldierList grid through ClearAddSoldierList. It then
 * instantiates one AddSoldierListPrefab item under the grid for each soldier whose required
 * blacksmith level equals the next level. UpdateUI forwards only to UpdateUIBase.
 */
using UnityEngine;
using System.Text;
using NGUI_;
using TBL;
using WD_Define;

[System.Serializable]
public class UpgradeUI_BlackSmith : BuildingUpgradeUI{

    public UILabel Label_BuildingLevelUp_Now_HP;
    public UILabel Label_BuildingLevelUp_Next_HP;
    public UILabel Label_BuildingLevelUp_Now_DP;
    public UILabel Label_BuildingLevelUp_Next_DP;

    public GameObject Obj_NewSoldier;
    public UISprite Spr_NewSoldierImg;

    public UIGrid AddSoldierList;
    public GameObject AddSoldierListPrefab;

    #region <Override>
    public void SettingUI ( DefaultBuilding thisDefaultBuilding ) {

        SettingUIBase( thisDefaultBuilding );

        SettingUI_HP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP );
        SettingUI_DP( thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP );

        CheckAddSoldier( thisDefaultBuilding );
    }

    public void UpdateUI ( DefaultBuilding thisDefaultBuilding ) {

        UpdateUIBase( thisDefaultBuilding );

    }
	
	 public void ClearAddSoldierList()
    {

        // GameObject.Destroy defers removal to the end of the frame. So childCount and GetChild(i)
        // stay unchanged while this loop runs, and every child is reached.
        Transform[] items = new Transform[AddSoldierList.transform.childCount];

        for (int i = 0; i < AddSoldierList.transform.childCount; ++i)
        {

            items[i] = AddSoldierList.transform.GetChild(i);
            GameObject.Destroy(items[i].gameObject);

        }

        AddSoldierList.repositionNow = true;
        AddSoldierList.Reposition();
    }

    #endregion

    public void CheckAddSoldier ( DefaultBuilding thisDefaultBuilding ) {

        ClearAddSoldierList();

        // NextBuilding_Index is -1 when the blacksmith has no further level; then no soldiers are
        // listed and the new-soldier marker is hidden.
        int nextBuildingIndex = TableManager.GetBuildingInfo( thisDefaultBuilding.TableIndex ).NextBuilding_Index;

        if ( nextBuildingIndex == -1 ) {

            if ( Obj_NewSoldier != null ) {
                Obj_NewSoldier.SetActive( false );
            }

        } else {

            WD_Building.BuildingInfo.Values newBuildingInfo = TableManager.GetBuildingInfo( nextBuildingIndex );
            // If the next level's row is missing, the method stops with the grid already emptied
            // and Obj_NewSoldier left as it was.
            if ( newBuildingInfo == null ) { return; }

            // Hidden first and shown again only when the loop below finds at least one soldier for
            // the next level.
            Obj_NewSoldier.SetActive( false );

            foreach ( WD_Soldier.SoldierBase.Values soldierData in WD_Soldier.SoldierBase.list ) {

                // Only each soldier's level-1 production row is used; soldiers with no such row or
                // with a negative OrderNum are left out.
                WD_Soldier.SoldierProduction.Values productionUnit = TableManager.GetSoldierProduction( soldierData.SoldierIndex, 1 );
                if ( productionUnit == null ) { continue; }
                if ( productionUnit.OrderNum < 0 ) { continue; }

                // Soldier index 20000901 is listed only when the SDK config flag
                // soldierguardian_yn is true.
                if ( !SolriTroSDKManager.Instance.Conf.soldierguardian_yn && productionUnit.SoldierIndex == 20000901 )
                    continue;

                // The match is exact: a soldier appears only if it needs exactly the next
                // blacksmith level, not any level up to it.
                if ( soldierData.SoldierLevelUp_NeedBlackSmithLevel == newBuildingInfo.BuildingLevel ) {
                    Obj_NewSoldier.SetActive( true );

                    GameObject createInst = GameObject.Instantiate( AddSoldierListPrefab, new Vector3( 0f, 0f, 0f ), Quaternion.identity ) as GameObject;
                    AddSoldierListItemView SoldierView = createInst.GetComponent<AddSoldierListItemView>();
                    TownMaster.Instance.SetSpriteImage( ref SoldierView.SoldierImage, TableManager.GetSoldierResource( soldierData.SoldierIndex, 1 ).SpriteName1, TableManager.GetSoldierResource( soldierData.SoldierIndex, 1 ).AtlasName );
                    SoldierView.NewObj.SetActive( false );
                    SoldierView.Spr_LvIcon.gameObject.SetActive( true );
                    SoldierView.Label_Level.gameObject.SetActive( true );
                    SoldierView.Label_Level.text = soldierData.Level.ToString();
                    SoldierView.OffLock();
                    SoldierView.View_ToolTipData.SettingSoldierIndex( soldierData.SoldierIndex );
                    SoldierView.Msg_LongTouchDelegator.EventReceiver = TownMaster.Instance.TownMainView.gameObject;
                    SoldierView.Msg_SelectBtn.target = TownMaster.Instance.TownMainView.gameObject;

                    // The item is named after OrderNum padded to two digits, so that text order
                    // matches numeric order below 100. For example, 7 becomes "07" and sorts
                    // before "12", where "7" would not.
                    if ( TableManager.GetSoldierProduction( soldierData.SoldierIndex, 1 ).OrderNum < 10 ) {
                        StringBuilder tempSb = new StringBuilder();
                        tempSb.Append( "0" );
                        tempSb.Append( TableManager.GetSoldierProduction( soldierData.SoldierIndex, 1 ).OrderNum.ToString() );

                        createInst.transform.name = tempSb.ToString();
                    } else {
                        createInst.transform.name = TableManager.GetSoldierProduction( soldierData.SoldierIndex, 1 ).OrderNum.ToString();
                    }


                    // Parenting after instantiation, then resetting local position and scale, puts
                    // the item at the grid's origin with unit scale.
                    createInst.transform.parent = AddSoldierList.transform;
                    createInst.transform.localPosition = new Vector3( 0f, 0f, 0f );
                    createInst.transform.localScale = new Vector3( 1f, 1f, 1f );

                    // Removing the prefab's own UIPanel lets its widgets be drawn by a panel above
                    // the grid instead.
                    if ( createInst.GetComponent<UIPanel>() != null ) {
                        GameObject.Destroy( createInst.GetComponent<UIPanel>() );
                    }
                }
            }
        }
    }
}
