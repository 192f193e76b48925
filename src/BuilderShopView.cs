using System.Collections.Generic;
using System;

using System.Linq;

using UnityEngine;
using ReaL;

using TBL;

using WD_Define;
using WD_Struct;

using NTM;
using CustomLib;
#if UNITY_IPHONE
using IAPiOS_Cs;
#endif
#if UNITY_ANDROID && UNITY_SAMSUNG
using Samsung.Osp;
#endif

public class BuilderShopView : MonoBehaviour 
{
	public bool IsServerRequest = false;
#region Prefabs
	public UIGrid Grid_BuilderShopList;
	public GameObject BuilderShopListItem;

	public UIViewport CameraViewport;
#endregion

#region BuilderListView
	public List<BuilderListItemView> List_BuilderViewList = new List<BuilderListItemView>();
	public BuilderListItemView SelectBuilderListItemView = null;
	
	public GameObject Obj_BuyAccept;
	public UILabel Label_BuyAcceptBuilderName;
	public Transform Trans_3DParent;
	public GameObject Obj_3DInst;
	public Animation Ani_Builder;
	public GameObject Obj_CrystalPrice;
	public UILabel Label_NeedCrystalPrice;
	public GameObject Obj_InAppPrice;
	public UILabel Label_NeedInAppPrice;

	public GameObject Obj_NoticeWindow;

	public GameObject Obj_BuilderDodo;
	public GameObject Obj_BuilderRere;
	public GameObject Obj_BuilderMimi;
	public GameObject Obj_BuilderFafa;
#endregion

#region Init
	public int WorkingCheckBuilderCount;
	
	void Awake()
	{
		if( Obj_BuilderDodo == null )
			Obj_BuilderDodo = BundleResources.Load(UnitManager.Instance.Prefab_DodoPath) as GameObject;
		if( Obj_BuilderRere == null )
			Obj_BuilderRere = BundleResources.Load(UnitManager.Instance.Prefab_RerePath) as GameObject;
		if( Obj_BuilderMimi == null )
			Obj_BuilderMimi = BundleResources.Load(UnitManager.Instance.Prefab_MimiPath) as GameObject;
		if( Obj_BuilderFafa == null )
			Obj_BuilderFafa = BundleResources.Load(UnitManager.Instance.Prefab_FafaPath) as GameObject;
	}

	public void UpdateBuilderShopList()
	{
		OffBuyAcceptWindow();
		CloseNoticeWindow();
		for( int cnt = 0; cnt < List_BuilderViewList.Count ; ++cnt )
		{
			List_BuilderViewList[cnt].UpdateView();
		}
	}
#endregion

#region Settings
	public void SettingBuilderShop()
	{
		TownMaster.Instance.DeleteGridList(Grid_BuilderShopList);
		List_BuilderViewList.Clear();
		
		for(int cnt = 0; cnt < TBL.WD_Builder.Builder.list.Count; ++cnt)
		{
			AddBuilderList(TBL.WD_Builder.Builder.list[cnt]);	
		}
	}
	public void AddBuilderList(TBL.WD_Builder.Builder.Values BuilderTable)
	{
		if(BuilderTable == null)
			return;
		
		GameObject NewObject = Instantiate(BuilderShopListItem, new Vector3(0, 0, 0),Quaternion.identity) as GameObject;
		BuilderListItemView ItemView = NewObject.GetComponent<BuilderListItemView>();
		ItemView.SettingItem(BuilderTable);

		if(ItemView.Obj_3DInst != null)
		{
			GameObject.Destroy(ItemView.Obj_3DInst);
		}

		BUILDER_TYPE BuilderTypeEnum = (BUILDER_TYPE)Enum.Parse(typeof(BUILDER_TYPE), BuilderTable.BuilderType);

		switch(BuilderTypeEnum)
		{
		case BUILDER_TYPE.BUILDER_1:
			ItemView.Obj_3DInst = Instantiate(Obj_BuilderRere) as GameObject;
			if(ItemView.Obj_3DInst != null)
			{
				if(ItemView.IsAlreadyBuy || ItemView.IsRent == true)
					ItemView.SetBuilderState_Working();
				else
					ItemView.SetBuilderState_Idle();
			}
			break;
		case BUILDER_TYPE.BUILDER_2:
			ItemView.Obj_3DInst = Instantiate(Obj_BuilderMimi) as GameObject;
			if(ItemView.Obj_3DInst != null)
			{
				if(ItemView.IsAlreadyBuy || ItemView.IsRent == true)
					ItemView.SetBuilderState_Working();
				else
					ItemView.SetBuilderState_Idle();
			}
			break;
		case BUILDER_TYPE.BUILDER_3:
			ItemView.Obj_3DInst = Instantiate(Obj_BuilderFafa) as GameObject;
			if(ItemView.Obj_3DInst != null)
			{
				if(ItemView.IsAlreadyBuy || ItemView.IsRent == true)
					ItemView.SetBuilderState_Working();
				else
					ItemView.SetBuilderState_Idle();
			}
			break;
		default:
			ItemView.Obj_3DInst = Instantiate(Obj_BuilderDodo) as GameObject;
			if(ItemView.Obj_3DInst != null)
			{
				if(ItemView.IsAlreadyBuy || ItemView.IsRent == true)
					ItemView.SetBuilderState_Working();
				else
					ItemView.SetBuilderState_Idle();
			}
			break;
		}

		// 3D Model Setting
		NGUITools.SetLayer(ItemView.Obj_3DInst, LayerMask.NameToLayer("GUI"));
		
		// 2D, 3D Billboard
		ItemView.Obj_3DInst.transform.parent = ItemView.Trans_3DParent;
		ItemView.Obj_3DInst.transform.localPosition = new Vector3(0, 0, 0);
		ItemView.Obj_3DInst.transform.localScale = new Vector3(100f, 100f, 100f);
		ItemView.Obj_3DInst.transform.localEulerAngles = new Vector3(15.0f, 203.0f, 5.0f);

		ItemView.Msg_SelectItem.target = this.gameObject;
		for( int btnCnt = 0; btnCnt < ItemView.List_MsgBtns.Count; btnCnt++ )
		{
			ItemView.List_MsgBtns[btnCnt].target = this.gameObject;
		}
	
		NewObject.transform.name = BuilderTable.Index.ToString();
		NewObject.transform.parent = Grid_BuilderShopList.transform;
		NewObject.transform.localPosition = new Vector3(0, 0, 0);
		NewObject.transform.localScale = new Vector3(1, 1, 1);

		if(NewObject.GetComponent<UIPanel>() != null)
			Destroy(NewObject.GetComponent<UIPanel>());

		List_BuilderViewList.Add(ItemView);

		Grid_BuilderShopList.Reposition();
		Grid_BuilderShopList.repositionNow = true;
	}
#endregion
	
#region BuyAccept Window
	// Buy Attention Window
	public void OpenNoticeWindow()
	{
		if( Obj_NoticeWindow != null )
		{
			Obj_NoticeWindow.SetActive(true);
		}
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseNoticeWindow", null);
	}
	public void CloseNoticeWindow()
	{
		if( Obj_NoticeWindow != null )
		{
			Obj_NoticeWindow.SetActive(false);
		}
	}

	public void OnBuyAcceptWindowForce()
	{
		CloseNoticeWindow();
		BackButtonManager.Instance.DeleteBackMessage();
		
		if(SelectBuilderListItemView != null)
		{
			SettingBuyAcceptWindow(SelectBuilderListItemView);
			OnBuyAcceptWindow();
		}
	}
	
	public void SelectShopItem(GameObject Btn)
	{
		BuilderListItemView SelectView = Btn.transform.parent.GetComponent<BuilderListItemView>();
		if(SelectView != null)
		{
			SelectBuilderListItemView = SelectView;

			// Check
			if(TownMaster.Instance.GetMaxBuilderCount() < TownMaster.Instance.GetNowRealWorkingBuilder())
			{
				OpenNoticeWindow();
				return;
			}

			SettingBuyAcceptWindow(SelectBuilderListItemView);
			OnBuyAcceptWindow();
		}
	}

	public void SelectShopItemInApp(GameObject Btn)
	{
		BuilderListItemView SelectView = Btn.transform.parent.GetComponent<BuilderListItemView>();
		if(SelectView != null)
		{
			SelectBuilderListItemView = SelectView;

			// Check
			if(TownMaster.Instance.GetMaxBuilderCount() < TownMaster.Instance.GetNowRealWorkingBuilder())
			{
				OpenNoticeWindow();
				return;
			}

			SettingBuyAcceptWindow(SelectBuilderListItemView);
			OnBuyAcceptWindow();
		}
	}
	
	public void SettingBuyAcceptWindow(BuilderListItemView SelectItemView)
	{
		if(SelectItemView == null)
			return;

		Label_BuyAcceptBuilderName.text = TableManager.GetETCString(SelectItemView.BuilderTableItem.Name);

		if(Obj_3DInst != null)
		{
			GameObject.Destroy(Obj_3DInst);
		}

		// 빌더 타입에 맞게 Rendering Texture에 Instance
		
		BUILDER_TYPE BuilderTypeEnum = (BUILDER_TYPE)Enum.Parse(typeof(BUILDER_TYPE), SelectItemView.BuilderTableItem.BuilderType);
		
		switch(BuilderTypeEnum)
		{
		case BUILDER_TYPE.BUILDER_1:
			Obj_3DInst = Instantiate(Obj_BuilderRere) as GameObject;
			break;
		case BUILDER_TYPE.BUILDER_2:
			Obj_3DInst = Instantiate(Obj_BuilderMimi) as GameObject;
			break;
		case BUILDER_TYPE.BUILDER_3:
			Obj_3DInst = Instantiate(Obj_BuilderFafa) as GameObject;
			break;
		default:
			Obj_3DInst = Instantiate(Obj_BuilderDodo) as GameObject;
			break;
		}

		// Play UI Idle Animation
		ResidentDabi Dabi = Obj_3DInst.GetComponent<ResidentDabi>();
		if( Dabi != null )
		{
			Ani_Builder = Obj_3DInst.GetComponentInChildren<Animation>();
			
			if(Ani_Builder != null )
			{
				Ani_Builder.clip = Dabi.Animations.UI_Idle;
				Ani_Builder.Play();
			}
		}
		
		// 3D Model Setting
		NGUITools.SetLayer(Obj_3DInst, LayerMask.NameToLayer("GUI"));
		
		// 2D, 3D Billboard
		Obj_3DInst.transform.parent = Trans_3DParent;
		Obj_3DInst.transform.localPosition = new Vector3(0, 0, 0);
		Obj_3DInst.transform.localScale = new Vector3(100f, 100f, 100f);
		Obj_3DInst.transform.localEulerAngles = new Vector3(15.0f, 203.0f, 5.0f);

		// Price can differ to IAP
		// 1 : In-App price
		// 0 : Crystal price
		if(SelectItemView.BuilderTableItem.IsIAP == 0)
		{
			Obj_CrystalPrice.SetActive(true);
			Label_NeedCrystalPrice.text = TownMaster.Instance.NumberFormatConverter(SelectItemView.BuilderTableItem.NeedCrystal);
			
			if(UserDataManager.Instance.GetCash() < SelectItemView.BuilderTableItem.NeedCrystal)
				Label_NeedCrystalPrice.color = Color.red;
			else
				Label_NeedCrystalPrice.color = new Color32(246, 191, 40, 255);

			Obj_InAppPrice.SetActive(false);
		}
		else
		{
			Obj_CrystalPrice.SetActive(false);
			Obj_InAppPrice.SetActive(true);
			
			// Google Cash Real Price
			string CashPrice = String.Empty;
			SolriTroIAPImplement.GetInstance().GetSkuPrice(SelectItemView.BuilderTableItem.IAP_CashCode, ref CashPrice);
			Label_NeedInAppPrice.text = CashPrice;
		}
	}

	public void OnBuyAcceptWindow()
	{
		Obj_BuyAccept.SetActive(true);
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "OffBuyAcceptWindow", null);
	}
	public void OffBuyAcceptWindow()
	{
		Obj_BuyAccept.SetActive(false);
	}
#endregion
	
#region AlreadyBuyBuilder
	public void NeedPreBuilder()
	{
		TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003115));
	}
	public void AlreadyBuyBuilder(GameObject Btn)
	{
		BuilderListItemView SelectView = Btn.transform.parent.parent.parent.GetComponent<BuilderListItemView>();
		if(SelectView != null)
		{
			BuilderController.Instance.SpeakBuilder(SelectView.BuilderTableItem);
		}

		TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003114));
	}
#endregion

#region Request Buy
	public void OnCompleteBuyItemForBuilder( WD_ProtocolShop.eNetResultShop eResult )
	{
		if( eResult == WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop )
		{
			// 빌더 구입 성공
			BuilderController.Instance.BuilderRentSuccess(SelectBuilderListItemView.BuilderTableItem);
		}
		else if( eResult == WD_ProtocolShop.eNetResultShop.eFailure_CashItem_UserCanceled )
		{
			TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350003075) );
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetErrorMessage((int)eResult, "WD_ProtocolShop", GlobalData.Instance.mRegionCode));
		}
	}
	public void BuyBuilder()
	{
		// In Game Restore block
		// 일시적인 통신장애로 In-App 네트워크 실패시 일부 블럭 처리
		if(SolriTroIAPImplement.IsBlockBuy())
			return;

		if(SelectBuilderListItemView == null)
			return;
	
		// IAP Buy
		if(SelectBuilderListItemView.BuilderTableItem.IsIAP == 1) 
		{
			if( Debug.isDebugBuild )
			{
				Debug.Log ("[InAppPurchase] : TownScene  IAP_CashCode["+SelectBuilderListItemView.BuilderTableItem.IAP_CashCode+"]");
			}
			
			SolriTroIAPImplement.GetInstance().BuyInAppItem( SelectBuilderListItemView.BuilderTableItem.IAP_CashCode, OnCompleteBuyItemForBuilder );
		}
		else // Crystal Buy
		{
			// 크리스탈 부족 체크
			if(UserDataManager.Instance.GetCash() < SelectBuilderListItemView.BuilderTableItem.NeedCrystal)
			{
				OffBuyAcceptWindow();
				TownMaster.Instance.TownMainView.OpenGoCashShop();
			}
			else
			{
				ReqBuyBuilder(SelectBuilderListItemView.BuilderTableItem.Index);
			}
		}
	}
	
	// Server
	public void ReqBuyBuilder(int BuyItemIndex)
	{
		if (IsServerRequest)
			return;

		AsyncSocketBase.Send_Process pProc = null;
		AsyncSocketBase.Recv_Process rProc = null;
		AsyncSocketBase.Error_Process eProc = null;

		pProc = delegate( AsyncSocketBase.Recv_Process recv_proc )
		{
			WD_ProtocolShop.CGS_BUY_BUILDER_REQ protocol = WD_ProtocolShop.CGS_BUY_BUILDER_REQ.CreateInstance();
			//기본적으로 Shop TBL, IF 인덱스 값 같음.
			protocol.m_nIndex = BuyItemIndex;

			if( Debug.isDebugBuild )
				Debug.Log("[Recv] WD_ProtocolShop.CGS_BUY_BUILDER_REQ - IsServerRequest["+IsServerRequest+"]");

			if( Debug.isDebugBuild )
			{
				Debug.Log ("[InAppPurchase] : ReqBuyBuilder   BuyItemIndex["+ BuyItemIndex +"]");
			}

			IsServerRequest = true;

			AsyncSocket.Instance.Send( protocol, recv_proc );
		};
		
		rProc = delegate( object protocol )
		{
			ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;

			if( recvProtocol.repository_id() == "WD_ProtocolShop.GSC_BUY_BUILDER_ACK" )
			{
				WD_ProtocolShop.GSC_BUY_BUILDER_ACK btpRecvProtocol = recvProtocol as WD_ProtocolShop.GSC_BUY_BUILDER_ACK;
				if( Debug.isDebugBuild )
				{
					Debug.Log("[Recv] WD_ProtocolShop.GSC_BUY_BUILDER_ACK");
				}
								

				UserDataInfo UserData = UserDataManager.Instance.GetUserData();

				UserDataManager.Instance.SetUserPoint( btpRecvProtocol.m_kUserPoint ,false );

				TownMaster.Instance.ReflashUserDataView();

				//빌더 구입 성공 메시지
				BuilderController.Instance.BuilderRentSuccess(SelectBuilderListItemView.BuilderTableItem);
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350003116));
				IsServerRequest = false;
			

				string ParamString = "ItemIndex["+BuyItemIndex.ToString() +"]";
				PjwdLogUtility.AssetVariance(UserData, SolriTroLogAsset.AssetVarianceType.Buy_Builder, ParamString);
				
				// 빌더 크리스탈 구매 로그
				PjwdLogUtility.Buy_BuilderItemCrystal(BuyItemIndex, UserData.m_nZen - btpRecvProtocol.m_kUserPoint.m_nTotalCashPoint);
			}
			else if( recvProtocol.repository_id() == "WD_ProtocolShop.GSC_BUY_BUILDER_NAK" )
			{
				WD_ProtocolShop.GSC_BUY_BUILDER_NAK btpRecvProtocol = recvProtocol as WD_ProtocolShop.GSC_BUY_BUILDER_NAK;
				if( Debug.isDebugBuild )
				{
					Debug.Log("[Recv] WD_ProtocolShop.GSC_BUY_BUILDER_NAK");
				}

				TownMaster.Instance.DetectTownWarnning(btpRecvProtocol.m_wErrorCode, "WD_ProtocolShop");

				IsServerRequest = false;
			}
		};

		eProc = delegate( Exception error )
		{
			IsServerRequest = false;
		};

		// 3. Go!!
		AsyncSocket.Instance.AsyncProcess( pProc, rProc, eProc );
	}
#endregion
}
