/*
 * Recycles its game object once durationTime seconds, 1.5 by default, have passed since it was
 * enabled or PlayEffect was last called.
 */
using UnityEngine;

public class CheckPoolReturn : MonoBehaviour 
{
	private float effectStartTime;
	public float durationTime = 1.5f;

	void OnEnable()
	{
		PlayEffect();
	}

	void Update()
	{
		if (Time.time >= effectStartTime + durationTime)
		{
			gameObject.Recycle();
		}
	}

	public void PlayEffect()
	{
		effectStartTime = Time.time;
	}
}
