using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the shop menu. It keeps one button view per listed item, plus the buy panel for the
/// selected item.
/// </summary>
public class MenuWholeSaleShop : MonoBehaviour {

	public	GameObject				ItemShopPrefab;
	public	UIGrid					ItemShopListGrid;

	public	List< ShopItemBtnView>	ShopItemBtnViews	= new List< ShopItemBtnView>();

	private	ShopItemBtnView			SelectShopItemBtnView;

	public	GameObject				ItemBuyPanel;
	//아이템 이미지
	public 	UILabel					ItemName;//이름()
	public 	UILabel					NeedGold;//필요금액
	public 	UILabel					NeedCrystal;//수정구슬
	public	UIImageButton			Btn_Buy;	//구매버튼
	public 	UISprite				Spr_ItemImg;//구매할 아이템 아이콘

	//운영의 법칙에 따라 구매 가능한 수량을 표시해준다.
	public UILabel  NowBuyItemCount;//현재 구매한 수량
	public UILabel  MaxBuyItemCount;//구매 가능 수량

	public	GameObject				ItemInfoWindow;
	public	ProductItemInfoWindowView		_ProductItemInfoWindowView;
}
