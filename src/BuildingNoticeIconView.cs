/*
 * Sets up a building notice icon that opens a town building's view. Each Set method does the same
 * three steps with its own values. It points the button message at the town main view's game
 * object, swaps the icon sprite and records the building's view type in the attached
 * ChangeViewParameter. All three fields must be assigned before any Set call. Each call overwrites
 * all of them, so the last call decides what the icon shows and which view it names.
 */
using UnityEngine;

public class BuildingNoticeIconView : MonoBehaviour {
		
	public UISprite Spr_Icon;
	public UIButtonMessage Msg_Link;

	/// <summary>
	/// Written by every Set method but never created here, so it must already be assigned.
	/// </summary>
	public ChangeViewParameter _ChangeViewParameter;

	public void SetItemShop()
	{
		// The target is read from the TownMaster singleton when the method runs, so the singleton
		// and its TownMainView must exist at that point.
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild02";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_WHOLESALE_SHOP;		
	}
	
	public void SetGemMix()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild08";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_GemMix;
	}
	
	public void SetCrystalTemple()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild07";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_CRYSTALASSOCIATION;
	}
	
	public void SetAltar()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild06";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_ALTAR;
	}
	
	public void SetBlackSmith()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild04";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_BLACKSMITH;
	}
	
	public void SetGuardian()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild05";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_GUARDIAN;
	}

	public void SetProductSoldier()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild03";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_BARRACK;
	}

	public void SetProductItemn()
	{
		Msg_Link.target = TownMaster.Instance.TownMainView.gameObject;
		Spr_Icon.spriteName = "IconBuild01";
		_ChangeViewParameter.ViewType = TownMainViewController.ViewType.BT_ProductItem;
	}
}
