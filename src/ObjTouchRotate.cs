using UnityEngine;

/// <summary>
/// Turns the 3D model shown in a UI panel when the player drags across the panel. The views set
/// target to the model they put under it.
/// </summary>
public class ObjTouchRotate : MonoBehaviour
{
    public Transform target;
    public float RotateSpeed = 0.5f;
    // degrees per second of the turn played when the model is first shown
    public float FirstAnimationSpeed = 360.0f;

    private float mRemainFirstAngle;

    /// <summary>
    /// Plays one full turn of the model, as when a hero is first presented.
    /// </summary>
    public void FirstSettingAnimation()
    {
        mRemainFirstAngle = 360.0f;
    }

    void OnDrag(Vector2 delta)
    {
        if (target == null)
            return;
        mRemainFirstAngle = 0.0f;
        target.Rotate(0.0f, -delta.x * RotateSpeed, 0.0f);
    }

    void Update()
    {
        if (target == null || mRemainFirstAngle <= 0.0f)
            return;
        float fStep = Mathf.Min(mRemainFirstAngle, FirstAnimationSpeed * Time.deltaTime);
        mRemainFirstAngle -= fStep;
        target.Rotate(0.0f, fStep, 0.0f);
    }
}
