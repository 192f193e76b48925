using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Render layer of a building. While the player moves or places a building it is drawn on the
/// "AlwaysTop" layer so it shows above the others (and the tutorial ray finds it there); putting it
/// down returns every renderer to the layer it had. The original layers are kept in Dic_Layers,
/// one entry per renderer object, recorded the first time the object is seen.
/// </summary>
public partial class DefaultBuilding
{
    /// <summary>Records the layer of every renderer under the building not seen before.</summary>
    public void CheckRenderer()
    {
        Renderer[] kRenderers = GetComponentsInChildren<Renderer>(true);
        if (kRenderers == null)
        {
            return;
        }

        for (int i = 0; i < kRenderers.Length; ++i)
        {
            GameObject kObj = kRenderers[i].gameObject;
            if (!Dic_Layers.ContainsKey(kObj))
            {
                Dic_Layers.Add(kObj, kObj.layer);
            }
        }
    }

    /// <summary>
    /// Called after the model changes (construction or upgrade model shown or removed): the new
    /// renderers are recorded, and if the building is being previewed on top they go on top too.
    /// </summary>
    public void CheckLayerNormalPreview()
    {
        if (mLayerIsNormal)
        {
            CheckRenderer();
            ChangeLayerToNormal();
        }
        else
        {
            // ChangeLayerToAlwaysTop records the new renderers itself.
            ChangeLayerToAlwaysTop();
        }
    }

    /// <summary>Puts every recorded renderer back on its own layer.</summary>
    public void ChangeLayerToNormal()
    {
        mLayerIsNormal = true;
        SetRecordedLayers(-1);
    }

    /// <summary>Draws every renderer of the building on the "AlwaysTop" layer.</summary>
    public void ChangeLayerToAlwaysTop()
    {
        CheckRenderer();
        mLayerIsNormal = false;
        int iTopLayer = LayerMask.NameToLayer("AlwaysTop");
        if (iTopLayer < 0)
        {
            return;
        }

        SetRecordedLayers(iTopLayer);
    }

    /// <summary>
    /// Puts every recorded renderer on iLayer, or on its own recorded layer when iLayer is
    /// negative, and forgets the renderer objects destroyed since they were recorded.
    /// </summary>
    void SetRecordedLayers(int iLayer)
    {
        List<GameObject> kDead = null;
        foreach (KeyValuePair<GameObject, int> kPair in Dic_Layers)
        {
            if (kPair.Key == null)
            {
                if (kDead == null) kDead = new List<GameObject>();
                kDead.Add(kPair.Key);
                continue;
            }
            kPair.Key.layer = iLayer < 0 ? kPair.Value : iLayer;
        }

        if (kDead == null)
        {
            return;
        }
        for (int i = 0; i < kDead.Count; ++i)
        {
            Dic_Layers.Remove(kDead[i]);
        }
    }
}
