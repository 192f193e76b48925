using UnityEngine;

/// <summary>
/// Sits on a model whose animation carries the attack-hit event (OnPostAttackHit) and hands the
/// event on to NotiParent, or to the parent object when none is set. Display-only models set
/// IsIgnore so the event goes nowhere.
/// </summary>
public class PassCallbackAtkHitTime : MonoBehaviour
{
    public GameObject NotiParent;
    public bool IsIgnore = false;

    void OnPostAttackHit()
    {
        if (IsIgnore)
            return;

        GameObject kTarget = NotiParent;
        if (kTarget == null && transform.parent != null)
            kTarget = transform.parent.gameObject;
        if (kTarget != null && kTarget != gameObject)
            kTarget.SendMessage("OnPostAttackHit", SendMessageOptions.DontRequireReceiver);
    }
}
