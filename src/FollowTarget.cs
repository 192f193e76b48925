using UnityEngine;

/// <summary>
/// Keeps a UI object over a world object: each frame the target's position is seen through
/// FromCamera (the world camera) and placed at the same screen point of ToCamera (the UI camera).
/// Without a target the object stays where it is.
/// </summary>
public class FollowTarget : MonoBehaviour
{
    public Transform TargetTransform;
    public Camera FromCamera;
    public Camera ToCamera;
    // keep the object's own depth (z) instead of the projected one
    public bool KeepZ = true;

    void LateUpdate()
    {
        if (TargetTransform == null || FromCamera == null || ToCamera == null)
            return;

        Vector3 kScreen = FromCamera.WorldToScreenPoint(TargetTransform.position);
        Vector3 kPosition = ToCamera.ScreenToWorldPoint(kScreen);
        if (KeepZ)
            kPosition.z = transform.position.z;
        transform.position = kPosition;
    }
}
