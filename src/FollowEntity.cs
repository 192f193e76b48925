using UnityEngine;

/// <summary>
/// Keeps a marker (the battle target indicator) on the ground under a target; with no target it
/// stays where it was put.
/// </summary>
public class FollowEntity : MonoBehaviour
{
    public Vector3 AddedPosition = Vector3.zero;

    Transform mTarget;

    public void SetTargetEntity(Transform kTarget)
    {
        mTarget = kTarget;
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mTarget == null)
            return;
        Vector3 kPos = mTarget.position + AddedPosition;
        kPos.y = transform.position.y;
        transform.position = kPos;
    }
}
