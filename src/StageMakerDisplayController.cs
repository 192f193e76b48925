/*
 * Shows building statistics for the stage maker's list of placed buildings. Update refreshes only
 * the total count every frame; the per-kind summary is rebuilt only when UpdateBuildingData is
 * called. Buildings are grouped by their table's BaseBuildingIndex, so different table entries
 * sharing a base count as one kind.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using TBL;


public class StageMakerDisplayController : MonoBehaviour
{
    public NewStageMaker _NewStageMaker;

    public UILabel Label_TotalBuildingCount;
    public UILabel Label_BuildingData;
    private List<int> List_BuildingCheck = new List<int>();

    void Update()
    {
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        UpdateBuildingTotalCount();
    }

    public void UpdateBuildingTotalCount()
    {
        if (_NewStageMaker == null)
        {
            return;
        }

        if (_NewStageMaker.List_BuildBuilding != null && Label_TotalBuildingCount != null)
        {
            Label_TotalBuildingCount.text = _NewStageMaker.List_BuildBuilding.Count.ToString();
        }
    }

    public void UpdateBuildingData()
    {
        if (_NewStageMaker == null)
        {
            return;
        }

        Label_BuildingData.text = string.Empty;
        List_BuildingCheck.Clear();

        // Each kind gets one line, in first-seen order, named after its first building and counted
        // over the whole list; for example two buildings of base A and one of base B give two
        // lines, x2 and x1. Each line recounts the list, so time grows with the square of the list
        // size.
        if (_NewStageMaker.List_BuildBuilding != null && Label_BuildingData != null)
        {
            for (int i = 0; i < _NewStageMaker.List_BuildBuilding.Count; i++)
            {
                if (!List_BuildingCheck.Contains(TableManager.GetBuildingBaseByTableIndex(_NewStageMaker.List_BuildBuilding[i].TableIndex).BaseBuildingIndex))
                {
                    int buildingCount = GetBuildingCount(_NewStageMaker.List_BuildBuilding[i].TableIndex);
                    Label_BuildingData.text += TableManager.GetBuildingNameForTableIndex(_NewStageMaker.List_BuildBuilding[i].TableIndex) + " x" + buildingCount.ToString() + "\n";
                    List_BuildingCheck.Add(TableManager.GetBuildingBaseByTableIndex(_NewStageMaker.List_BuildBuilding[i].TableIndex).BaseBuildingIndex);
                }
            }
        }

        _NewStageMaker.GetUserLV();
    }

    /// <summary>
    /// Counts buildings whose base index matches that of the given table index; returns 0 when the
    /// list is null.
    /// </summary>
    public int GetBuildingCount(int BuildingTableIndex)
    {
        int BuildingCount = 0;

        if (_NewStageMaker.List_BuildBuilding != null)
        {
            for (int i = 0; i < _NewStageMaker.List_BuildBuilding.Count; i++)
            {
                if (TableManager.GetBuildingBaseByTableIndex(BuildingTableIndex).BaseBuildingIndex ==
                    TableManager.GetBuildingBaseByTableIndex(_NewStageMaker.List_BuildBuilding[i].TableIndex).BaseBuildingIndex)
                {
                    BuildingCount++;
                }
            }

            return BuildingCount;
        }
        else
        {
            return 0;
        }
    }
}
