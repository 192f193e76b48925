/*
 * Spawns or reuses an effect object, places and scales it relative to a parent or a position, and
 * plays its sound clip. The EffectInfo overload picks the owner or target prefab and forwards the
 * info's fields to the full overload, which does the work. Nothing is created while EntityMaster's
 * update type is None unless the effect is a buff, and the sound plays only outside None.
 */
using UnityEngine;

public class EffectManager
{
	public GameObject		PooledParent;
	public GameObject[] 	ManagedEffects;

	public static EffectManager Instance { get { return ObjectManager.Instance.mEffectManager; } }    	    

	
	public GameObject CreateEffect(
		EffectInfo info,
		Transform parent, 
		bool bUsePool = false, 
		bool bOwnerEffect = true, 
		bool bBuffEffect = false)
	{
		if ( parent == null ) 
			 parent = info.Parent;

		GameObject prefab = null;

		if (bOwnerEffect == true)
		{
			prefab = info.Prefab;
		}
		else 
		{
			prefab = info.Prefab_Target;
		}

		return CreateEffect (
			prefab, 
			parent, 
			info.Instance_Target, 
			info.Pos, 
			info.Scale, 
			info.Clip, 
			info.SoundDelay, 
			info.MaxSoundInstance, 
			info.TraceParent, 
			info.IgnoreRotation, 
			bUsePool, 
			info.ScaleWithYPos, 
			info.UseRotation,
			info.Rot,
			bBuffEffect);
	}

	public GameObject CreateEffect(
		GameObject prefab, 
		Transform parent, 
		EffectData instance, 
		Vector3 pos, 
		float size, 
		AudioClip clip, 
		float dealy, 
		int maxSoundInstance,
		bool bAttachParent, 
		bool bIgnoreRotation, 
		bool bUsePool, 
		bool bScaleWithYPos, 
	    bool useRot, 
	    Vector3 rot, 
	    bool bBuffEffect)
	{

		if (EntityMaster.Instance.mUpdateType == EntityMaster.UpdateType.None && bBuffEffect == false) return null;

		if (maxSoundInstance < 1)
			maxSoundInstance = 1;

		GameObject resultInstance = null;

		if ( prefab != null )
		{
			if (instance == null)
			{
				resultInstance = prefab.Spawn();
			}
			else
			{
				// A supplied EffectData is reinitialized and reactivated instead of a new copy
				// being spawned.
				instance.ReInitialize();
				resultInstance = instance.gameObject;
				resultInstance.SetActive(true);
			}

			
			// Scale multiplies the prefab scale; y stays unless bScaleWithYPos, e.g. (1,2,1)*3
			// becomes (3,2,3).
			if (size > 0f)
			{
				Vector3 changedSize = prefab.transform.localScale * size;
				if (!bScaleWithYPos)
				{
					changedSize.y = prefab.transform.localScale.y;
				}
				resultInstance.transform.localScale = changedSize;
			}

			if ( parent != null )
			{
				if (bAttachParent)
				{
					resultInstance.transform.parent = parent;
					resultInstance.transform.position = new Vector3(0, prefab.transform.position.y, 0);
					// Setting localPosition after position wins, so an attached effect ends at the
					// parent's origin.
					resultInstance.transform.localPosition = Vector3.zero;
				}
				else
					resultInstance.transform.position = parent.transform.position;
				
				if (!bIgnoreRotation)
					resultInstance.transform.rotation = parent.rotation;
			}
			else
			{
				resultInstance.transform.position = pos;
			}

			// Rotate is applied on top of any parent rotation copied above, not instead of it.
			if(useRot)
				resultInstance.transform.Rotate(rot);

			// Without a positive size the prefab's own scale is restored, which also clears a
			// scale left on a reused instance.
			if ( size <= 0f )
			{
				resultInstance.transform.localScale = prefab.transform.localScale;
			}
		}

		//사운드는 모드타입이 미리보기거나 정보창일때 틀고 싶지 않다
		if ( null != clip && EntityMaster.Instance.mUpdateType != EntityMaster.UpdateType.None )
		{
			// The sound does not depend on the prefab: with a null prefab the clip still plays and
			// null is returned.
			SoundEffectModule.PlayEffect(clip, dealy, maxSoundInstance);
		}
		
		return resultInstance;
	}
}
