/*
 * Fills the guardian building's upgrade panel: the base panel plus current and next HP, DP and
 * defender count. SettingUI_POP computes the count for this level and, when there is one, for the
 * next.
 */
using UnityEngine;
using System;

[Serializable]
public class UpgradeUI_Guaridan : BuildingUpgradeUI
{
	public UILabel Label_BuildingLevelUp_Now_HP;
	public UILabel Label_BuildingLevelUp_Next_HP;
	public UILabel Label_BuildingLevelUp_Now_DP;
	public UILabel Label_BuildingLevelUp_Next_DP;
	public UILabel Label_BuildingLevelUp_Now_POP;
	public UILabel Label_BuildingLevelUp_Next_POP;


	public void SettingUI(DefaultBuilding thisDefaultBuilding)
	{
		SettingUIBase(thisDefaultBuilding);
		
		SettingUI_HP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_HP, ref Label_BuildingLevelUp_Next_HP);
		SettingUI_DP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_DP, ref Label_BuildingLevelUp_Next_DP);
		SettingUI_POP(thisDefaultBuilding, ref Label_BuildingLevelUp_Now_POP, ref Label_BuildingLevelUp_Next_POP);
	}

	public void UpdateUI(DefaultBuilding thisDefaultBuilding)
	{
		UpdateUIBase(thisDefaultBuilding);
	}

	/// <summary>
	/// The ref label parameters are not read; the method writes the POP fields directly. Each count
	/// is own defenders plus the guardian buff plus guild defenders, so the buff cancels out of the
	/// shown difference.
	/// </summary>
	public void SettingUI_POP(DefaultBuilding thisDefaultBuilding, ref UILabel NowHp, ref UILabel NextHp)
	{
		int NextLevelBuildingIndex = (int)TableManager.GetBuildingInfo(thisDefaultBuilding.TableIndex).NextBuilding_Index;
		
		// At the top level both labels show the current count.
		if (NextLevelBuildingIndex == -1) {
			//기본 수비병 수 + 추가 건물의 수비병 수
			int NowPOP = 0;
			int NowLevel = TableManager.GetBuildingFunctionInfo(thisDefaultBuilding.TableIndex).DefenseMySoldierAmount + TownMaster.Instance.TownMenuView.NowBuff_GetGuardian_AddDefenceUnitAmount() + (int)TableManager.GetBuildingFunctionInfo(thisDefaultBuilding.TableIndex).DefenseGuildSoldierAmount;
			NowPOP = NowLevel;
			
			Label_BuildingLevelUp_Now_POP.text = NowPOP.ToString();
			Label_BuildingLevelUp_Next_POP.text = NowPOP.ToString();
		}
		else {
			int NowPOP = 0;
			int NowLevel = TableManager.GetBuildingFunctionInfo(thisDefaultBuilding.TableIndex).DefenseMySoldierAmount + TownMaster.Instance.TownMenuView.NowBuff_GetGuardian_AddDefenceUnitAmount() + (int)TableManager.GetBuildingFunctionInfo(thisDefaultBuilding.TableIndex).DefenseGuildSoldierAmount;
			NowPOP = NowLevel;
			
			int NextPOP = 0;
			int NextLevel = TableManager.GetBuildingFunctionInfo((int)NextLevelBuildingIndex).DefenseMySoldierAmount + TownMaster.Instance.TownMenuView.NowBuff_GetGuardian_AddDefenceUnitAmount() + (int)TableManager.GetBuildingFunctionInfo((int)NextLevelBuildingIndex).DefenseGuildSoldierAmount;
			NextPOP = NextLevel;
			
			Label_BuildingLevelUp_Now_POP.text = NowPOP.ToString();
			// Uses NGUI colour tags: for now 8 and next 10 the label reads [FFFFFF]10[DB5A14](+2),
			// with the increase in a second colour.
			Label_BuildingLevelUp_Next_POP.text = "[FFFFFF]" + NextPOP.ToString() + "[DB5A14]" + "(+" + (NextPOP - NowPOP).ToString() + ")";
		}

	}
}
