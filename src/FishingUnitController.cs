using UnityEngine;

/// <summary>
/// The fisher at the fishing spot in town. It is idle until the fishing game starts a catch and
/// goes back to idle when the catch is over; the town offers the fishing icon and the idle call
/// only while it is idle.
/// </summary>
public class FishingUnitController : MonoBehaviour
{
    public enum eState
    {
        FISHING_UNIT_IDLE,
        FISHING_UNIT_FISHING
    }

    public eState CurrentState = eState.FISHING_UNIT_IDLE;

    public Animation AnimationParent;
    public AnimationClip Clip_Idle;
    public AnimationClip Clip_Fishing;

    public void StartFishing()
    {
        ChangeState(eState.FISHING_UNIT_FISHING, Clip_Fishing);
    }

    public void EndFishing()
    {
        ChangeState(eState.FISHING_UNIT_IDLE, Clip_Idle);
    }

    private void ChangeState(eState eNew, AnimationClip kClip)
    {
        CurrentState = eNew;
        if (AnimationParent != null && kClip != null)
            AnimationParent.CrossFade(kClip.name);
    }
}
