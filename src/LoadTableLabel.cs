/*
 * Fills one NGUI label from a string table picked by NowtableType and LabelIndex, wraps the result
 * in AddFrontString and AddRearString, then removes the component. Start either writes the text at
 * once or, when WaitForLoadTable or SetOnEnable is set, hands off to the SettingLabel coroutine,
 * which OnEnable can also start. A random index range, if set, is applied in Start before either
 * path reads LabelIndex.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LoadTableLabel : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		// Both bounds must be positive to override LabelIndex. Range on ints excludes the upper
		// bound, so min 3 and max 5 gives 2, 3 or 4.
		if(randomIndexMin > 0 && randomIndexMax >0)
			LabelIndex = UnityEngine.Random.Range(randomIndexMin-1,randomIndexMax);


		if(!WaitForLoadTable && !SetOnEnable)
		{
			// Text is written and the component destroyed only when all three hold; otherwise the
			// component stays and the label keeps its text.
			if(IsActive && LabelIndex != -1 && Label_Target != null)
			{
				if(NowtableType == TableType.EtcTable)
				{
					Label_Target.text = AddFrontString + TableManager.GetETCString(LabelIndex,eRegionCode.NONE) + AddRearString;
				}
				else if(NowtableType == TableType.OptionTable)
				{
					Label_Target.text = AddFrontString + TableManager.GetOptionMessageString(LabelIndex,eRegionCode.NONE) + AddRearString;
				}
				else if(NowtableType == TableType.TutorialString)
				{
					Label_Target.text = AddFrontString + TableManager.GetTutorialString(LabelIndex,eRegionCode.NONE) + AddRearString;
				}
				else if(NowtableType == TableType.HeroTypeName)
				{
					// Name lookups take no region code, unlike the message tables above.
					Label_Target.text = AddFrontString + TableManager.GetHeroTypeName(LabelIndex) + AddRearString;
				}
				else if(NowtableType == TableType.HeroName)
				{
					Label_Target.text = AddFrontString + TableManager.GetHeroName(LabelIndex) + AddRearString;
				}
				else if(NowtableType == TableType.ItemName)
				{
					Label_Target.text = AddFrontString + TableManager.GetItemName(LabelIndex) + AddRearString;
				}
				else if(NowtableType == TableType.NPCName)
				{
					Label_Target.text = AddFrontString + TableManager.GetNPCNameString(LabelIndex) + AddRearString;
				}
				else if(NowtableType == TableType.LoginString)
				{
					Label_Target.text = AddFrontString + TableManager.GetLoginString(LabelIndex,eRegionCode.NONE) + AddRearString;
				}

				Destroy(this);
			}
		}
		else{
			// The coroutine is started by name, so the method must stay named SettingLabel.
			StartCoroutine("SettingLabel");
		}
	}


	void OnEnable()
	{
		if(SetOnEnable)
		{
			StartCoroutine("SettingLabel");
		}
	}


	/// <summary>
	/// Waits for the relevant table flag, writes the same text as Start, then destroys the
	/// component whether or not anything was written.
	/// </summary>
	IEnumerator SettingLabel()
	{
		// Login strings have their own load flag, which is polled every frame until it is set.
		if(NowtableType == TableType.LoginString)
		{
			// This waits until the table has finished loading.
			while(!TableManager.isLoadedLoginStringTable)
			{
				yield return 0;
			}
		}
		else if(!TableManager.isLoadedString)
		{
			yield return 0;
		}

		if(IsActive && LabelIndex != -1 && Label_Target != null)
		{
			if(NowtableType == TableType.EtcTable)
			{
				Label_Target.text = AddFrontString + TableManager.GetETCString(LabelIndex,eRegionCode.NONE) + AddRearString;
			}
			else if(NowtableType == TableType.OptionTable)
			{
				Label_Target.text = AddFrontString + TableManager.GetOptionMessageString(LabelIndex,eRegionCode.NONE) + AddRearString;
			}
			else if(NowtableType == TableType.TutorialString)
			{
				Label_Target.text = AddFrontString + TableManager.GetTutorialString(LabelIndex,eRegionCode.NONE) + AddRearString;
			}
			else if(NowtableType == TableType.HeroTypeName)
			{
				Label_Target.text = AddFrontString + TableManager.GetHeroTypeName(LabelIndex) + AddRearString;
			}
			else if(NowtableType == TableType.HeroName)
			{
				Label_Target.text = AddFrontString + TableManager.GetHeroName(LabelIndex) + AddRearString;
			}
			else if(NowtableType == TableType.ItemName)
			{
				Label_Target.text = AddFrontString + TableManager.GetItemName(LabelIndex) + AddRearString;
			}
			else if(NowtableType == TableType.NPCName)
			{
				Label_Target.text = AddFrontString + TableManager.GetNPCNameString(LabelIndex) + AddRearString;
			}
			else if(NowtableType == TableType.LoginString)
			{
				Label_Target.text = AddFrontString + TableManager.GetLoginString(LabelIndex,eRegionCode.NONE) + AddRearString;
			}
		}

		Destroy(this);
	}


	public TableType NowtableType;
	public UILabel Label_Target;

	/// <summary>
	/// -1 means no entry, and both Start and SettingLabel skip writing while it holds.
	/// </summary>
	public int LabelIndex = -1;
	public string AddFrontString = string.Empty;
	public string AddRearString = string.Empty;
	public bool IsActive;
	public bool SetOnEnable;
	public bool WaitForLoadTable;

	
	/// <summary>
	/// Defaults of -1 leave the random override off.
	/// </summary>
	public int randomIndexMin =-1;
	public int randomIndexMax =-1;
	
	public enum TableType
	{
		EtcTable,
		OptionTable,
		TutorialString,
		HeroTypeName,
		HeroName,
		ItemName,
		NPCName,
		LoginString,
	}
}
