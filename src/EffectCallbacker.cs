/*
 * Calls onCallback once with its own GameObject after more than CallbackTime scaled seconds have
 * passed since the last enable; the value -1 marks it as fired until it is enabled again.
 */
using UnityEngine;

public class EffectCallbacker : MonoBehaviour 
{
	public delegate void OnCallback( GameObject kObject );
	
	public float CallbackTime = 0.0f;
	
	private float EnabledTime = 0.0f;
	
	public OnCallback onCallback = null;

	void OnEnable()
	{
		EnabledTime = Time.time;
	}
	
	void Update()
	{
		if( EnabledTime > 0.0f && 
			Time.time - EnabledTime > CallbackTime )
		{
			EnabledTime = -1.0f;
			
			if( onCallback != null )
				onCallback( gameObject );
		}
	}
}
