using UnityEngine;

/// <summary>
/// Shows, on a building of a stage being tested, the trigger that fires when it is destroyed
/// (a copy of the StageTriggerInfo values, for the stage maker).
/// </summary>
public class StageMakerBuildingTrigger : MonoBehaviour
{
    public bool TeamAttacker = true;
    public float Time;
    public float DestroyRate;
    public int DestroyBD;
    public int MakeSoldierIndex;
    public int MakeSoldierLevel;
    public int MakeSoldierCount;
    public float PositionX;
    public float PositionZ;
    public int MessageIndex;
}
