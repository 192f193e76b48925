/*
 * Plays minigame sound effects by code, loading each clip from its path on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HammerHunt
{
  [Serializable]
  public class MinigameSoundManager
  {
    public List<MinigameSound> SoundList = new List<MinigameSound>();

    public void Play(SoundCode code)
    {
      // Every entry with the code plays, so duplicate codes sound together.
      for (int i = 0; i < SoundList.Count; i++)
      {
        if (SoundList[i].code == code)
          SoundList[i].Play();
      }
    }
  }

  [Serializable]
  public class MinigameSound
  {
    public string Inspector_Name;
    public string path;
    public AudioClip audio;
    public SoundCode code;

    public void Play()
    {
      // Loaded once and kept; a failed load plays nothing and is retried on the next play.
      if (audio == null)
      {
        audio = BundleResources.Load(path) as AudioClip;

      }

      if (audio != null)
      {
        SoundEffectModule.PlayEffect(this.audio, 0.0f, 100);
      }
    }
  }
}
