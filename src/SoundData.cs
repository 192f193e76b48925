using UnityEngine;

/// <summary>
/// A sound effect with its start delay and the most copies that may play at once, as handed to
/// SoundEffectModule.PlayEffect.
/// </summary>
[System.Serializable]
public class SoundData
{
    public AudioClip Clip;
    public float Delay = 0.0f;
    public int MaxInstance = 1;
}
