/*
 * Spawns a companion object from a prefab when the unit starts and keeps it in step with the unit.
 * The companion is placed at a follow node, copies each animation the unit plays, rescales by the
 * same factor and fades with it. It is destroyed on release or death, and clearing the field
 * afterwards lets every other override skip it.
 */
using UnityEngine;
using EntitySystem;

public class HeroCheshireUnit : HeroUnit
{
	public GameObject PetObjectPrefab;
	public Transform PetFollowNode;

	/// <summary>
	/// Null until Start2 finds a CheshirePet on the spawned object; each override checks it first.
	/// </summary>
	private CheshirePet	InstPetObject;

	protected override void Awake2()
	{
		base.Awake2();

	}

	protected override void Start2()
	{
		base.Start2();

		if(PetObjectPrefab != null)
		{
			GameObject go = GameObject.Instantiate(PetObjectPrefab) as GameObject;
			if(go != null && go.GetComponent<CheshirePet>() != null)
			{
				InstPetObject = go.GetComponent<CheshirePet>();
				// PetFollowNode is used directly here, so it must be assigned whenever
				// PetObjectPrefab is.
				InstPetObject.SetPosition(PetFollowNode.position);
				InstPetObject.transform.eulerAngles = Vector3.zero;
				InstPetObject.FollowTarget = PetFollowNode;
			}
		}
	}

	public override void Release()
	{
		base.Release();
		
		if(InstPetObject != null)
		{
			GameObject.Destroy(InstPetObject.gameObject);
			InstPetObject = null;
		}
	}

	public override void SetLocalScale(Vector3 kScale)
	{
		// Ratio of the new x scale to the current one, read before base applies the new scale;
		// current 2 and new 3 give 1.5, so the companion grows by the same factor. Only x is used.
		float dif = kScale.x / transform.localScale.x;
		if(InstPetObject != null)
		{
			InstPetObject.transform.localScale *= dif;
		}
		base.SetLocalScale(kScale);
	}

	public override void PlayAnimation(string szName, AnimationClip kClip, bool bBlending)
	{
		base.PlayAnimation(szName, kClip, bBlending);

		if(InstPetObject != null)
		{
			InstPetObject.PlayAnimation(szName, kClip, bBlending);
		}
	}

	public override void SoldierDeath()
	{
		base.SoldierDeath();

		if(InstPetObject != null)
		{
			GameObject.Destroy(InstPetObject.gameObject);
			InstPetObject = null;
		}
	}

	public override void FadeOut(float fTime)
	{
		base.FadeOut(fTime);

		if(InstPetObject != null)
		{
			UnitFadeController kFade = InstPetObject.GetComponent<UnitFadeController>();
			if(kFade != null)
			{
				kFade.SetFadeOut(fTime);
			}
		}
	}
}
