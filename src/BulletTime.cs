using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Slow motion for skills that ask for it (Skill.BulletTime) and delayed camera shakes for
/// destructions. Slow motion eases the time scale down over the start time, holds it for the
/// running time and eases it back over the end time; the scale it started from (the battle speed)
/// is restored at the end. It runs on real time, so it is not slowed by itself.
/// </summary>
public class BulletTime : MonoBehaviour
{
    static BulletTime mInstance;
    public static BulletTime Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(BulletTime)) as BulletTime;
                if (mInstance == null)
                    mInstance = new GameObject("BulletTime").AddComponent<BulletTime>();
            }
            return mInstance;
        }
    }

    public float SlowTimeScale = 0.2f;

    class DelayedShake
    {
        public ScreenShakeType Type;
        public float ShakeAt;
    }
    List<DelayedShake> mShakes = new List<DelayedShake>();
    public float DelayedShakeTime = 0.5f;

    bool mIsRunning;
    float mStartAt, mStartTime, mIngTime, mEndTime;
    float mBaseTimeScale = 1.0f;

    void Awake()
    {
        if (mInstance == null)
            mInstance = this;
    }

    void OnDestroy()
    {
        if (mIsRunning)
            Time.timeScale = mBaseTimeScale;
        if (mInstance == this)
            mInstance = null;
    }

    public void ShakeWithDelay(ScreenShakeType eType, float fDelay)
    {
        DelayedShake kShake = new DelayedShake();
        kShake.Type = eType;
        kShake.ShakeAt = Time.realtimeSinceStartup + fDelay;
        mShakes.Add(kShake);
    }

    public void StartBulletTime(float fStartTime, float fIngTime, float fEndTime)
    {
        if (mIsRunning == false)
            mBaseTimeScale = Time.timeScale;
        mIsRunning = true;
        mStartAt = Time.realtimeSinceStartup;
        mStartTime = Mathf.Max(0.0f, fStartTime);
        mIngTime = Mathf.Max(0.0f, fIngTime);
        mEndTime = Mathf.Max(0.0f, fEndTime);
    }

    void Update()
    {
        float fNow = Time.realtimeSinceStartup;

        for (int i = mShakes.Count - 1; i >= 0; --i)
        {
            if (mShakes[i].ShakeAt <= fNow)
            {
                CameraShaker.Instance.Shake(mShakes[i].Type, DelayedShakeTime);
                mShakes.RemoveAt(i);
            }
        }

        if (mIsRunning == false)
            return;

        float fSlow = mBaseTimeScale * SlowTimeScale;
        float fElapsed = fNow - mStartAt;
        if (fElapsed < mStartTime)
        {
            Time.timeScale = Mathf.Lerp(mBaseTimeScale, fSlow, fElapsed / mStartTime);
        }
        else if (fElapsed < mStartTime + mIngTime)
        {
            Time.timeScale = fSlow;
        }
        else if (fElapsed < mStartTime + mIngTime + mEndTime)
        {
            Time.timeScale = Mathf.Lerp(fSlow, mBaseTimeScale, (fElapsed - mStartTime - mIngTime) / mEndTime);
        }
        else
        {
            Time.timeScale = mBaseTimeScale;
            mIsRunning = false;
        }
    }
}
