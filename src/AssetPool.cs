/*
 * Pre-builds inactive copies of each effect prefab under AssetParent and keeps them in a free
 * queue. Start makes EffectPoolCntPerObject copies per prefab. Where a copy has an
 * EffectCallbacker, Start points its callback at OnFreeEffect, so finished effects return to the
 * queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetPool : MonoBehaviour
{
	public Transform AssetParent;
	public int EffectPoolCntPerObject;
	public int AudioPoolCntPerObject;
	public GameObject[] EffectObjects;
	public AudioClip[] SoundObjects;

	public Queue<GameObject> FreeEffects = new Queue<GameObject>();
	public Queue<AudioClip> FreeSounds;

	void Start()
	{
		for( int i = 0; i < EffectObjects.Length; i++ )
		{
			for( int j = 0; j < EffectPoolCntPerObject; j++ )
			{
				GameObject kObj = GameObject.Instantiate( EffectObjects[ i ] ) as GameObject;
				kObj.transform.parent = AssetParent;
				kObj.SetActive( false );

				EffectCallbacker kEffectCallback = kObj.GetComponent<EffectCallbacker>();
				if( kEffectCallback != null )
					kEffectCallback.onCallback = OnFreeEffect;

				FreeEffects.Enqueue( kObj );
			}
		}
	}

	public GameObject InstantiateEffect( GameObject preFab )
	{

		return null;

	}

	public void OnFreeEffect( GameObject kEffect )
	{
		// Null effects are ignored, and a returned effect is deactivated before it is queued
		// again.
		if( kEffect != null )
		{
			kEffect.SetActive( false );
			FreeEffects.Enqueue( kEffect );
		}
	}

	void Update()
	{

	}

}
