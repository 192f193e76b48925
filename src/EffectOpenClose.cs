using UnityEngine;

/// <summary>
/// The opening and closing effect of a battle terrain (TerrainManager.Eff_PvP and one per stage).
/// </summary>
public class EffectOpenClose : MonoBehaviour
{
}
