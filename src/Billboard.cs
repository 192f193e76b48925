using UnityEngine;

/// <summary>
/// Keeps the object turned to the camera (talk boxes over units); switched off while a talk box
/// must keep its own rotation.
/// </summary>
public class Billboard : MonoBehaviour
{
    public Camera TargetCamera;

    void LateUpdate()
    {
        Camera kCamera = TargetCamera != null ? TargetCamera : Camera.main;
        if (kCamera != null)
            transform.rotation = kCamera.transform.rotation;
    }
}
