using System;
using UnityEngine;

/// <summary>
/// The damage look of a building: each stage's effect (smoke, fire...) shows while the building's
/// HP rate is at or below the stage's rate; the dead effect shows when it is destroyed, with the
/// bottom turned to ruins.
/// </summary>
public class BuildingEffect : MonoBehaviour
{
    [Serializable]
    public class DamageStage
    {
        // HP rate in percent, 0 to 100
        public float HPRate;
        public GameObject Effect;
    }

    public DamageStage[] DamageStages = new DamageStage[0];
    public GameObject DeadEffect;

    public void Initialize()
    {
        foreach (DamageStage kStage in DamageStages)
        {
            if (kStage != null && kStage.Effect != null)
                kStage.Effect.SetActive(false);
        }
        if (DeadEffect != null)
            DeadEffect.SetActive(false);
    }

    /// <summary>
    /// fHPRate is the building's HP in percent (100 is unhurt).
    /// </summary>
    public void OnHPChanged(float fHPRate)
    {
        foreach (DamageStage kStage in DamageStages)
        {
            if (kStage != null && kStage.Effect != null)
                kStage.Effect.SetActive(fHPRate > 0.0f && fHPRate <= kStage.HPRate);
        }
    }

    public void OnDead()
    {
        OnHPChanged(0.0f);
        if (DeadEffect != null)
            DeadEffect.SetActive(true);

        foreach (BuildingBottom kBottom in GetComponentsInChildren<BuildingBottom>(true))
            kBottom.ChangeMaterialToRuin();
    }
}
