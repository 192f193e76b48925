/*
 * Shows one building skill entry whose selection and active highlight sprites are switched on and
 * off independently.
 */
using UnityEngine;

using System;

public class BuildingAbilityListItemView : MonoBehaviour 
{
	//Building Setting Index
	public int SkillIndex;	

	// Skill Img
	public UISprite SkillImg;
	public UISprite SelectImg;
	public UISprite ActiveImg;
	public UIButtonMessage SkillMsg;

	/// <summary>
	/// Only the highlight's GameObject is toggled, so SelectImg must be assigned.
	/// </summary>
	public void OnSelect()
	{
		SelectImg.gameObject.SetActive(true);
	}
	public void OffSelect()
	{
		SelectImg.gameObject.SetActive(false);
	}
	public void OnActive()
	{
		ActiveImg.gameObject.SetActive(true);
	}
	public void OffActive()
	{
		ActiveImg.gameObject.SetActive(false);
	}
}
