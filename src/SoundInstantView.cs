/*
 * Destroys its own GameObject once the length of the sibling AudioSource's clip has passed. Time
 * is counted from the first Update.
 */
using System;
using UnityEngine;

public class SoundInstantView : MonoBehaviour
{
    private AudioClip thisSound;
    private float DestoryTime;
    private float _elapseTime;

    private void Start()
    {
        if (base.GetComponent<AudioSource>() != null)
        {
            this.thisSound = base.GetComponent<AudioSource>().clip;
            this.DestoryTime = this.thisSound.length;
        }
    }

    private void Update()
    {
        // With no AudioSource, thisSound stays null and the object is never destroyed.
        if (this.thisSound != null)
        {
            // This uses scaled deltaTime, so a lower Time.timeScale delays the destruction.
            this._elapseTime += Time.deltaTime;
            if (this._elapseTime >= this.DestoryTime)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }
        }
    }
}
