/*
 * Holds one audio clip for a button; nothing here plays it.
 */
using UnityEngine;

public class BtnSoundView : MonoBehaviour {
	public AudioClip BtnSound;
}
