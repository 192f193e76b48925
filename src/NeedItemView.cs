/*
 * Shows one required material for a building: its icon, how many the user holds and how many are
 * needed, plus a tooltip and a click target.
 */
using UnityEngine;

public class NeedItemView : MonoBehaviour
{
	public UISprite		Spr_ItemImg;
	public UILabel		Label_HaveCount;
	public UILabel		Label_NeedCount;

	public ToolTipDataView _ToolTipDataView;
	public UIButtonMessage Msg_MaterialInfo;
	
	public void SettingView(int BuildingIndex, int ItemIndex, int NeedCount)
	{
		TBL.WD_Building.BuildingInfo.Values tmpBuildingInfo = TableManager.GetBuildingInfo(BuildingIndex);
		if (tmpBuildingInfo == null)
			return;

		// If either index is -1 the view is left unchanged. The building lookup above serves only
		// as a guard.
		if(BuildingIndex == -1 || ItemIndex == -1)
			return;

		TownMaster.Instance.SetSpriteImage(ref Spr_ItemImg, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);
		Label_HaveCount.text = UserDataManager.Instance.GetItemCountByCode(ItemIndex).ToString();
		Label_NeedCount.text = NeedCount.ToString();

		// Button clicks send their message to the town main view's object.
		Msg_MaterialInfo.target = TownMaster.Instance.TownMainView.gameObject;
		_ToolTipDataView.SettingItemIndex(ItemIndex);
	}
}
