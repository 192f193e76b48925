/*
 * Runs a spawned effect object through its life: it removes parts or itself on timers, spawns
 * delayed linked effects through EffectManager, turns billboards toward the camera, and replays
 * legacy Animation and Animator tracks. Awake records the owning transform. OnEnable resets the
 * per-entry timers and ends in Initialize, so a reused instance restarts its schedule, while Start
 * runs Initialize again only for non-pooled objects. Each Update counts down DestroyDataList and
 * LinkEffectDataList, and a release flagged by OnPostDestroy is carried out there. Release hides
 * and reparents under PoolOwner, recycles, or destroys, depending on the two pooling flags.
 */
using UnityEngine;

public class EffectData : MonoBehaviour
{    
	/// <summary>
	/// Timed removals. CheckTimeBomb counts each entry's fStartTime down, and when it runs out it
	/// removes that entry's TargetObject, or the whole effect when TargetObject is null.
	/// </summary>
	public DestroyData[]		DestroyDataList;
	public Transform[]			BillBoardTransforms;
	/// <summary>
	/// Linked effects, each spawned once after its delay as Count copies at the owner's position.
	/// </summary>
	public LinkEffectData[]		LinkEffectDataList;
	public ResetAnimationData[]	ResetAnimationDataList;
	public ResetAnimatorData[]	ResetAnimatorDataList;
	/// <summary>
	/// Effect created at the owner's position whenever Release runs, provided its Prefab is set.
	/// </summary>
	public EffectInfo			AfterEffectData;
	public int					TweenGroupForActive = 1;
	public int					TweenGroupForInActive = 2;
	/// <summary>
	/// When set, LateUpdate forces the owner's world rotation to identity after billboarding, so a
	/// turning parent does not turn the effect.
	/// </summary>
	public bool					IgnoreParentRotation = false;
	Quaternion					OriginalRotation;
	[HideInInspector]
	public Transform			Owner;
	/// <summary>
	/// Camera that billboards copy their rotation from; when left null, Initialize takes
	/// Camera.main if one exists.
	/// </summary>
	public Transform			CameraTransform = null;
	/// <summary>
	/// Receives a SendMessage named by FunctionDestroy when Release removes the effect.
	/// </summary>
	public GameObject			EventReceiver;
	public string				FunctionDestroy;
	/// <summary>
	/// Chooses Recycle over Destroy, and stops Start from running Initialize a second time.
	/// </summary>
	public bool					pooling = false;
	public bool					IsToggleEffect = false;
	/// <summary>
	/// Set by OnPostDestroy and consumed in Update, so the release happens inside the normal frame
	/// loop.
	/// </summary>
	bool						IsReservedRelease = false;

	// -- (8021) 시전 Skill 여러번 사용시 이펙트가 꺼지는 버그때문에 추가
	[System.NonSerialized, HideInInspector]
	public Transform	PoolOwner = null;		// 풀의 소유 객체
	[System.NonSerialized, HideInInspector]
	public bool			poolingType2 = false;	// Hieracry내에서만 사라지도록

	public GameObject	BuildTypeActionGameObject;
	
	// Use this for initialization
	void Awake()
	{
		// Owner is the transform whose position and rotation Release, the linked effects and
		// billboarding use.
		Owner			= transform;
		OriginalRotation= transform.rotation;
	}

	void Start()
	{
		BuildTypeAction();

		// OnEnable, which Unity calls before Start, already ran ReInitialize and so Initialize;
		// pooled instances rely on that alone.
		if(pooling == false)
		{
			Initialize();
		}		
	}
	
	public void ReInitialize()
	{	
		for(int i=0; i<DestroyDataList.Length; ++i)
		{
			DestroyData tmpData = DestroyDataList[i];			
			if( tmpData != null )
			{
				tmpData.IsProcessed = false;
				// Restarts the countdown from the full delay. For example, fDestroyTime 2 removes
				// the target 2 seconds after re-enabling.
				tmpData.fStartTime = tmpData.fDestroyTime;
				// This pooling mode only hid the target, so the reused instance shows it again.
				if(poolingType2 == true && tmpData.TargetObject != null)
					tmpData.TargetObject.SetActive(true);
			}
		}
		
		for(int i=0; i<LinkEffectDataList.Length; ++i)
		{
			LinkEffectData tmpData = LinkEffectDataList[i];			
			if( tmpData != null )
			{
				tmpData.IsCreated = false;
				// Linked effects wait their DelayTime again from each enable.
				tmpData.fStartTime = tmpData.DelayTime;
			}
		}
		
		Initialize();
	}	

	bool HaveToCheckBillboard = true;
	void OnEnable()
	{	
		HaveToCheckBillboard = true;
		ReInitialize();
		return;
	}
	void OnDisable()
	{
		return;
	}
	
	public void SetActiveWithTween(bool bActive)
	{
		return;
	}

	void OnPostDestroy()
	{
		IsReservedRelease = true;
	}

	void Initialize()
	{
		IsReservedRelease = false;

		gameObject.SetActive(true);
	
		if( CameraTransform == null )
		{
			if (Camera.main) CameraTransform = Camera.main.transform;
		}
		
		if( BillBoardTransforms != null && CameraTransform != null)
		{
			for(int i=0; i<BillBoardTransforms.Length; ++i)
			{
				// A null slot makes the owner itself face the camera. Facing means copying the
				// camera's rotation, not looking at its position.
				if( BillBoardTransforms[i] != null )
				{
					BillBoardTransforms[i].rotation = CameraTransform.rotation;
				}
				else
				{
					Owner.rotation = CameraTransform.rotation;
				}				
			}			
		}
        
		foreach(DestroyData data in DestroyDataList)
		{
			data.IsProcessed = false;			
		}
		
		foreach(LinkEffectData data in LinkEffectDataList)
		{
			data.IsCreated = false;
		}
		
		foreach(ResetAnimationData data in ResetAnimationDataList)
		{				
			// Rewind followed by Play restarts each legacy Animation from its first frame.
			data.TargetObject.Rewind();
			data.TargetObject.Play();			
		}

		foreach (ResetAnimatorData data in ResetAnimatorDataList)
		{
			// Replays whichever state layer 0 is currently in, from normalized time 0.
			AnimatorStateInfo info	= data.TargetObject.GetCurrentAnimatorStateInfo(0);
			data.TargetObject.Play(info.nameHash, 0, 0.0f);
		}
	}
	
	/// <summary>
	/// With destroy true, the object is hidden and reparented in the second pooling mode, recycled
	/// when pooled, or destroyed, and EventReceiver is told. The after effect is spawned whether or
	/// not destroy is true.
	/// </summary>
	void Release(bool destroy = true)
	{
		if(destroy == true)
		{
			if(poolingType2 == true && PoolOwner != null)
			{
				gameObject.SetActive(false);
				Owner.parent	= PoolOwner;
			}
			else
			{
				if(pooling == true)
				{
					gameObject.Recycle();
				}
				else
				{
					Destroy(gameObject);
				}				
			}
			if(EventReceiver != null)
			{			
				EventReceiver.SendMessage(FunctionDestroy);
			}
		}		
		
		// 남은 Effect 제거
		if(AfterEffectData.Prefab != null)
		{
			AfterEffectData.Pos = Owner.position;
			EffectManager.Instance.CreateEffect(AfterEffectData, null, false, true);
		}
	}

	/// <summary>
	/// Removes the object without notifying EventReceiver and without spawning the after effect.
	/// </summary>
	void DestroyGameObject()
	{
		if(pooling == true)
		{
			gameObject.Recycle();
		}
		else
		{
			Destroy(gameObject);
		}
	}
	void Update()
	{
		CheckTimeBomb();
		CreateLinkEffects();
		// The flag is cleared right after Release, so one OnPostDestroy leads to one release.
		if(IsReservedRelease)
		{
			Release();
			IsReservedRelease = false;
		}
	}

	/// <summary>
	/// Runs after every Update, so billboards take the camera's final rotation for the frame.
	/// </summary>
	void LateUpdate()
	{
		if( BillBoardTransforms != null && CameraTransform != null)
		{
			for(int i=0; i<BillBoardTransforms.Length; ++i)
			{
				if( BillBoardTransforms[i] != null )
				{
					BillBoardTransforms[i].rotation = CameraTransform.rotation;
				}
				else
				{
					Owner.rotation = CameraTransform.rotation;
				}
			}			
		}
		
		if(IgnoreParentRotation == true)
		{
			Owner.rotation = Quaternion.identity;
		}
	}
		
	void CheckTimeBomb()
	{
		if(DestroyDataList == null || DestroyDataList.Length <= 0)
			return;
		
		for (int i = 0, icount= DestroyDataList.Length; i < icount; i++)
        {
			DestroyData data = DestroyDataList[i];
			
            if (data.IsProcessed)
                continue;
  
            // The entry fires on the first frame its remaining time drops below zero. For example,
            // 0.5 s at a steady 60 fps fires on about the 31st frame.
            data.fStartTime -= Time.deltaTime;
            if (data.fStartTime < 0)
            {
                // Marked before acting, so each entry fires only once per enable.
                data.IsProcessed = true;				
                
                if(data.TargetObject == null) // 타겟 객체가 NULL이면 그냥 자신을 Release한다.
				{
					Release();
				}
				else if(poolingType2 == true && PoolOwner != null)
				{
					data.TargetObject.SetActive(false);
				}
				else
				{
					if(pooling == true)
					{
						data.TargetObject.Recycle();
					}
					else
					{
						Destroy(data.TargetObject);
					}
				}
			}
        }
	}
	
	void CreateLinkEffects()
	{
		if(LinkEffectDataList == null || LinkEffectDataList.Length <= 0)
			return;
		
		for (int i = 0, icount= LinkEffectDataList.Length; i < icount; i++)
        {
			LinkEffectData data = LinkEffectDataList[i];
			
            if (data.IsCreated)
                continue;
  
            data.fStartTime -= Time.deltaTime;
            if (data.fStartTime < 0)
            {
                data.IsCreated = true;
				
				// All Count copies spawn in the same frame at the current owner position; a Count
				// of 0 spawns none.
				for(int j=0; j<data.Count; ++j)
				{
					data.EffectInfo.Pos = Owner.position; 
					EffectManager.Instance.CreateEffect(data.EffectInfo, null);
				}
			}
        }
	}

	private void BuildTypeAction()
	{
		// Only the Iran build type changes anything, by hiding BuildTypeActionGameObject. Every
		// other value leaves the object as authored.
		switch (GlobalData.Instance.mBuildType)
		{
			case BuildType.Quavovo:

				break;
			case BuildType.Thailand:

				break;
			case BuildType.Iran:
				if (BuildTypeActionGameObject != null)
				{
					BuildTypeActionGameObject.SetActive(false);
				}
				break;
		}
	}
}
