/*
 * Sets up and refreshes the statue's upgrade panel using only the shared base logic.
 */
using UnityEngine;
using System;

[Serializable]
public class UpgradeUI_Statue : BuildingUpgradeUI
{
	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}
}
