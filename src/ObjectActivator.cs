/*
 * Turns on each listed target once its delay has passed since the component was enabled. OnEnable
 * hides every target and resets the timers. Update then adds frame time to each unprocessed entry
 * until ElapsedTime reaches ActiveTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ActiveEventInfo
{
	public	float			ActiveTime			= 0.0f;
	public	GameObject		Target				= null;
	/// <summary>
	/// Runtime-only state, not saved with the scene, and reset in every OnEnable.
	/// </summary>
	[NonSerialized, HideInInspector]
	public	float			ElapsedTime			= 0.0f;
	[NonSerialized, HideInInspector]
	public	bool			IsProcessed			= false;
}

public class ObjectActivator : MonoBehaviour
{
	// External
	public	List<ActiveEventInfo>	mList		= new List<ActiveEventInfo>();	

	void OnEnable()
	{
		for(int i=0; i<mList.Count; ++i)
		{
			if(mList[i] != null)
			{
				mList[i].ElapsedTime = 0.0f;
				mList[i].IsProcessed = false;
				if(mList[i].Target != null)
				{
					mList[i].Target.SetActive(false);
				}
			}
		}
	}
	// Update is called once per frame
	void Update()
	{
		for(int i=0; i<mList.Count; ++i)
		{
			if(mList[i] != null && mList[i].IsProcessed == false)
			{
				mList[i].ElapsedTime += Time.deltaTime;
				// ActiveTime 0 fires on the first Update after enabling. An entry with a null
				// target is still marked processed.
				if(mList[i].ElapsedTime >= mList[i].ActiveTime)
				{
					if(mList[i].Target != null)
					{
						mList[i].Target.SetActive(true);
					}
					mList[i].IsProcessed = true;
				}
			}
		}
	}
}
