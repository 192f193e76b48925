using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the cash shop screen references and opens or closes its popups; every method checks for
/// null and does nothing when the reference is absent.
/// </summary>
public class MenuCashShop : MonoBehaviour {

	//스크롤뷰 그리드 객체
	public GameObject[] ShopScrollViews;
	/// <summary>
	/// Taps, TapControllerViews and ShopScrollViews are parallel arrays set in the inspector.
	/// </summary>
	public UICheckbox[] Taps;
	public TapObjectView[] TapControllerViews;
	public BuyCashResultController Obj_BuyCashResult;

	public ZenShopBtnView SelectItem;		//선택된 아이템
		public GameObject BuyAcceptWindow;
		public UILabel BuyAcceptWindow_ItemName;
		public UILabel BuyAcceptWindow_NeedCash;
		public UISprite BuyAcceptWindow_Spr_ItemImg;
		public CashShopBuyPanelView BuyAcceptScript;
	
	public UIGrid Category_Package;
	public UIGrid Category_Hero;
	public UIGrid Category_Zen;
	public UIGrid Category_Jewel;
	public UIGrid Category_Resource;
	public UIGrid Category_Shield;
	public UIGrid Category_StageKey;
	private List<GameObject> ResourceItemList = new List<GameObject>();

	public CashShopBuyPanelView _CashShopBuyPanelView;
	
	//영웅 뽑기 PopUp
	public Transform HeroPrefab_Parent;
	public UILabel Label_GetHeroName;
	public UILabel Label_GetHeroClss;
	public GetActionResultView GetNormalItem_1;								//영웅 1회권 구매 Result View. 
	public GetActionResultView GetSpecialItem_1;								//영웅 1회권 구매 Result View.
	public GetHeroesControllerView _GetHeroesControllerView_Special_10;		//영웅 10번 뽑기

	//구슬 뽑기 PopUp
	public GetGemResultView _GetGemResultView_Normal3;		//보석 일반 3회권 구매 Result View.
	public GetGemResultView _GetGemResultView_Normal9;		//보석 일반 9회권 구매 Result View.
	public GetGemResultView _GetGemResultView_Special3;		//보석 특별 3회권 구매 Result View.
	public GetGemResultView _GetGemResultView_Special9;		//보석 특별 9회권 구매 Result View.

	/// <summary>
	/// Uses the gem result view type for the EStone draws, in 3 and 9 draw variants.
	/// </summary>
	public GetGemResultView _GetEStoneResultView_Normal3;		//보석 일반 3회권 구매 Result View.
	public GetGemResultView _GetEStoneResultView_Normal9;		//보석 일반 9회권 구매 Result View.
	
	public GameObject Obj_TapsParent;	
	
	public GameObject CashBuyProcessingObj;	
	
	public GameObject CashShopNoAdmitObj;

	public GameObject Obj_BuyWarnningWindow;

	public GameObject Obj_BuyGuide;			// 나의 기기에서 문제발생 시 팝업

	/// <summary>
	/// Flags marking which package guide images are already loaded, so each is loaded only once.
	/// </summary>
	public bool IsBeginnerPackageBuyGuideLoaded = false;
	public bool IsSurpriseBasicPackageBuyGuideLoaded = false;
	public bool IsSurprisePrimiumPackageBuyGuideLoaded = false;
	public Texture2D Tex2D_BeginnerPackageBuyGuideImage;
	public Texture2D Tex2D_SurpriseBasicPackageBuyGuideImage;
	public Texture2D Tex2D_SurprisePrimiumPackageBuyGuideImage;
	public UITexture UITexture_PackageBuyGuide;
	public UIButtonMessage Msg_BuyPackageItem;

	public GameObject Obj_CancelGuide;		// 구매취소 시 나타나는 팝업
	public bool IsCancelLoaded = false;
	public UITextList Label_CancelGuideContent;
	
	public GameObject Obj_PackageEmpty;

	public bool IsGetHeroStoneStepbyStep = false;
	
	public GetItemResultView _GetItemResultView;
	
	public GameObject Obj_FreeGachaOk;
	
	/// <summary>
	/// Null checks let the shop run in setups where the free gacha marker is not assigned.
	/// </summary>
	public void OnFreeGachaOK()
	{
		if(null != Obj_FreeGachaOk)
			Obj_FreeGachaOk.SetActive(true);
		
	}

	public void OffFreeGachaOK()
	{
		if(null != Obj_FreeGachaOk)
			Obj_FreeGachaOk.SetActive(false);
		
	}
	
	// 구매관련 팝업 열고 닫기
	public void OpenBuyGuide()
	{
		if(null != Obj_BuyGuide)
		{
			Obj_BuyGuide.SetActive(true);
		}				
	}

	public void CloseBuyGuide()
	{
		if(null != Obj_BuyGuide)
		{
			Obj_BuyGuide.SetActive(false);
		}				
	}

	// 구매취소 팝업 열고 닫기
	public void OpenCancelGuideMenu()
	{
		if(Debug.isDebugBuild)
		{
		}
		
		// The back message is only added when the popup really opens, so the back key never calls
		// a close for a popup that is not shown.
		if(null != Obj_CancelGuide)
		{
			Obj_CancelGuide.SetActive(true);

			//뒤로가기 메시지 등록
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseCancelGuideMenu");									
		}		
	}

	public void CloseCancelGuideMenu()
	{
		if(null != Obj_CancelGuide)
		{
			Obj_CancelGuide.SetActive(false);
		}
		
	}	

	public void ClickOneMoreGemBuy()
	{
		if(Debug.isDebugBuild)
		{
		}
		
		// Does nothing if the shop controller singleton does not exist.
		if(null != CashShopViewController.Instance)
		{
			CashShopViewController.Instance.BuyJewel_OneMore();
		}			
	}

	public void GoStoreHouse_Gem()
	{
		// Store house and present box links go through the TownMaster singleton and are skipped
		// when it is absent.
		if(null != TownMaster.Instance)
		{
			TownMaster.Instance.GoToLink(TownMaster.TOWN_LINK.LT_STOREHOUSE_GEM);
		}
	}

	public void GoStoreHouse_Other()
	{
		if(null != TownMaster.Instance)
		{
			TownMaster.Instance.GoToLink(TownMaster.TOWN_LINK.LT_STOREHOUSE_OTHER);
		}
	}

	public void GoPresentBox_Cash()
	{
		if(null != TownMaster.Instance)
		{
			TownMaster.Instance.GoToLink(TownMaster.TOWN_LINK.LT_PRESENTBOX_CASH);
		}
	}
}
