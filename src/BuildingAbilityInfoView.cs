/*
 * Holds the selected ability item and labels for its name and description.
 */
using UnityEngine;


public class BuildingAbilityInfoView : MonoBehaviour 
{
	//Info View
	public BuildingAbilityListItemView SelectBuildingAbilityView = null;
	public UILabel BuildingAbility_Name;
	public UILabel BuildingAbility_Desc;
}
