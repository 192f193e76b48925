/*
 * Holds one gem list entry's item data and widgets, and toggles its selection sprite through
 * OnSelect and OffSelect.
 */
using UnityEngine;

public class GemSettingListItemView : MonoBehaviour {
	
	public WD_Struct.ItemInfo ItemInfo;
	public int ItemIndex;
	
	public int GemGroupIndex;
	public int GemIndex;
	
	public short GemClass;
	/// <summary>
	/// Both sort methods of the gem panel read this as 99 minus its value.
	/// </summary>
	public short GemPrivateClass;
	
	/// <summary>
	/// Converted to int and compared against GEM_COLOR values when the sort names are built.
	/// </summary>
	public short GemColor;
	public int Count;
	
	public bool IsSelect;
	
	public UISprite Spr_GemImg;
	
	public UILabel Label_GemName;
	public UILabel Label_GemDesc;
	public UILabel Label_GemSettingPrice;
	public UILabel Label_GemCount;
	
	public UIButtonMessage Msg_SelectGem;
	
	public UISprite Spr_SelectImg;
	public UISprite Spr_BGImg;
	
	public void OnSelect()
	{
		IsSelect = true;
		
		Spr_SelectImg.gameObject.SetActive(IsSelect);	
	}
	
	public void OffSelect()
	{
		IsSelect = false;
		
		Spr_SelectImg.gameObject.SetActive(IsSelect);	
	}
}
