/*
 * Runs in-app purchases through one lazily created shared instance that pairs a store plugin with
 * game-server verification. Initialize creates the store connection and, on success, requests the
 * SKU list that price lookups later read. A purchase runs a store status check, then a server buy
 * request that returns a transaction ID, then the store purchase with that ID, then server
 * verification, and finally consumption of the item on the store. Unconsumed store transactions
 * are replayed one at a time through the same verification step. The static BLOCK_BUY_CASH flag
 * stops a second purchase from starting while one is in flight and is cleared again on the failure
 * and completion paths.
 */
global using NFreeIAPImplement = SolriTroIAPImplement; // the older name
public class SolriTroIAPImplement
{
	/// <summary>
	/// Internal completion for buy and verify: success passes the purchased item, while failure
	/// paths pass null.
	/// </summary>
	private delegate void DelegateBuyCashItem(WD_ProtocolShop.eNetResultShop eResult, SolriTroPurchaseItem kItem);

	public delegate void DelegateInitIAP();

	public delegate void DelegateBuyInAppItem(WD_ProtocolShop.eNetResultShop eResult);

	/// <summary>
	/// Reports how many replayed transactions got a verify ACK and the total cash those ACKs added.
	/// </summary>
	public delegate void DelegateCompleteRemainTransaction(int nCount, int nAmount);

	/// <summary>
	/// Purchase lock set by BuyCashItem before it sends anything; while it is true, BuyCashItem
	/// returns at once without calling its callback.
	/// </summary>
	public static bool BLOCK_BUY_CASH;

	private static SolriTroIAPImplement mInstance;

	private System.Collections.Generic.List<SolriTroSkuItem> mSkuList = new System.Collections.Generic.List<SolriTroSkuItem>();

	private System.Collections.Generic.List<SolriTroPurchaseItem> mRemainTransactions = new System.Collections.Generic.List<SolriTroPurchaseItem>();

	private bool mInitialized;

	/// <summary>
	/// Index of the next entry in mRemainTransactions to verify; reaching Count ends the replay.
	/// </summary>
	private int mTransactionProcessedCount;

	/// <summary>
	/// Counts verify ACKs since the last reset in DoProcessRemainTransactions; ordinary purchases
	/// also raise it, because every ACK increments it.
	/// </summary>
	private int mProcessedCount;

	/// <summary>
	/// Sum of the cash deltas returned by the item handlers, e.g. a server total of 160 against a
	/// local 100 adds 60.
	/// </summary>
	private int mReceivedCrystalCount;

	/// <summary>
	/// Held only until OnCreateIAP runs, then cleared so the init callback fires once.
	/// </summary>
	private SolriTroIAPImplement.DelegateInitIAP mCallbackInitIAP;

	public bool IsInitialized
	{
		get
		{
			return this.mInitialized;
		}
	}

	/// <summary>
	/// Creates the shared instance on the first call and returns that same object afterwards.
	/// </summary>
	public static SolriTroIAPImplement GetInstance()
	{
		if (SolriTroIAPImplement.mInstance == null)
		{
			SolriTroIAPImplement.mInstance = new SolriTroIAPImplement();
		}
		return SolriTroIAPImplement.mInstance;
	}

	public static bool IsBlockBuy()
	{
		return SolriTroIAPImplement.BLOCK_BUY_CASH;
	}

	public void Initialize(SolriTroIAPImplement.DelegateInitIAP kCallback)
	{
		this.mCallbackInitIAP = kCallback;
		// The store type and public key come from the config; the outcome arrives in OnCreateIAP.
		SolriTroIAP.CreateIAP(SolriTroConfigSetting.Instance.Store, SolriTroConfigSetting.Instance.IAPPubKey, new SolriTroIAP.DelegateCreateIAP(this.OnCreateIAP));
	}

	private void OnCreateIAP(SolriTroResult eResult)
	{
		if (eResult == SolriTroResult.OK)
		{
			SolriTroIAP.GetSkuList(new SolriTroIAP.DelegateSkuList(this.OnGetSkuList));
		}
		// The init callback runs whether or not creation succeeded; mInitialized is set only in
		// OnGetSkuList, so callers should check IsInitialized rather than assume that prices are
		// loaded.
		if (this.mCallbackInitIAP != null)
		{
			this.mCallbackInitIAP();
			this.mCallbackInitIAP = null;
		}
	}

	private void OnGetSkuList(SolriTroResult eResult, System.Collections.Generic.List<SolriTroSkuItem> kSkuList)
	{
		// Clears the list before adding, so a repeated fetch replaces the list instead of
		// duplicating entries.
		this.mSkuList.Clear();
		this.mSkuList.AddRange(kSkuList);
		this.mInitialized = true;
	}

	/// <summary>
	/// Leaves szPrice untouched when not initialized or when no SKU matches, so the value the
	/// caller passes in serves as the fallback.
	/// </summary>
	public void GetSkuPrice(string szCashCode, ref string szPrice)
	{
		if (!this.IsInitialized)
		{
			return;
		}
		// The cash code is compared with each SKU's product key, and the first match wins.
		SolriTroSkuItem skuItem = this.mSkuList.Find((SolriTroSkuItem x) => x.GetProductKey() == szCashCode);
		if (skuItem != null)
		{
			szPrice = skuItem.GetPrice();
		}
	}

	/// <summary>
	/// Replays purchases that the store still holds unconsumed, verifying each with the server. Off
	/// mobile platforms it reports (0, 0) at once and touches no state.
	/// </summary>
	public void DoProcessRemainTransactions(SolriTroIAPImplement.DelegateCompleteRemainTransaction callback)
	{
		if (!SolriTroSDKManager.IsMobilePlatform())
		{
			if (callback != null)
			{
				callback(0, 0);
			}
			return;
		}
		// Counters are reset before the fetch, so the reported totals cover only this run.
		this.mProcessedCount = 0;
		this.mReceivedCrystalCount = 0;
		if (CommonProcessingView.Instance != null)
		{
			CommonProcessingView.Instance.ShowProcessingView(false);
		}
		SolriTroIAP.GetRemainTransaction(delegate(SolriTroResult result, System.Collections.Generic.List<SolriTroPurchaseItem> kPurchaseList)
		{
			// On a fetch failure the callback gets the freshly reset counters, normally (0, 0).
			if (result == SolriTroResult.OK)
			{
				this.mTransactionProcessedCount = 0;
				this.mRemainTransactions.Clear();
				this.mRemainTransactions.AddRange(kPurchaseList);
				this.DoProcessTransactions(callback);
			}
			else
			{
				if (CommonProcessingView.Instance != null)
				{
					CommonProcessingView.Instance.ShowProcessingView(false);
				}
				if (callback != null)
				{
					callback(this.mProcessedCount, this.mReceivedCrystalCount);
				}
			}
		});
	}

	/// <summary>
	/// Walks mRemainTransactions in order by recursing through each verify callback, so only one
	/// verify request is in flight at a time. The index advances whatever the verify result is, so
	/// one failed item does not stop the rest. Example with two entries: verify[0], then verify[1],
	/// then index 2 equals Count and the callback fires. An empty list reports immediately.
	/// </summary>
	private void DoProcessTransactions(SolriTroIAPImplement.DelegateCompleteRemainTransaction callback)
	{
		if (this.mRemainTransactions.Count == this.mTransactionProcessedCount)
		{
			if (CommonProcessingView.Instance != null)
			{
				CommonProcessingView.Instance.ShowProcessingView(false);
			}
			if (callback != null)
			{
				callback(this.mProcessedCount, this.mReceivedCrystalCount);
			}
		}
		else
		{
			// Passing true marks the verification as a replay of an earlier purchase.
			this.CheckVerifyCashItem(this.mRemainTransactions[this.mTransactionProcessedCount], true, delegate(WD_ProtocolShop.eNetResultShop eResult, SolriTroPurchaseItem kItem)
			{
				this.mTransactionProcessedCount++;
				this.DoProcessTransactions(callback);
			});
		}
	}

	public void BuyInAppItem(string szProductID, SolriTroIAPImplement.DelegateBuyInAppItem kCallback)
	{
		SolriTroSDKManager.Instance.SetProcessingFlag(true);
		SolriTroIAP.StatusIAP(delegate(SolriTroResult eShopResult)
		{
			if (eShopResult != SolriTroResult.OK)
			{
				if (kCallback != null)
				{
					kCallback(WD_ProtocolShop.eNetResultShop.eFailure_CashItem_AbnormalData);
				}
			}
			else
			{
				this.BuyCashItem(szProductID, delegate(WD_ProtocolShop.eNetResultShop eRetResult, SolriTroPurchaseItem kItem)
				{
					SolriTroSDKManager.Instance.SetProcessingFlag(false);
					if (CommonProcessingView.Instance != null)
					{
						CommonProcessingView.Instance.ShowProcessingView(false);
					}
					if (kCallback != null)
					{
						kCallback(eRetResult);
					}
				});
			}
		});
	}

	/// <summary>
	/// Asks the server to verify a store transaction by product ID and transaction ID, applies the
	/// reward the server returns, logs the purchase, and then consumes the item on the store. The
	/// send delegate builds the request, recv tells ACK from NAK by the repository_id string, and
	/// error handles socket failures; AsyncProcess drives all three.
	/// </summary>
	private void CheckVerifyCashItem(SolriTroPurchaseItem kItem, bool bIsRemainTransaction, SolriTroIAPImplement.DelegateBuyCashItem callback)
	{
		AsyncSocketBase.Send_Process send = null;
		AsyncSocketBase.Recv_Process recv = null;
		AsyncSocketBase.Error_Process error = null;
		send = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ req = WD_ProtocolShop.CGS_VERIFY_CASHITEM_REQ.CreateInstance();
			req.m_kInfo.m_byStoreType = (byte)SolriTroConfigSetting.Instance.Store;
			req.m_kInfo.m_szProductID = kItem.GetProductID();
			req.m_kInfo.m_szTransactionID = kItem.GetTID();
			AsyncSocket.Instance.Send(req, recv_proc);
		};
		recv = delegate(object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			if (kProtocol.repository_id() == "WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK")
			{
				WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK respond = kProtocol as WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK;
				WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();
				int cash = UserDataManager.Instance.GetCash();
				int receivedCash = 0;
				bool isBuilderItem = false;
				// The event-table lookup comes first, so an item that is also listed as a builder
				// item is handled as an event item and logged as an in-app item.
				TBL.WD_Publish.EventItem.Values eventItem = TableManager.GetCashShopEventCashByCashCode(kItem.GetProductID());
				if (eventItem == null)
				{
					// Scans the whole builder table without stopping early; any match marks the
					// item as a builder item.
					for (int i = 0; i < TBL.WD_Builder.Builder.list.Count; i++)
					{
						if (kItem.GetProductID() == TBL.WD_Builder.Builder.list[i].IAP_CashCode)
						{
							isBuilderItem = true;
						}
					}
					if (isBuilderItem)
					{
						receivedCash = this.DoProcessBuilderItem(respond, bIsRemainTransaction);
					}
					else
					{
						receivedCash = this.DoProcessNormalItem(respond, bIsRemainTransaction);
					}
				}
				else
				{
					receivedCash = this.DoProcessEventItem(respond, eventItem, bIsRemainTransaction);
				}
				// Both counters grow on every ACK, whether or not the purchase is a replay.
				this.mProcessedCount++;
				this.mReceivedCrystalCount += receivedCash;
				if (isBuilderItem)
				{
					PjwdLogUtility.Buy_BuilderItem(userData, kItem.GetProductID(), receivedCash);
				}
				else
				{
					PjwdLogUtility.Buy_InAppItem(userData, kItem.GetProductID(), receivedCash);
				}
				string logText = "GetProductID[" + kItem.GetProductID() + "]";
				PjwdLogUtility.AssetVariance(userData, SolriTroLogAsset.AssetVarianceType.CashShop_BuyCrystal, logText);
				// Consumes the item using the transaction ID the server returned. The consume
				// result is not checked: purchase tracking in KRW uses the table price, and
				// success is reported either way.
				SolriTroIAP.ConsumeItem(respond.m_kInfo.m_szTransactionID, false, delegate(SolriTroResult eRetResult)
				{
					int skuPriceInTable = TableManager.GetSkuPriceInTable(kItem.GetProductID());
					TapjoyUnity.Tapjoy.TrackPurchase(kItem.GetProductID(), "KRW", (double)System.Convert.ToInt32(skuPriceInTable), null);
					SolriTroFacebook.LogPurchase((float)System.Convert.ToInt32(skuPriceInTable), "KRW");
					// The lock is released only after consumption finishes, not when the ACK
					// arrives.
					SolriTroIAPImplement.BLOCK_BUY_CASH = false;
					if (callback != null)
					{
						callback(WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop, kItem);
					}
				});
			}
			if (kProtocol.repository_id() == "WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK")
			{
				WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK nak = kProtocol as WD_ProtocolShop.GSC_VERIFY_CASHITEM_NAK;
				SolriTroIAPImplement.BLOCK_BUY_CASH = false;
				// For error code 45 only, the item is consumed by its own transaction ID and
				// success is reported with the item, with no cash or counter update. Any other
				// code is cast into eNetResultShop and passed on with a null item.
				if (nak.m_wErrorCode == 45)
				{
					SolriTroIAP.ConsumeItem(kItem.GetTID(), false, delegate(SolriTroResult eRetResult)
					{
						if (callback != null)
						{
							callback(WD_ProtocolShop.eNetResultShop.eNetSuccess_Shop, kItem);
						}
					});
				}
				else if (callback != null)
				{
					callback((WD_ProtocolShop.eNetResultShop)nak.m_wErrorCode, null);
				}
			}
		};
		// Socket failures hide the spinner, release the lock and report AbnormalData.
		error = delegate(System.Exception error2)
		{
			if (CommonProcessingView.Instance != null)
			{
				CommonProcessingView.Instance.ShowProcessingView(false);
			}
			SolriTroIAPImplement.BLOCK_BUY_CASH = false;
			if (callback != null)
			{
				callback(WD_ProtocolShop.eNetResultShop.eFailure_CashItem_AbnormalData, null);
			}
		};
		AsyncSocket.Instance.AsyncProcess(send, recv, error);
	}

	/// <summary>
	/// Asks the server for a transaction ID, runs the store purchase with it, and then hands the
	/// item to CheckVerifyCashItem for verification.
	/// </summary>
	private void BuyCashItem(string szProductID, SolriTroIAPImplement.DelegateBuyCashItem callback)
	{
		if (SolriTroIAPImplement.BLOCK_BUY_CASH)
		{
			return;
		}
		// The lock is set before any asynchronous work, so a call that arrives before the server
		// replies is rejected.
		SolriTroIAPImplement.BLOCK_BUY_CASH = true;
		AsyncSocketBase.Send_Process send = null;
		AsyncSocketBase.Recv_Process recv = null;
		AsyncSocketBase.Error_Process error = null;
		send = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolShop.CGS_BUY_CASHITEM_REQ req = WD_ProtocolShop.CGS_BUY_CASHITEM_REQ.CreateInstance();
			req.kInfo.m_byStoreType = (byte)SolriTroConfigSetting.Instance.Store;
			req.kInfo.m_szProductID = szProductID;
			AsyncSocket.Instance.Send(req, recv_proc);
			if (CommonProcessingView.Instance != null)
			{
				CommonProcessingView.Instance.ShowProcessingView(true);
			}
		};
		recv = delegate(object protocol)
		{
			ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
			if (kProtocol.repository_id() == "WD_ProtocolShop.GSC_BUY_CASHITEM_ACK")
			{
				WD_ProtocolShop.GSC_BUY_CASHITEM_ACK ack = kProtocol as WD_ProtocolShop.GSC_BUY_CASHITEM_ACK;
				string tid = ack.m_szTransactionID;
				// Hides the processing view while the store purchase runs; it is shown again once
				// the store returns OK and verification begins.
				if (CommonProcessingView.Instance != null)
				{
					CommonProcessingView.Instance.ShowProcessingView(false);
				}
				SolriTroIAP.BuyItemWithTID(szProductID, tid, delegate(SolriTroResult eResult, SolriTroPurchaseItem kItem)
				{
					if (eResult == SolriTroResult.OK)
					{
						if (CommonProcessingView.Instance != null)
						{
							CommonProcessingView.Instance.ShowProcessingView(true);
						}
						this.CheckVerifyCashItem(kItem, false, callback);
					}
					else
					{
						WD_ProtocolShop.eNetResultShop eShopResult = WD_ProtocolShop.eNetResultShop.eFailure_CashItem_AbnormalData;
						// A user cancel is reported separately; every other store failure maps to
						// AbnormalData.
						if (eResult == SolriTroResult.USER_CANCELED)
						{
							eShopResult = WD_ProtocolShop.eNetResultShop.eFailure_CashItem_UserCanceled;
						}
						SolriTroIAPImplement.BLOCK_BUY_CASH = false;
						if (callback != null)
						{
							callback(eShopResult, null);
						}
					}
				});
			}
			if (kProtocol.repository_id() == "WD_ProtocolShop.GSC_BUY_CASHITEM_NAK")
			{
				// The server's error code is cast straight into eNetResultShop.
				WD_ProtocolShop.GSC_BUY_CASHITEM_NAK nak = kProtocol as WD_ProtocolShop.GSC_BUY_CASHITEM_NAK;
				SolriTroIAPImplement.BLOCK_BUY_CASH = false;
				if (callback != null)
				{
					callback((WD_ProtocolShop.eNetResultShop)nak.m_wErrorCode, null);
				}
			}
		};
		error = delegate(System.Exception error2)
		{
			if (CommonProcessingView.Instance != null)
			{
				CommonProcessingView.Instance.ShowProcessingView(false);
			}
			SolriTroIAPImplement.BLOCK_BUY_CASH = false;
			if (callback != null)
			{
				callback(WD_ProtocolShop.eNetResultShop.eFailure_CashItem_AbnormalData, null);
			}
		};
		AsyncSocket.Instance.AsyncProcess(send, recv, error);
	}

	/// <summary>
	/// Returns the cash gained, computed as the server total minus the local cash before SetCash
	/// overwrites it; e.g. local 100 and server 160 give 60. It then refreshes the town views, adds
	/// each returned gift, plays the buy effect when items came back and the shop view exists, and
	/// rechecks the present box.
	/// </summary>
	private int DoProcessNormalItem(WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK respond, bool bRemain)
	{
		// This must be read before SetCash, or the delta would always be zero.
		int result = respond.m_nTotalCashPoint - UserDataManager.Instance.GetCash();
		WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();
		UserDataManager.Instance.SetCash(respond.m_nTotalCashPoint, false);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMenuView.UserDataSetting();
			TownMaster.Instance.TownMainView.UserDataSetting();
		}
		for (int i = 0; i < respond.m_kGiftList.elementVector.Count; i++)
		{
			UserDataManager.Instance.AddMyGiftList(respond.m_kGiftList.elementVector[i]);
		}
		if (respond.m_kItemList != null && respond.m_kItemList.elementVector.Count > 0 && CashShopViewController.Instance != null)
		{
			CashShopViewController.Instance.CloseBuyAcceptWindow();
			CashShopViewController.Instance.BuyCashItemEffect(respond.m_kItemList);
		}
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.ReflashUserDataView();
			if (TownMaster.Instance._PresentBoxViewController != null)
			{
				TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the same cash delta but does not write the server total back locally. It rents the
	/// builder currently selected in the builder shop view and shows a notice, with no null checks
	/// on TownMaster or that view.
	/// </summary>
	private int DoProcessBuilderItem(WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK respond, bool bRemain)
	{
		int result = respond.m_nTotalCashPoint - UserDataManager.Instance.GetCash();
		BuilderController.Instance.BuilderRentSuccess(TownMaster.Instance._BuilderShopView.SelectBuilderListItemView.BuilderTableItem);
		TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228, eRegionCode.NONE));
		return result;
	}

	/// <summary>
	/// Applies cash and gifts as for a normal item, then runs follow-up work chosen by the event
	/// item's package category. Returns the cash delta computed before SetCash.
	/// </summary>
	private int DoProcessEventItem(WD_ProtocolShop.GSC_VERIFY_CASHITEM_ACK respond, TBL.WD_Publish.EventItem.Values kValue, bool bRemain)
	{
		int result = respond.m_nTotalCashPoint - UserDataManager.Instance.GetCash();
		WD_Struct.UserDataInfo userData = UserDataManager.Instance.GetUserData();
		UserDataManager.Instance.SetCash(respond.m_nTotalCashPoint, false);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMenuView.UserDataSetting();
			TownMaster.Instance.TownMainView.UserDataSetting();
		}
		for (int i = 0; i < respond.m_kGiftList.elementVector.Count; i++)
		{
			UserDataManager.Instance.AddMyGiftList(respond.m_kGiftList.elementVector[i]);
		}
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.ReflashUserDataView();
			if (TownMaster.Instance._PresentBoxViewController != null)
			{
				TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
			}
			// Here the buy effect runs only when TownMaster exists, unlike the normal-item path.
			if (respond.m_kItemList != null && respond.m_kItemList.elementVector.Count > 0 && CashShopViewController.Instance != null)
			{
				CashShopViewController.Instance.CloseBuyAcceptWindow();
				CashShopViewController.Instance.BuyCashItemEffect(respond.m_kItemList);
			}
			// Parses the Category text by enum member name; Enum.Parse throws if the text names no
			// member. Only three package types get follow-up work, and other types keep just the
			// cash and gift updates.
			WD_Define.PACKAGEITEM_TYPE packageType = (WD_Define.PACKAGEITEM_TYPE)System.Enum.Parse(typeof(WD_Define.PACKAGEITEM_TYPE), kValue.Category);
			if (packageType == WD_Define.PACKAGEITEM_TYPE.PIT_BEGINNER)
			{
				// Marks the beginner package as used, even when the event menu view is absent.
				UserDataManager.Instance.MyEventInfo.m_byUseBeginnerPackage = 1;
				if (TownMaster.Instance != null && TownMaster.Instance._EventMenuViewController != null && TownMaster.Instance._EventMenuViewController._EventMenuView != null)
				{
					TownMaster.Instance._EventMenuViewController._EventMenuView.UpdateEventList();
					TownMaster.Instance._EventMenuViewController._EventMenuView.CloseBiginner();
					// A Builder_Index of -1 skips both the builder rental and the switch to the
					// town menu.
					if (kValue.Builder_Index != -1)
					{
						TBL.WD_Builder.Builder.Values builder = TableManager.GetBuilderByIndex(kValue.Builder_Index);
						if (builder != null)
						{
							BuilderController.Instance.BuilderRentSuccess(builder);
						}
						TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
					}
					TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002428, eRegionCode.NONE), TableManager.GetETCString(350001228, eRegionCode.NONE));
				}
			}
			else if (packageType == WD_Define.PACKAGEITEM_TYPE.PIT_PACKAGE_MONTHLY)
			{
				// Sets the monthly count to 1 rather than incrementing it.
				UserDataManager.Instance.MyEventInfo.m_byMonthlyCount = 1;
				if (TownMaster.Instance != null && TownMaster.Instance._EventMenuViewController != null && TownMaster.Instance._EventMenuViewController._EventMenuView != null)
				{
					TownMaster.Instance._EventMenuViewController._EventMenuView.UpdateEventList();
					TownMaster.Instance._EventMenuViewController._EventMenuView.CloseMonthly();
					TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002428, eRegionCode.NONE), TableManager.GetETCString(350001228, eRegionCode.NONE));
				}
			}
			else if (packageType == WD_Define.PACKAGEITEM_TYPE.PIT_PREMIUM_SURPRISE)
			{
				// Records the surprise-premium purchase before any UI update is attempted.
				UserDataManager.Instance.MyEventInfo.m_bBuySurprisePremium = 1;
				if (TownMaster.Instance != null && TownMaster.Instance._EventMenuViewController != null && TownMaster.Instance._EventMenuViewController._EventMenuView != null)
				{
					TownMaster.Instance._EventMenuViewController._EventMenuView.UpdateEventList();
					TownMaster.Instance._EventMenuViewController._EventMenuView.CloseSurprise();
					TownMaster.Instance.OpenNoticeWindow(TableManager.GetETCString(350002428, eRegionCode.NONE), TableManager.GetETCString(350001228, eRegionCode.NONE));
				}
			}
		}
		return result;
	}
}
