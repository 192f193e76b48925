using UnityEngine;

/// <summary>
/// Screen shake for hits and destructions. GameData owns the one instance and ticks it every frame;
/// the shake moves the main camera by a random offset that shrinks to nothing over the shake time
/// and is taken back off each frame, so the camera ends where it was.
/// </summary>
public class CameraShaker
{
    public static CameraShaker Instance { get { return GameData.Instance.CamShaker; } }

    // Offset in world units per shake size (None, Small, Medium, Large, Larger, Largest).
    public float[] Amplitudes = new float[] { 0.0f, 0.05f, 0.1f, 0.2f, 0.3f, 0.45f };

    float mAmplitude;
    float mDuration;
    float mRemain;
    Vector3 mAppliedOffset = Vector3.zero;
    Transform mCamera;

    /// <summary>
    /// A weaker shake does not cut a stronger one that is still running.
    /// </summary>
    public void Shake(ScreenShakeType eType, float fTime)
    {
        int iType = (int)eType;
        if (iType <= 0 || iType >= Amplitudes.Length || fTime <= 0.0f)
            return;

        float fAmplitude = Amplitudes[iType];
        if (mRemain > 0.0f && fAmplitude * fTime < mAmplitude * mRemain)
            return;

        mAmplitude = fAmplitude;
        mDuration = fTime;
        mRemain = fTime;
    }

    public void Update()
    {
        if (mCamera != null)
            mCamera.position -= mAppliedOffset;
        mAppliedOffset = Vector3.zero;

        if (mRemain <= 0.0f)
            return;

        mRemain -= Time.deltaTime;
        mCamera = Camera.main != null ? Camera.main.transform : null;
        if (mRemain <= 0.0f || mCamera == null)
        {
            mRemain = 0.0f;
            return;
        }

        float fPower = mAmplitude * (mRemain / mDuration);
        mAppliedOffset = new Vector3(Random.Range(-fPower, fPower), Random.Range(-fPower, fPower), 0.0f);
        mCamera.position += mAppliedOffset;
    }
}
