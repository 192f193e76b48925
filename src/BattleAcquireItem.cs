/// <summary>
/// Destroy-rate steps (percent of the building's HP lost) at which a building drops its plunder
/// item; DefaultBuilding clears each step once it has dropped.
/// </summary>
[System.Serializable]
public class BattleAcquireItem
{
    public float fDestroyRate1 = 0.0f;
    public float fDestroyRate2 = 0.0f;
    public float fDestroyRate3 = 0.0f;
    public float fDestroyRate4 = 0.0f;
    public float fDestroyRate5 = 0.0f;
}
