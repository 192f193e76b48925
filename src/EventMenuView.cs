using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using TBL;
using WD_Struct;
using WD_ProtocolShop;

public class EventMenuView : MonoBehaviour
{
	public UILabel Label_Title = null;

	public UIGrid Grid_EventList = null;
	public GameObject Obj_EventListItem = null;
	public List<EventListItemView> List_EventViewList = new List<EventListItemView>();

	// 월정액 
	public GameObject	Obj_Beginner = null;
	public GameObject	Obj_Monthly = null;
	public GameObject	Obj_Surprise = null;
	public GameObject	Obj_CancelRule = null;

	// 월정액 팝업관련
	public GameObject Obj_MonthlyPackage_NotYet = null;
	public GameObject	Obj_MonthlyPackage_SoldOut = null;
	public UILabel Label_MonthlyPackage_NeedCost = null;
	public UIGrid Grid_MonthlyPackageReward = null;
	public GameObject 	Obj_MonthlyPackageRewardListItem = null;
	protected List<AttendanceItemView> MonthlyPackageRewardList = new List<AttendanceItemView>();
	public bool IsMonthlyPackageLoaded = false;
	private Texture2D Tex2D_MonthlyPackageImage = null;
	public UITexture UITexture_MonthlyPackage = null;

	// 파워팩 구매관련
	public UILabel Label_SurpriseBasic_NeedCrystal = null;
	public UILabel Label_SurprisePremium_NeedCost = null;
	public UILabel Label_SurpriseRemainTime = null;
	public UIImageButton Btn_BuyBasicSurprise = null;

	public GameObject Obj_PremiumBuyBtn = null;
	public GameObject Obj_PremiumBuyEndBtn = null;

	public GameObject Obj_BasicBuyBtn = null;
	public GameObject Obj_BasicBuyEndBtn = null;

	public bool IsSurprisePackageLoaded = false;
	private Texture2D Tex2D_SurprisePackageImage = null;
	public UITexture UITexture_SurprisePackage = null;

	// 비기너
	public UILabel Label_BeginnerPackage_NeedCost = null;

	public bool IsBeginnerPackageLoaded = false;
	private Texture2D Tex2D_BeginnerPackageImage = null;
	public UITexture UITexture_BeginnerPackage = null;

	public bool IsCancelLoaded = false;

	public UITextList	Label_CancelGuideContent = null;	// 구매취소 규정1

	private bool IsServerRequest = false;

	public 	EventListItemView		SelectItemView = null;

	void Awake()
	{
		if(Label_Title != null)
		{
			Label_Title.text = TableManager.GetETCString( 350002773 );
		}
	}

	public void OnUI()
	{
		gameObject.SetActive(true);
	}

	public void OffUI()
	{
		gameObject.SetActive(false);
	}

	public void InitGameView()
	{
		IsServerRequest = false;
	}



	public void LoadMonthlyPackageGuide( EventListItemView kView )
	{
		if( TownMaster.Instance._EventMenuViewController.Tex2D_MonthlyPackageImage != null )
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			Tex2D_MonthlyPackageImage = TownMaster.Instance._EventMenuViewController.Tex2D_MonthlyPackageImage;
			mat.mainTexture = Tex2D_MonthlyPackageImage;
			UITexture_MonthlyPackage.material = mat;
			IsMonthlyPackageLoaded = true;
			return;
		}

		if(IsMonthlyPackageLoaded == false)
		{
			if( TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.EventMenu )
			{
				TownMaster.Instance.ShowProcessing( true );
			}

			WWWHelper www = WWWHelper.Instance;
			www.OnHttpRequest += OnLoadMonthlyPackageImage;

			string url =  string.Empty;
			url = TableManager.GetEventURLBase(eRegionCode.MAX) + kView.EventShopItem.GuideURL_ForBuy;

			www.get(501, url);
		}
	}

	private void OnLoadMonthlyPackageImage( int iID, WWW www )
	{
		if (iID != 501)
			return;
		WWWHelper.Instance.OnHttpRequest -= OnLoadMonthlyPackageImage;

		if (www.error == null && iID == 501)
		{
			Tex2D_MonthlyPackageImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
			www.LoadImageIntoTexture(Tex2D_MonthlyPackageImage);

			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			mat.mainTexture = Tex2D_MonthlyPackageImage;
			UITexture_MonthlyPackage.material = mat;
			IsMonthlyPackageLoaded = true;
		}

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.ShowProcessing( false );
		}
	}


	public void LoadBeginnerPackageGuide( EventListItemView kView )
	{
		if( TownMaster.Instance._EventMenuViewController.Tex2D_BeginnerPackageImage != null )
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			Tex2D_BeginnerPackageImage = TownMaster.Instance._EventMenuViewController.Tex2D_BeginnerPackageImage;
			mat.mainTexture = Tex2D_BeginnerPackageImage;
			UITexture_BeginnerPackage.material = mat;
			IsBeginnerPackageLoaded = true;
			return;
		}

		if(IsBeginnerPackageLoaded == false)
		{
			if( TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.EventMenu )
			{
				TownMaster.Instance.ShowProcessing( true );
			}

			WWWHelper www = WWWHelper.Instance;
			www.OnHttpRequest += OnLoadBeginnerPackageImage;

			string url =  string.Empty;
			url = TableManager.GetEventURLBase(eRegionCode.MAX) + kView.EventShopItem.GuideURL_ForBuy;

			www.get(502, url);
		}
	}

	private void OnLoadBeginnerPackageImage( int iID, WWW www )
	{
		if (iID != 502)
			return;
		WWWHelper.Instance.OnHttpRequest -= OnLoadBeginnerPackageImage;

		if (www.error == null && iID == 502)
		{
			Tex2D_BeginnerPackageImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
			www.LoadImageIntoTexture(Tex2D_BeginnerPackageImage);

			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			mat.mainTexture = Tex2D_BeginnerPackageImage;
			UITexture_BeginnerPackage.material = mat;
			IsBeginnerPackageLoaded = true;
		}

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.ShowProcessing( false );
		}
	}


	public void LoadSurprisePackageGuide( EventListItemView kView )
	{
		if( TownMaster.Instance._EventMenuViewController.Tex2D_SurprisePackageImage != null )
		{
			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			Tex2D_SurprisePackageImage = TownMaster.Instance._EventMenuViewController.Tex2D_SurprisePackageImage;
			mat.mainTexture = Tex2D_SurprisePackageImage;
			UITexture_SurprisePackage.material = mat;
			IsSurprisePackageLoaded = true;
			return;
		}

		if(IsSurprisePackageLoaded == false)
		{
			if( TownMaster.Instance != null && TownMaster.Instance.TownMainView.NowViewType == TownMainViewController.ViewType.EventMenu )
			{
				TownMaster.Instance.ShowProcessing( true );
			}

			WWWHelper www = WWWHelper.Instance;
			www.OnHttpRequest += OnLoadSurprisePackageImage;

			string url =  string.Empty;
			url = TableManager.GetEventURLBase(eRegionCode.MAX) + kView.EventShopItem.GuideURL_ForBuy;


			www.get(503, url);
		}
	}

	private void OnLoadSurprisePackageImage( int iID, WWW www )
	{
		if (iID != 503)
			return;
		WWWHelper.Instance.OnHttpRequest -= OnLoadSurprisePackageImage;

		if (www.error == null && iID == 503)
		{
			Tex2D_SurprisePackageImage = new Texture2D(www.texture.width, www.texture.height, TextureFormat.RGB24, false);
			www.LoadImageIntoTexture(Tex2D_SurprisePackageImage);

			Material mat = new Material(Shader.Find("Unlit/Transparent Colored"));
			mat.mainTexture = Tex2D_SurprisePackageImage;
			UITexture_SurprisePackage.material = mat;
			IsSurprisePackageLoaded = true;
		}

		if( TownMaster.Instance != null )
		{
			TownMaster.Instance.ShowProcessing( false );
		}
	}



	public void LoadCancelGuide( EventListItemView kView  )
	{
		if(kView == null)
		{
			return;
		}

		if(IsCancelLoaded == false)
		{
			string[] strSplit = CDNString.Instance.GetSubscriptionWithdrawText( eRegionCode.NONE ).Split('\n');
			for(int i=0; i< strSplit.Length; ++i)
			{
				Label_CancelGuideContent.Add( strSplit[i] );
			}

			IsCancelLoaded = true;

			if( TownMaster.Instance != null )
			{
				TownMaster.Instance.ShowProcessing( false );
			}
		}
	}
	private void OnLoadCancelGuide( int iID, WWW www )
	{
		WWWHelper.Instance.OnHttpRequest -= OnLoadCancelGuide;
		if (www.error == null && iID == 402)
		{
			string str = System.Text.Encoding.UTF8.GetString( www.bytes );
			string[] strSplit = str.Split('\n');
			for(int i=0; i< strSplit.Length; ++i)
			{
				Label_CancelGuideContent.Add( strSplit[i] );
			}

			IsCancelLoaded = true;

			if( TownMaster.Instance != null )
			{
				TownMaster.Instance.ShowProcessing( false );
			}
		}
	}

	public void SettingEventList()
	{
		if( Obj_EventListItem == null || Grid_EventList == null)
		{
			return;
		}

		if( UserDataManager.Instance.IsUserLevelChangeForEvent == false && List_EventViewList.Count > 0)
		{
			UpdateEventList();
			return; // 유저 레벨 변동이 있기전에는 리프레쉬 제한 한다.
		}

		TownMaster.Instance.DeleteGridList( Grid_EventList );
		List_EventViewList.Clear();


		if(SolriTroSDKManager.Instance.Conf.newusereventon_yn && UserDataManager.Instance.GetUserCommunity().m_byAttendanceType >= 1)
		{
			MakePromotionListItem();
		}

		for( int i=0; i< TBL.WD_Publish.EventItem.list.Count; ++i)
		{
			if( TBL.WD_Publish.EventItem.list[i].Group_Number != -1 && TBL.WD_Publish.EventItem.list[i].Group_Number != UserDataManager.Instance.MyEventInfo.m_nSurpriseGroupIndex )
			{
				continue; // 패키지 그룹에 의해서 표시 제한
			}

			if( TBL.WD_Publish.EventItem.list[i].Category.Equals( WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE.ToString() ) && UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium >= 1)
			{
				continue; // 프리미엄 파워팩 구매되어 있으면 리스트 생성 안한다.
			}

			if( TBL.WD_Publish.EventItem.list[i].Category.Equals( WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER.ToString() ) && TownMaster.Instance.IsAlreadyPackageBuilderBuy() )
			{
				continue; // 비기너 판매 기간 지났거나 상시 이벤트 없으면 리스트 생성 안한다.
			}
			
			MakeEventListItem(TBL.WD_Publish.EventItem.list[i]);
		}

		UserDataManager.Instance.IsUserLevelChangeForEvent = false;

		Grid_EventList.repositionNow = true;
	}

	public void UpdateEventList()
	{
		for(int i=List_EventViewList.Count-1; i>-1; --i)
		{
			if( List_EventViewList[i].IsPromotionBanner == false)
			{
				if( List_EventViewList[i].EventShopItem.Min_User_Level != -1 && UserDataManager.Instance.GetLevel() < List_EventViewList[i].EventShopItem.Min_User_Level )
				{
					// 유저레벨제한 체크 ( 최소 )
					DestroyImmediate (List_EventViewList[i].gameObject);
					List_EventViewList.Remove(List_EventViewList[i]);
					continue;
				}
				else if( List_EventViewList[i].EventShopItem.Max_User_Level != -1 && UserDataManager.Instance.GetLevel() > List_EventViewList[i].EventShopItem.Max_User_Level )
				{
					// 유저레벨제한 체크 ( 최대 )
					DestroyImmediate (List_EventViewList[i].gameObject);
					List_EventViewList.Remove(List_EventViewList[i]);
					continue;
				}


				if( List_EventViewList[i].EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY.ToString() )
				{
					// 월정액
					WD_Define.PACKAGEITEM_TYPE eType = (WD_Define.PACKAGEITEM_TYPE) Enum.Parse(typeof(WD_Define.PACKAGEITEM_TYPE), List_EventViewList[i].EventShopItem.Category);

					if( UserDataManager.Instance.MyEventInfo.m_byMonthlyCount == 0)
					{
						List_EventViewList[i].SetBanner();
					}
					else 
					{
						List_EventViewList[i].SetBanner_Use();
						List_EventViewList[i].OnRemainDate(UserDataManager.Instance.MyEventInfo.m_byMonthlyCount);
					}
				}
				else if( List_EventViewList[i].EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER.ToString() )
				{
					// 비기너
					if( UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage == 1 || TownMaster.Instance.IsAlreadyPackageBuilderBuy())
					{
						DestroyImmediate (List_EventViewList[i].gameObject);
						List_EventViewList.Remove(List_EventViewList[i]);
						continue;
					}
				}
				else if( List_EventViewList[i].EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE.ToString()
					|| List_EventViewList[i].EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE.ToString() )
				{
					if(UserDataManager.Instance.MyEventInfo.m_bBuySurpriseBasic == 1 && UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium == 1 )
					{
						DestroyImmediate (List_EventViewList[i].gameObject);
						List_EventViewList.Remove(List_EventViewList[i]);
						continue;
					}
				}
			}
		}


	

		Grid_EventList.repositionNow = true;
		Grid_EventList.Reposition();
	}

	public void MakePromotionListItem()
	{
		GameObject obj = Instantiate(Obj_EventListItem) as GameObject;
		EventListItemView kView = obj.GetComponent<EventListItemView>();
		if(kView == null)
		{
			return;
		}

		kView.SetPromotion( EventManager.Instance.GetEventIndexByAttendType(UserDataManager.Instance.GetUserCommunity().m_byAttendanceType) );

		kView.SetTitle( string.Empty);
		kView.SetDesc( string.Empty );
		kView.Msg_Click.target = this.gameObject;

		string strName = "00_";
		kView.SetBanner();

		List_EventViewList.Add(kView);
		
		obj.transform.parent = Grid_EventList.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);

		if(obj.GetComponent<UIPanel>() != null)
			Destroy(obj.GetComponent<UIPanel>());

		kView.Msg_Click.functionName = "OpenPromotionItem";
	}

	public void MakeEventListItem(TBL.WD_Publish.EventItem.Values Item)
	{
		if(Item == null)
		{
			return;
		}

		WD_Define.PACKAGEITEM_TYPE eType = (WD_Define.PACKAGEITEM_TYPE) Enum.Parse(typeof(WD_Define.PACKAGEITEM_TYPE), Item.Category);

		if(eType != WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE)
		{
			// 프리미엄 파워팩이 아니면 유저레벨체크
			if( Item.Min_User_Level != -1 && UserDataManager.Instance.GetLevel() < Item.Min_User_Level )
			{
				// 유저레벨제한 체크 ( 최소 )
				return;
			}
			else if( Item.Max_User_Level != -1 && UserDataManager.Instance.GetLevel() > Item.Max_User_Level )
			{
				// 유저레벨제한 체크 ( 최대 )
				return;
			}

			//비기너도 넘어가자
			if(eType == WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER)
			{
				if( UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage == 1 )
				{
					// 비기너 이미 구매함.
					return;
				}

				TBL.WD_Publish.EventItem.Values kBeginner = TableManager.GetEventShopByCategory( WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER );

				if(kBeginner != null && kBeginner.Builder_Index != -1)
				{
					TBL.WD_Builder.Builder.Values kBuilder = TableManager.GetBuilderByIndex(kBeginner.Builder_Index );

					if(kBuilder != null)
					{
						int nRemain = BuilderController.Instance.GetBuilderRemainTime(kBuilder.BuilderType);
						if(nRemain > 0)
						{
							return; // 판매 기간 지났음.
						}
					}
				}

			}
		}

		if(eType == WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE || eType == WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE)
		{
			if(UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium == 1 && UserDataManager.Instance.MyEventInfo.m_bBuySurpriseBasic == 1 )
			{
				// 파워팩 또는 프리미엄 파워팩 다 사면 안띄운다.
				return;
			}

		}

		if(eType == WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE)
		{
			// 프리미엄하고 같이 움직임
			return;
		}

		GameObject obj = Instantiate(Obj_EventListItem) as GameObject;
		EventListItemView kView = obj.GetComponent<EventListItemView>();
		if(kView == null)
		{
			return;
		}

		kView.EventShopItem = Item;
		kView.SetTitle( Item.Category );
		kView.SetDesc( Item.ItemIndex.ToString() );
		kView.Msg_Click.target = this.gameObject;

		string strName = string.Empty;

		switch(eType)
		{
		case WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY :
			{
				// 월정액
				LoadMonthlyPackageGuide(kView);
				kView.Msg_Click.functionName = "OpenMonthly";

				if( UserDataManager.Instance.MyEventInfo.m_byMonthlyCount == 0)
				{
					kView.SetBanner();
				}
				else 
				{
					kView.SetBanner_Use();
					kView.OnRemainDate(UserDataManager.Instance.MyEventInfo.m_byMonthlyCount);
				}

				strName = "01_";
			}
			break;
		case WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER :
			{
				// 비기너
				LoadBeginnerPackageGuide(kView);
				kView.Msg_Click.functionName = "OpenBiginner";
				kView.SetBanner();

				strName = "02_";
			}
			break;
		case WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE :
			LoadSurprisePackageGuide(kView);
			kView.Msg_Click.functionName = "OpenSurprise";
			kView.SetBanner();
			kView.SetSurprisePackage();

			strName = "03_";
			break;
		case WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE :
			LoadSurprisePackageGuide(kView);
			kView.Msg_Click.functionName = "OpenSurprise";
			kView.SetBanner();
			kView.SetSurprisePackage();

			strName = "04_";
			break;
		}


		strName += Item.Category;

		obj.name += strName;

		List_EventViewList.Add(kView);

		
		obj.transform.parent = Grid_EventList.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);

		if(obj.GetComponent<UIPanel>() != null)
			Destroy(obj.GetComponent<UIPanel>());
	}

	public void RemoveEventItem( int nShopIndex )
	{
		for(int i=0; i<List_EventViewList.Count; ++i)
		{
			EventListItemView kEvent = List_EventViewList[i];
			if(kEvent.EventShopItem != null && kEvent.EventShopItem.ShopIndex == nShopIndex)
			{
				GameObject.Destroy(kEvent.gameObject);
				List_EventViewList.RemoveAt(i);
				Grid_EventList.repositionNow = true;

				return;
			}
		}
	}

	public void SelectEventItem( GameObject Btn)
	{
		EventListItemView kEventItem = Btn.gameObject.GetComponent<EventListItemView>();
		if(kEventItem == null)
		{
			return;
		}
	}


	public void OpenPromotionItem(GameObject Btn)
	{
		EventListItemView kEventItem = Btn.transform.parent.gameObject.GetComponent<EventListItemView>();
		if(kEventItem == null)
		{
			return;
		}

		EventManager.Instance.OpenAttendPromotion( false );
	}

	private void OnShowEventView( NFreeUIView.NFreeUIViewState viewState )
	{
		if( viewState == NFreeUIView.NFreeUIViewState.CLOSED )
		{
			if( TownMaster.Instance != null && TownMaster.Instance._PresentBoxViewController != null )
			{
				TownMaster.Instance._PresentBoxViewController.ReqGiftList( UserDataManager.Instance.GetUserDBKey() );
			}
		}
	}

	public void OpenBiginner(GameObject Btn)
	{
		EventListItemView kEventItem = Btn.transform.parent.gameObject.GetComponent<EventListItemView>();
		if(kEventItem == null)
		{
			return;
		}

		if(PackagePopupView.Instance != null)
		{
			PackagePopupView.Instance.AddData(kEventItem.EventShopItem.ShopIndex);
			PackagePopupView.Instance.ShowPopup();
		}


		SelectItemView = kEventItem;
	}


	public void SettingBeginnerPackage( EventListItemView kView )
	{
		if(Label_BeginnerPackage_NeedCost != null)
		{
			string strCost = kView.EventShopItem.NeedCurrency;
			SolriTroIAPImplement.GetInstance().GetSkuPrice( kView.EventShopItem.CashCode, ref strCost );
			Label_BeginnerPackage_NeedCost.text = strCost;
		}
	}

	public void CloseBiginner()
	{
		if(Obj_Beginner != null)
		{
			Obj_Beginner.SetActive(false);
		}
	}

	public void OpenMonthlyPopup()
	{
		for(int i=0; i<List_EventViewList.Count; ++i)
		{
			EventListItemView kView = List_EventViewList[i];
			if(kView == null || kView.EventShopItem == null)
			{
				continue;
			}

			if(kView.EventShopItem.Category == WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY.ToString())
			{
				OpenMonthlyView( kView );
				return;
			}
		}
	}


	public void OpenMonthlyView(EventListItemView kView)
	{
		// 월정액은 해당 월정액 번들로 표시.

		if( UserDataManager.Instance.MyEventInfo.m_byMonthlyCount > 0 )
		{
			LoadMonthlyPackageGuide(kView); // 보유자만 안내 표시
		}


		SelectItemView = kView;
		
		if(Obj_Monthly != null)
		{
			if( UserDataManager.Instance.MyEventInfo.m_byMonthlyCount == 0)
			{
				if(PackagePopupView.Instance != null)
				{
					PackagePopupView.Instance.AddData(kView.EventShopItem.ShopIndex);
					PackagePopupView.Instance.ShowPopup();
				}

				SelectItemView = kView;
			}
			else
			{
				SettigMonthlyPackageSoldOut();

				if ( Obj_MonthlyPackage_NotYet != null )
				{
					Obj_MonthlyPackage_NotYet.SetActive(false);
				}

				if( Obj_MonthlyPackage_SoldOut != null )
				{
					Obj_MonthlyPackage_SoldOut.SetActive(true);
				}

				Obj_Monthly.SetActive(true);
				BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseMonthly");
			}
		}

	}

	public void OpenMonthly(GameObject Btn)
	{
		EventListItemView kEventItem = Btn.transform.parent.gameObject.GetComponent<EventListItemView>();
		if(kEventItem == null)
		{
			return;
		}

		OpenMonthlyView(kEventItem);

	}


	private void SettingMonthlyPackageNotYet()
	{
		TownMaster.Instance.DeleteGridList( Grid_MonthlyPackageReward );
		MonthlyPackageRewardList.Clear();

		foreach( TBL.WD_MonthPackage.Reward.Values kValue in TBL.WD_MonthPackage.Reward.list )
		{
			GameObject obj = Instantiate(Obj_MonthlyPackageRewardListItem, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			AttendanceItemView kView = obj.GetComponent<AttendanceItemView>();


			kView.SettingMonthlyItem( UserDataManager.Instance.MyEventInfo.m_byMonthlyCount , kValue );

			MonthlyPackageRewardList.Add(kView);

			if( kValue.Index < 10 )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("0");
				sb.Append( kValue.Index.ToString() );

				obj.transform.name = sb.ToString();
			}
			else
			{
				obj.transform.name  = kValue.Index.ToString();	
			}

			obj.transform.parent = Grid_MonthlyPackageReward.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);

			if(obj.GetComponent<UIPanel>() != null)
				Destroy(obj.GetComponent<UIPanel>());

			Grid_MonthlyPackageReward.repositionNow = true;
			Grid_MonthlyPackageReward.Reposition();
		}
	}

	private void SettigMonthlyPackageSoldOut()
	{
		TownMaster.Instance.DeleteGridList( Grid_MonthlyPackageReward );
		MonthlyPackageRewardList.Clear();

		foreach( TBL.WD_MonthPackage.Reward.Values kValue in TBL.WD_MonthPackage.Reward.list )
		{
			GameObject obj = Instantiate(Obj_MonthlyPackageRewardListItem, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			AttendanceItemView kView = obj.GetComponent<AttendanceItemView>();


			kView.SettingMonthlyItem( UserDataManager.Instance.MyEventInfo.m_byMonthlyCount , kValue );

			MonthlyPackageRewardList.Add(kView);


			if( kValue.Index < 10 )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("0");
				sb.Append( kValue.Index.ToString() );

				obj.transform.name = sb.ToString();
			}
			else
			{
				obj.transform.name  = kValue.Index.ToString();	
			}

			obj.transform.parent = Grid_MonthlyPackageReward.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);

			if(obj.GetComponent<UIPanel>() != null)
				Destroy(obj.GetComponent<UIPanel>());

			Grid_MonthlyPackageReward.repositionNow = true;
			Grid_MonthlyPackageReward.Reposition();
		}
	}

	public void CloseMonthly()
	{
		if(Obj_Monthly != null)
		{
			Obj_Monthly.SetActive(false);
		}
	}

	public void OpenSurprise(GameObject Btn)
	{
		EventListItemView kEventItem = Btn.transform.parent.gameObject.GetComponent<EventListItemView>();
		if(kEventItem == null)
		{
			return;
		}

		if(PackagePopupView.Instance != null)
		{
			PackagePopupView.Instance.AddData(kEventItem.EventShopItem.ShopIndex);
			PackagePopupView.Instance.ShowPopup();
		}

		SelectItemView = kEventItem;

	}

	public void SettingSurprise(EventListItemView kView)
	{
		if(kView == null)
		{
			return;
		}


		TBL.WD_Publish.EventItem.Values Basic = new TBL.WD_Publish.EventItem.Values();
		TBL.WD_Publish.EventItem.Values Premium = new TBL.WD_Publish.EventItem.Values();

		for(int i=0; i< TBL.WD_Publish.EventItem.list.Count; ++i)
		{
			if( TBL.WD_Publish.EventItem.list[i].Group_Number ==  UserDataManager.Instance.MyEventInfo.m_nSurpriseGroupIndex)
			{
				if(TBL.WD_Publish.EventItem.list[i].Category == WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE.ToString() )
				{
					Basic = TBL.WD_Publish.EventItem.list[i];
				}

				if(TBL.WD_Publish.EventItem.list[i].Category == WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE.ToString() )
				{
					Premium = TBL.WD_Publish.EventItem.list[i];
				}
			}
		}

		if( Label_SurprisePremium_NeedCost != null )
		{
			string strCost = Premium.NeedCurrency.ToString();
			SolriTroIAPImplement.GetInstance().GetSkuPrice( Premium.CashCode, ref strCost );
			Label_SurprisePremium_NeedCost.text = strCost;
		}

		if( Label_SurpriseBasic_NeedCrystal != null )
		{
			if(Basic.NeedCash > UserDataManager.Instance.GetCash())
			{
				Label_SurpriseBasic_NeedCrystal.color = Color.red;

				if(Btn_BuyBasicSurprise != null)
				{
					Btn_BuyBasicSurprise.isEnabled = false;
				}
			}
			else
			{
				#if UNITY_EDITOR
				Label_SurpriseBasic_NeedCrystal.color = Color.white;
				#else
				Label_SurpriseBasic_NeedCrystal.color = new Color32(246,191,40,255);
				#endif

				if(Btn_BuyBasicSurprise != null)
				{
					Btn_BuyBasicSurprise.isEnabled = true;
				}
			}
			
			Label_SurpriseBasic_NeedCrystal.text = TownMaster.Instance.NumberFormatConverter(Basic.NeedCash);
		}


		if(UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium == 1)
		{
			// 이미 보유중
			Obj_PremiumBuyBtn.SetActive(false);
			Obj_PremiumBuyEndBtn.SetActive(true);
		}
		else
		{
			Obj_PremiumBuyBtn.SetActive(true);
			Obj_PremiumBuyEndBtn.SetActive(false);
		}

		if(UserDataManager.Instance.MyEventInfo.m_bBuySurpriseBasic == 1)
		{
			// 이미 보유중
			Obj_BasicBuyBtn.SetActive(false);
			Obj_BasicBuyEndBtn.SetActive(true);
		}
		else
		{
			Obj_BasicBuyBtn.SetActive(true);
			Obj_BasicBuyEndBtn.SetActive(false);
		}
	}

	public void CloseSurprise()
	{
		if(Obj_Surprise != null)
		{
			Obj_Surprise.SetActive(false);
		}
	}


	public void OpenCancelRule()
	{
		if(Obj_CancelRule != null)
		{
			SettingCancelRule();
			Obj_CancelRule.SetActive(true);

			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseCancelRule");
		}
	}

	public void CloseCancelRule()
	{
		if(Obj_CancelRule != null)
		{
			Obj_CancelRule.SetActive(false);
		}
	}

	public void SettingCancelRule()
	{
		// 구매 규정 초기화

		if(SelectItemView != null)
		{
			LoadCancelGuide( SelectItemView );
		}
	}


	public void BuyBeginner()
	{
		if( SelectItemView == null || SelectItemView.EventShopItem == null )
		{
			return;
		}

		TBL.WD_Publish.EventItem.Values kShopItem = SelectItemView.EventShopItem;

		// 캐쉬 차감 성공하면, 성공하면 기간을 컨트롤.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SolriTroIAPImplement.GetInstance().BuyInAppItem(kShopItem.CashCode, delegate(WD_ProtocolShop.eNetResultShop eResult)
			{
				if(eResult != WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop)
				{
					if(eResult == WD_ProtocolShop.eNetResultShop.eFailure_CashItem_UserCanceled)
					{
						TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350003075));
					}
					else
					{
						TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350002499));	
					}
					CloseBiginner();
					return;
				}
			});
		}
		else
		{
			// 테스트 구매
			TownMaster.Instance.OnNoticeMessage( "비기너 테스트 구매 성공." );
			UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage = 1;

			UpdateEventList();

			CloseBiginner();

			// 빌더 값이 있는 경우 빌더 획득
			if( kShopItem.Builder_Index != -1 )
			{
				TBL.WD_Builder.Builder.Values kBuilderValue = TableManager.GetBuilderByIndex( kShopItem.Builder_Index );
				if( kBuilderValue != null )
				{
					BuilderController.Instance.BuilderRentSuccess( kBuilderValue );
				}

				// 타운으로 이동
				TownMaster.Instance.TownMainView.ChangeView( TownMainViewController.ViewType.TownMenu );	
			}
		}
	}

	public void BuyMonthly()
	{
		if( SelectItemView == null || SelectItemView.EventShopItem == null )
		{
			return;
		}

		TBL.WD_Publish.EventItem.Values kShopItem = SelectItemView.EventShopItem;

		// 캐쉬 차감 성공하면, 성공하면 기간을 컨트롤.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SolriTroIAPImplement.GetInstance().BuyInAppItem(kShopItem.CashCode, delegate(WD_ProtocolShop.eNetResultShop eResult)
			{
				if(eResult != WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop)
				{
					if(eResult == WD_ProtocolShop.eNetResultShop.eFailure_CashItem_UserCanceled)
					{
						TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350003075));
					}
					else
					{
						TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350002499));	
					}
					CloseMonthly();
					return;
				}
			});
		}
		else
		{
			// 테스트 구매
			TownMaster.Instance.OnNoticeMessage( "월정액 테스트 구매 성공." );
			UserDataManager.Instance.MyEventInfo.m_byMonthlyCount = 1;

			UpdateEventList();

			CloseMonthly();
		}
	}


	public void BuySpecialSurprise()
	{
		if( SelectItemView == null || SelectItemView.EventShopItem == null )
		{
			return;
		}

		TBL.WD_Publish.EventItem.Values kShopItem = SelectItemView.EventShopItem;

		// 캐쉬 차감 성공하면, 성공하면 기간을 컨트롤.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			SolriTroIAPImplement.GetInstance().BuyInAppItem(kShopItem.CashCode, delegate(WD_ProtocolShop.eNetResultShop eResult)
			{
				if(eResult != WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop)
				{
					if(eResult == WD_ProtocolShop.eNetResultShop.eFailure_CashItem_UserCanceled)
					{
						TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350003075));
					}
					else
					{
						TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002429), TableManager.GetETCString(350002499));	
					}
					CloseSurprise();
					return;
				}
			});
		}
		else
		{
			// 테스트 구매
			TownMaster.Instance.OnNoticeMessage( "프리미엄 패키지 테스트 구매 성공." );
			UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium = 1;
			UpdateEventList();
			CloseSurprise();
		}
	}

	public void BuyNormalSurprise()
	{
		if( SelectItemView == null )
		{
			return;
		}

		TBL.WD_Publish.EventItem.Values kShopItem =  TableManager.GetBasicSurpriseByPremium(SelectItemView.EventShopItem.ShopIndex);


		if( kShopItem != null && kShopItem.NeedCash > UserDataManager.Instance.GetCash() )
		{	
			// 캐시 부족
			TownMaster.Instance.OnWarnningMessage( TableManager.GetETCString( 350002069 ) );
			return;
		}

		if(kShopItem != null)
		{
			// 캐쉬로 구매
			ReqBuyPackageItem( kShopItem );
		}
	}

	public void ReqBuyPackageItem( TBL.WD_Publish.EventItem.Values kView )
	{
		if(IsServerRequest)
			return;

		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;

		send_proc = delegate(AsyncSocketBase.Recv_Process send_recv_proc)
		{
			CGS_BUY_PACKAGEITEM_REQ cs_packet = CGS_BUY_PACKAGEITEM_REQ.CreateInstance();
			cs_packet.m_nShopIndex = kView.ShopIndex;

			IsServerRequest = true;
			AsyncSocket.Instance.Send( cs_packet, send_recv_proc );
		};

		recv_proc = delegate(object protocol)
		{
			ReaL.Protocol recv_packet = (ReaL.Protocol)protocol;

			if(recv_packet.repository_id() == "WD_ProtocolShop.GSC_BUY_PACKAGEITEM_ACK")
			{
				GSC_BUY_PACKAGEITEM_ACK packet = protocol as GSC_BUY_PACKAGEITEM_ACK;

				UserDataManager.Instance.MyEventInfo.m_bBuySurpriseBasic = 1;

				WD_Struct.UserDataInfo kOldData = UserDataManager.Instance.GetUserData();

				UserDataManager.Instance.SetCash( packet.m_nTotalCashPoint , false);
				string strMemo = "ItemIndex[" + kView.ShopIndex.ToString() + "]";
				PjwdLogUtility.AssetVariance(kOldData, SolriTroLogAsset.AssetVarianceType.Event_BuyPackageItem, strMemo);

				for(int i=0; i<packet.m_GiftList.elementVector.Count; ++i)
				{
					UserDataManager.Instance.AddMyGiftList(packet.m_GiftList.elementVector[i]);

				}

				if( TownMaster.Instance != null )
				{
					TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
				}

				// 유저 데이타 갱신
				TownMaster.Instance.ReflashUserDataView();
			
				// 리스트 갱신
				UpdateEventList();


				// 창닫기
				CloseSurprise();

				TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002428), TableManager.GetETCString(350001228));
				IsServerRequest = false;
			}
			else if(recv_packet.repository_id() == "WD_ProtocolShop.GSC_BUY_PACKAGEITEM_NAK")
			{
				GSC_BUY_PACKAGEITEM_NAK packet = protocol as GSC_BUY_PACKAGEITEM_NAK;
				IsServerRequest = false;

				TownMaster.Instance.DetectTownWarnning( packet.m_wErrorCode , "WD_ProtocolShop" );
			}
		};

		error_proc = delegate(System.Exception error)
		{
			IsServerRequest = false;
		};

		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
}
