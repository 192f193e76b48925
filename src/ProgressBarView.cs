using UnityEngine;

/// <summary>
/// The progress bar over a producing building (ProductBehavior makes it): the time left, and the
/// product's identify and get-item effects, whose tweens call back the building
/// (OnFinishBeforeEffect, OnFinishEffect, ...).
/// </summary>
public class ProgressBarView : MonoBehaviour
{
    public float NowRemainTime = 0.0f;

    public GameObject Obj_IdentifyItem;
    public UITweener Tween_IdentifyEffectBefore;

    public GameObject Obj_GetItemEffect;
    public UITweener Tween_GetItemEffect;

    public void OnEffectGetItem()
    {
        if (Obj_GetItemEffect != null)
            Obj_GetItemEffect.SetActive(true);
        if (Tween_GetItemEffect != null)
        {
            Tween_GetItemEffect.Reset();
            Tween_GetItemEffect.Play(true);
        }
    }

    public void ResetProgressbarGetItem()
    {
        if (Tween_GetItemEffect != null)
            Tween_GetItemEffect.Reset();
        if (Obj_GetItemEffect != null)
            Obj_GetItemEffect.SetActive(false);
    }

    public void OffProgressbarIdenfifyItem()
    {
        if (Tween_IdentifyEffectBefore != null)
            Tween_IdentifyEffectBefore.Reset();
        if (Obj_IdentifyItem != null)
            Obj_IdentifyItem.SetActive(false);
    }
}
