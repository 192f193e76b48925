using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound output: one looping background music source and a pool of effect sources,
/// with the two volume levels of the options (0 to 5). It lives on its own object that survives
/// scene loads and is made the first time a sound is played.
/// </summary>
public class SoundEffectModule : MonoBehaviour
{
    public enum ePLAYBACK_SLOT
    {
        UI_SLOT1,
        MAX
    }

    private const int MAX_VOLUME_LEVEL = 5;

    private static SoundEffectModule mInstance;
    private static float mBGVolume = 1.0f;
    private static float mEffectVolume = 1.0f;

    private AudioSource mBGMSource;
    private AudioClip mLastBGM;
    private bool mLastBGMLoop = true;
    private List<AudioSource> mEffectSources = new List<AudioSource>();
    private AudioSource[] mSlotSources = new AudioSource[(int)ePLAYBACK_SLOT.MAX];

    private static SoundEffectModule Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject kObject = new GameObject("SoundEffectModule");
                DontDestroyOnLoad(kObject);
                mInstance = kObject.AddComponent<SoundEffectModule>();
                mInstance.mBGMSource = kObject.AddComponent<AudioSource>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Plays an effect after fDelay seconds. With maxInstance above 0 the clip is not started
    /// again while that many of it are already playing.
    /// </summary>
    public static void PlayEffect(AudioClip kClip, float fDelay = 0.0f, int maxInstance = 0)
    {
        if (kClip == null)
            return;

        SoundEffectModule kModule = Instance;
        AudioSource kFree = null;
        int iPlaying = 0;
        foreach (AudioSource kSource in kModule.mEffectSources)
        {
            if (kSource.isPlaying)
            {
                if (kSource.clip == kClip)
                    iPlaying++;
            }
            else if (kFree == null)
            {
                kFree = kSource;
            }
        }

        if (maxInstance > 0 && iPlaying >= maxInstance)
            return;

        if (kFree == null)
        {
            kFree = kModule.gameObject.AddComponent<AudioSource>();
            kModule.mEffectSources.Add(kFree);
        }

        Play(kFree, kClip, mEffectVolume, false, fDelay);
    }

    /// <summary>
    /// Plays an effect on a fixed slot; a new sound on the slot cuts the one before.
    /// </summary>
    public static void PlayEffect(AudioClip kClip, float fDelay, ePLAYBACK_SLOT eSlot)
    {
        if (kClip == null)
            return;

        SoundEffectModule kModule = Instance;
        AudioSource kSource = kModule.mSlotSources[(int)eSlot];
        if (kSource == null)
        {
            kSource = kModule.gameObject.AddComponent<AudioSource>();
            kModule.mSlotSources[(int)eSlot] = kSource;
        }
        kSource.Stop();
        Play(kSource, kClip, mEffectVolume, false, fDelay);
    }

    public static void PlayBGM(AudioClip kClip)
    {
        PlayBGM(kClip, true);
    }

    /// <summary>
    /// Plays the music once, without looping.
    /// </summary>
    public static void PlayBGMOnce(AudioClip kClip)
    {
        PlayBGM(kClip, false);
    }

    /// <summary>
    /// Plays the last music again after a StopBGM.
    /// </summary>
    public static void PlayBGM()
    {
        SoundEffectModule kModule = Instance;
        if (kModule.mLastBGM != null)
            PlayBGM(kModule.mLastBGM, kModule.mLastBGMLoop);
    }

    private static void PlayBGM(AudioClip kClip, bool bLoop)
    {
        if (kClip == null)
            return;

        SoundEffectModule kModule = Instance;
        kModule.mLastBGM = kClip;
        kModule.mLastBGMLoop = bLoop;
        kModule.mBGMSource.Stop();
        Play(kModule.mBGMSource, kClip, mBGVolume, bLoop, 0.0f);
    }

    public static void StopBGM()
    {
        if (mInstance != null)
            mInstance.mBGMSource.Stop();
    }

    /// <summary>
    /// Sets the music volume from an option level of 0 to 5; 0 is silent.
    /// </summary>
    public static void BGVolumeSet(int iLevel)
    {
        mBGVolume = LevelToVolume(iLevel);
        if (mInstance != null)
            mInstance.mBGMSource.volume = mBGVolume;
    }

    /// <summary>
    /// Sets the effect volume from an option level of 0 to 5; 0 is silent.
    /// </summary>
    public static void EffectVolumeSet(int iLevel)
    {
        mEffectVolume = LevelToVolume(iLevel);
        if (mInstance == null)
            return;
        foreach (AudioSource kSource in mInstance.mEffectSources)
            kSource.volume = mEffectVolume;
        foreach (AudioSource kSource in mInstance.mSlotSources)
        {
            if (kSource != null)
                kSource.volume = mEffectVolume;
        }
    }

    private static float LevelToVolume(int iLevel)
    {
        return Mathf.Clamp01((float)iLevel / MAX_VOLUME_LEVEL);
    }

    private static void Play(AudioSource kSource, AudioClip kClip, float fVolume, bool bLoop, float fDelay)
    {
        kSource.clip = kClip;
        kSource.loop = bLoop;
        kSource.volume = fVolume;
        if (fDelay > 0.0f)
            Instance.StartCoroutine(PlayDelayed(kSource, kClip, fDelay));
        else
            kSource.Play();
    }

    // the source plays after the delay unless another sound took it meanwhile
    private static IEnumerator PlayDelayed(AudioSource kSource, AudioClip kClip, float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        if (kSource != null && kSource.clip == kClip)
            kSource.Play();
    }
}
