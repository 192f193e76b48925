using UnityEngine;

/// <summary>
/// A crystal lying on the battlefield for the defender to pick up: the gauge points it gives and
/// how long it has lain (NewBattleMaster removes it after CrystalEneryInfo.DisappearTime).
/// </summary>
public class CrystalEnergy : MonoBehaviour
{
    public float GaugeAmount;
    public float MadeTime;

    public void Initialize()
    {
        GaugeAmount = 0.0f;
        MadeTime = 0.0f;
    }
}
