using UnityEngine;

/// <summary>
/// Swaps a unit's sprite atlas, for instance to the enemy colours (UnitResources.AtlasEnemyIndex):
/// SpriteIndex picks the material set on the target renderers.
/// </summary>
public class ChangeToAtlas : MonoBehaviour
{
    public Renderer[] TargetRenderers;
    public Material[] AtlasMaterials;
    public int SpriteIndex = 0;

    public void ChangeSpriteIndex()
    {
        if (AtlasMaterials == null || SpriteIndex < 0 || SpriteIndex >= AtlasMaterials.Length)
            return;

        Renderer[] kRenderers = (TargetRenderers != null && TargetRenderers.Length > 0) ? TargetRenderers : GetComponentsInChildren<Renderer>();
        for (int i = 0; i < kRenderers.Length; i++)
        {
            if (kRenderers[i] != null)
                kRenderers[i].sharedMaterial = AtlasMaterials[SpriteIndex];
        }
    }
}
