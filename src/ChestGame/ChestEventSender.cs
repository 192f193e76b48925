/*
 * Closes a chest through ChestGameController and holds the serializable data types for the chest
 * mini-game. CloseEvent is a coroutine that plays the close motion and waits. It then switches to
 * the idle pose and only after that makes the chest touchable again. MinigameSoundManager plays
 * sounds by SoundCode, and each MinigameSound loads its clip from a path on first use.
 */
using UnityEngine;
using System;
using BASE_DEFINE;
using System.Collections;
using System.Collections.Generic;

namespace ChestGame
{
    public class ChestEventSender : MonoBehaviour
    {
        public int key;
        public ChestGameController CGC;

        public IEnumerator CloseEvent()
        {
            CGC.PlayAnimation(key, ChestAnimation.CLOSE_MOTION);
            // The wait length comes from the clip that GetClipName gives for CLOSE_IDLE, looked up
            // on the chest's UnityEngine.Animation component.
            yield return new WaitForSeconds(CGC.GetChest(key).Animation.GetClip(CGC.GetClipName(ChestAnimation.CLOSE_IDLE)).length);
            CGC.PlayAnimation(key, ChestAnimation.CLOSE_IDLE);
            // Touch is re-enabled last, so the chest ignores taps while it is closing.
            CGC.GetChest(key).IsTouchEnabled = true;
        }
    }
    [Serializable]
    public class MinigameSoundManager
    {
        public List<MinigameSound> SoundList = new List<MinigameSound>();
        public void Play(SoundCode code)
        {
            // The loop does not stop at the first match, so every entry with this code plays.
            for (int i = 0; i < SoundList.Count; ++i)
            {
                if (SoundList[i].code == code)
                {
                    SoundList[i].Play();
                }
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
            // The loaded clip is cached in audio. If the load gives no AudioClip, audio stays null
            // and the next Play tries the load again.
            if (audio == null)
            {
                audio = BundleResources.Load(path) as AudioClip;
            }
            if (audio != null)
            {
                SoundEffectModule.PlayEffect(audio);
            }
        }
    }

    [Serializable]
    public class ChestGameItemUI
    {
        public GameObject gameObj;
        public UISprite icon_sprite;
        public UILabel amount_label;
        public int itemCode;
        public int rewardType;
        public int amount_val;
    }


    [Serializable]
    public class Chest
    {
        public bool IsTouchEnabled;
        public int key;
        public GameObject Obj_Chest;
        public UnityEngine.Animation Animation;
        public ChestAnimation CurrentAnimation;
        /// <summary>
        /// Inside this namespace, Animation means the class below, which is why the field above
        /// names UnityEngine.Animation in full.
        /// </summary>
        public List<Animation> Animations = new List<Animation>();
    }
    [Serializable]
    public class Animation
    {
        public string AnimationEventString;
        public ChestAnimation AnimationEvent;
        public Animation(string EvnetString, ChestAnimation EventType)
        {
            AnimationEventString = EvnetString;
            AnimationEvent = EventType;
        }
    }
}
