/*
 * Sets a building label to its name, prefixed by a coloured level tag when the level is nonzero.
 */
using UnityEngine;
using System;

public class BuildingInfoIconView : MonoBehaviour, IDisposable 
{
	public UILabel BuildingInfoLabel;
	public void SetBuildingInfo(string name, int level)
	{
		// Level 0 still leaves a leading space, e.g. " Farm".
		if (level != 0)
			BuildingInfoLabel.text = "[F6BF28]Lv." + level + "[-]";
		else
			BuildingInfoLabel.text = string.Empty;	
		
		BuildingInfoLabel.text += " " + name;
	}

	//----------------------------------------------------------------
	#region --- dispose pattern
	
	public void Dispose()
	{
	}	
	#endregion
}
