using UnityEngine;

/// <summary>
/// Plays its clip as an effect when the object it sits on starts, e.g. the sound of a hero
/// effect chosen by the view that made it.
/// </summary>
public class SoundClipPlayer : MonoBehaviour
{
    public AudioClip Clip;
    public float Delay = 0.0f;

    void Start()
    {
        SoundEffectModule.PlayEffect(Clip, Delay);
    }
}
