/*
 * Keeps one persistent list of the player's builders, each with a remaining time, and removes
 * timed builders as real time passes. ReLoad or AddRentBuilderList fill the list from server
 * builder records and set IsStart. After that, Update checks every 0.2 seconds, recomputes each
 * timed builder's RemainTime from its StartTime, drops those that reach zero and refreshes the
 * town menu's builder count. The shop and menu screens query the same list, and BuilderRentSuccess
 * plays a voice clip, adds the newly rented builder and refreshes the shop half a second later.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

using ClientCommon;
using TBL;

public class BuilderController : MonoBehaviour
{

	/// <summary>
	/// SpeakBuilder plays element 0 of one of these four arrays, chosen by builder type, so each
	/// needs at least one clip assigned.
	/// </summary>
	public AudioClip[] AudioClips_Dodo;
	public AudioClip[] AudioClips_Rere;
	public AudioClip[] AudioClips_Mimi;
	public AudioClip[] AudioClips_Fafa;

	static BuilderController mInstance = null;
	/// <summary>
	/// Looks for an existing component in the scene first; only if none is found is the prefab
	/// loaded from Resources and marked to survive scene loads.
	/// </summary>
	public static BuilderController Instance
	{
		get
		{
			if (mInstance == null) 
			{
				mInstance = GameObject.FindObjectOfType(typeof(BuilderController)) as BuilderController;
				
				if(mInstance == null)
				{
					GameObject obj = Instantiate(Resources.Load("Prefab/Global/BuilderController")) as GameObject;
					obj.name = "BuilderController";
					mInstance = obj.GetComponent<BuilderController> ();
					
					DontDestroyOnLoad(mInstance.gameObject);
				}
			}
			
			return mInstance;
		}
	}
	
	/// <summary>
	/// The first instance is kept and any later duplicate destroys its whole GameObject, so a
	/// single controller carries the list across scenes.
	/// </summary>
	void Awake()
	{
		if (mInstance == null || mInstance == this) 
		{
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
		else 
		{
			Destroy(gameObject);	
		}
	}

	/// <summary>
	/// Update does nothing until ReLoad or AddRentBuilderList sets this.
	/// </summary>
	private bool IsStart = false;

	void Start () {
	}

	public bool GetIsStart()
	{
		return IsStart;
	}

	public void ReLoad(WD_Struct.UserBuilderInfoList _BuilderInfoList)
	{
		SettingBuilderList(_BuilderInfoList);
		IsStart = true;
	}

	#region Rent_Builder

	public int WorkingBuilderCount = 0;

	/// <summary>
	/// The countdown starts full, so the first expiry check runs about 0.2 s after IsStart is set.
	/// </summary>
	private float mDeltaTime = WORKING_TIME;
	private const float WORKING_TIME = 0.2f;
	
	void Update ()
	{
		if (!IsStart)
			return;
		
		mDeltaTime -= Time.deltaTime;

		if (mDeltaTime < 0)
		{
			CheckRentBuilderTime ();
			// Resetting to the full interval, rather than adding it, drops any overshoot from a
			// long frame.
			mDeltaTime = WORKING_TIME;
		}
	}

	/// <summary>
	/// RemainTime is the server's seconds minus the real seconds elapsed, rounded up. For example,
	/// m_nRemainSec 600 and 12.3 s elapsed gives 600 - 13 = 587. realtimeSinceStartup ignores
	/// Time.timeScale, so pausing the game does not stop the countdown.
	/// </summary>
	private void CheckRentBuilderTime()
	{
		for (int i = 0; i < RentBuilderList.Count; ++i)
		{
			// Permanent builders are skipped, so their RemainTime stays 0.
			if (!RentBuilderList[i].IsRentBuilder)
				continue;
			
			RentBuilderList[i].RemainTime = RentBuilderList[i].UserBuilderInfo.m_nRemainSec - (int)Mathf.Ceil(Time.realtimeSinceStartup - RentBuilderList[i].StartTime);

			if(RentBuilderList[i].RemainTime <= 0)
			{
				RemoveRentBuilder(RentBuilderList[i].UserBuilderInfo);

				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.TownMenuView.SetBuilderCount();
				}
			}
		}
	}

	#endregion Rent_Builder

	#region BuilderList	

	/// <summary>
	/// AddRentBuilderList keeps this to one entry per builder type, and SettingBuilderList clears
	/// it before a full reload.
	/// </summary>
	public List<RentBuilderSet> RentBuilderList = new List<RentBuilderSet>();

	private void SettingBuilderList(WD_Struct.UserBuilderInfoList _BuilderInfoList)
	{
		RentBuilderList.Clear ();
		for (int i = 0; i < _BuilderInfoList.elementVector.Count; i++)
		{
			AddRentBuilderList(_BuilderInfoList.elementVector[i]);
		}
	}

	private void RemoveRentBuilder(WD_Struct.UserBuilderInfo _BuilderInfo)
	{
		for (int i = 0; i < RentBuilderList.Count; i++)
		{
			if(_BuilderInfo.m_eBuilderType == RentBuilderList[i].UserBuilderInfo.m_eBuilderType)
			{
				RentBuilderList.Remove(RentBuilderList[i]);
			}
		}
	}

	/// <summary>
	/// An entry of the same type gets the new remaining seconds and its clock restarts. Otherwise
	/// the builder table decides. A positive table Time means a timed builder, added only while the
	/// server reports time left. A Time of zero or less means a permanent builder, added with
	/// IsRentBuilder false.
	/// </summary>
	public void AddRentBuilderList(WD_Struct.UserBuilderInfo BuilderInfo)
	{
		bool IsAlreadyRent = false;

		for (int i = 0; i < RentBuilderList.Count; i++) {
			if(BuilderInfo.m_eBuilderType == RentBuilderList[i].UserBuilderInfo.m_eBuilderType)
			{
				IsAlreadyRent = true;
				RentBuilderList[i].UserBuilderInfo.m_nRemainSec = BuilderInfo.m_nRemainSec;
				RentBuilderList[i].StartTime = Time.realtimeSinceStartup;
			}
		}
		
		if (IsAlreadyRent == false) 
		{
			if(TableManager.GetBuilderByType(BuilderInfo.m_eBuilderType.ToString()).Time > 0)
			{
				if(BuilderInfo.m_nRemainSec > 0)
				{
					RentBuilderSet NewBuilder = new RentBuilderSet();
					NewBuilder.IsRentBuilder = true;
					NewBuilder.UserBuilderInfo = BuilderInfo;
					NewBuilder.StartTime = Time.realtimeSinceStartup;
					
					RentBuilderList.Add(NewBuilder);
				}
			}
			else
			{
				RentBuilderSet NewBuilder = new RentBuilderSet();
				NewBuilder.IsRentBuilder = false;
				NewBuilder.UserBuilderInfo = BuilderInfo;
				NewBuilder.StartTime = Time.realtimeSinceStartup;
				
				RentBuilderList.Add(NewBuilder);
			}
		}

		IsStart = true;
	}

	/// <summary>
	/// True for any entry of that type, timed or permanent, whatever time it has left.
	/// </summary>
	public bool GetAlreadyBuy(string BuilderType)
	{
		for (int i = 0; i < RentBuilderList.Count; i++) 
		{
			if(RentBuilderList[i].UserBuilderInfo.m_eBuilderType.ToString() == BuilderType)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Maps the table index to a builder type and answers from the first matching entry's
	/// RemainTime. A permanent builder (RemainTime 0), an unknown index or no entry gives false.
	/// </summary>
	public bool GetAlreadyBuyAllType(int BuilderIndex)
	{
		TBL.WD_Builder.Builder.Values Table = TableManager.GetBuilderByIndex (BuilderIndex);
		if(Table != null)
		{
			for (int i = 0; i < RentBuilderList.Count; i++)
			{
				if(RentBuilderList[i].UserBuilderInfo.m_eBuilderType.ToString() == Table.BuilderType)
				{
					if(RentBuilderList[i].RemainTime > 0)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns 0 both for an absent type and for a permanent builder.
	/// </summary>
	public int GetBuilderRemainTime(string BuilderType)
	{
		for (int i = 0; i < RentBuilderList.Count; i++) 
		{
			if(BuilderType == RentBuilderList[i].UserBuilderInfo.m_eBuilderType.ToString())
			{
				return RentBuilderList[i].RemainTime;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Counts one base builder plus one per list entry; two entries give 3.
	/// </summary>
	public int GetMaxBuilderCount()
	{
		int MaxBuilderCount = 1;
		
		MaxBuilderCount += RentBuilderList.Count;

		return MaxBuilderCount;
	}

	#endregion BuilderList

	#region BuyResult

	public void SpeakBuilder(TBL.WD_Builder.Builder.Values BuilderTable)
	{
		// Enum.Parse throws if the table's BuilderType string is not a BUILDER_TYPE name.
		WD_Define.BUILDER_TYPE BuilderType = (WD_Define.BUILDER_TYPE)System.Enum.Parse(typeof(WD_Define.BUILDER_TYPE), BuilderTable.BuilderType);
		switch (BuilderType) 
		{
			case WD_Define.BUILDER_TYPE.BUILDER_NONE :		SoundEffectModule.PlayEffect(AudioClips_Dodo[0]);	break;
			case WD_Define.BUILDER_TYPE.BUILDER_1 :			SoundEffectModule.PlayEffect(AudioClips_Rere[0]);	break;
			case WD_Define.BUILDER_TYPE.BUILDER_2 :			SoundEffectModule.PlayEffect(AudioClips_Mimi[0]);	break;
			case WD_Define.BUILDER_TYPE.BUILDER_3 :			SoundEffectModule.PlayEffect(AudioClips_Fafa[0]);	break;
			default :										SoundEffectModule.PlayEffect(AudioClips_Dodo[0]);	break;
		}
	}

	public void BuilderRentSuccess(TBL.WD_Builder.Builder.Values BuilderTable)
	{
		SpeakBuilder (BuilderTable);

		// The new record takes the table's full Time as its remaining seconds, so the countdown
		// starts from the whole rental period.
		WD_Struct.UserBuilderInfo BuilderInfo = new WD_Struct.UserBuilderInfo ();
		
		BuilderInfo.m_eBuilderType = (WD_Define.BUILDER_TYPE)System.Enum.Parse (typeof(WD_Define.BUILDER_TYPE), BuilderTable.BuilderType);
		BuilderInfo.m_nRemainSec = BuilderTable.Time;
		
		BuilderController.Instance.AddRentBuilderList (BuilderInfo);
		
		// Starting the coroutine by name means the string must match the method name exactly.
		StartCoroutine ("UpdateShopList");
	}
	
	/// <summary>
	/// After 0.5 s, rebuilds the shop list, drops the pending back-button message and updates the
	/// builder count; nothing happens if the town or its shop view is absent.
	/// </summary>
	private IEnumerator UpdateShopList()
	{
		yield return new WaitForSeconds (0.5f);

		if(TownMaster.Instance != null)
		{
			if(TownMaster.Instance._BuilderShopView != null)
			{
				TownMaster.Instance._BuilderShopView.UpdateBuilderShopList();
				
				BackButtonManager.Instance.DeleteBackMessage();
				TownMaster.Instance.TownMenuView.SetBuilderCount();

			}
		}
	}
	
	#endregion BuyResult
}

/// <summary>
/// StartTime is the realtimeSinceStartup value from when m_nRemainSec was last set, and
/// CheckRentBuilderTime derives RemainTime from both.
/// </summary>
public class RentBuilderSet
{
	public int RemainTime = 0;
	public float StartTime = 0;
	public bool IsWorking = false;

	public WD_Struct.UserBuilderInfo UserBuilderInfo = new WD_Struct.UserBuilderInfo();
	public bool IsRentBuilder = true;
}
