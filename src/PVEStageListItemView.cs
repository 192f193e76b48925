using UnityEngine;

/// <summary>
/// A PvE stage row of the search menu; its buttons (children) select or start PVEStage_Index.
/// </summary>
public class PVEStageListItemView : MonoBehaviour
{
    public int PVEStage_Index;
}
