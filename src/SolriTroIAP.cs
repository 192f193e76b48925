/*
 * Wraps in-app purchase calls to the native layer and keeps a singleton holding an initialization
 * flag and a cached SKU list. CreateIAP must run first, since it alone creates the instance that
 * GetSkuList and GetSkuItemByKey read. Each async method registers an optional callback in
 * HANDLER_DIC under a new handler id, then passes that id, or 0 without a callback, to a native
 * function. GetSkuList serves the cache only after SetSkulList has filled it; until then it goes
 * to the native layer.
 */
global using NFreeIAP = SolriTroIAP; // the SDK's older name
using UnityEngine;
using System.Collections.Generic;

public class SolriTroIAP
{
	/// <summary>
	/// Values reach native code as ints, so AppStore is 0, GooglePlay 1 and CafeBazaar 2;
	/// reordering members changes what native code receives.
	/// </summary>
	public enum StoreType : int
	{
		AppStore = 0,
		GooglePlay,
		CafeBazaar,
	};

	public delegate void DelegateCreateIAP (SolriTroResult result);
	public delegate void DelegateStatusIAP (SolriTroResult result);
	public delegate void DelegateSkuList (SolriTroResult result, List<SolriTroSkuItem> mSkuList);
	public delegate void DelegateBuyItem (SolriTroResult result, SolriTroPurchaseItem kItem);
	public delegate void DelegateConsumeItem (SolriTroResult result);
	public delegate void DelegateVerifyItem (SolriTroResult result, SolriTroPurchaseItem kItem);
	public delegate void DelegateTransactionList (SolriTroResult result, List<SolriTroPurchaseItem> mPurchaseList);

	private static SolriTroIAP mInstance = null;

	private bool mDidInitialized = false;
	private bool mDidGetSkuList = false;

	private List<SolriTroSkuItem> mSkuList = new List<SolriTroSkuItem>();

	public static SolriTroIAP GetInstance()
	{
		return mInstance;
	}

	/// <summary>
	/// Replaces the cache with the given items (the same object references, not copies) and marks
	/// it ready, after which GetSkuList answers without a native call.
	/// </summary>
	public void SetSkulList(ref List<SolriTroSkuItem> kList)
	{
		mSkuList.Clear();
		mSkuList.AddRange(kList);
		mDidGetSkuList = true;
	}

	public static void CreateIAP(StoreType eStoreType, string szPublicKey, DelegateCreateIAP callback)
	{
		if (mInstance == null) mInstance = new SolriTroIAP();

		// A second CreateIAP reports SUCCESS at once without reaching native code, whatever the
		// first native result was, since the flag is set before that call.
		if (GetInstance().mDidInitialized)
		{
			if(callback != null) callback(SolriTroResult.SUCCESS);
			return;
		}

		GetInstance().mDidInitialized = true;

		int nHandler = 0;
		if (callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			// Dictionary.Add throws if the id is already a key, so handler ids must be unique
			// among pending callbacks.
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroLog.Log("[SolriTroIAP] InitIAP : "+nHandler);
		SolriTroUnityController.solritro_iap_createIAP(nHandler, (int)eStoreType, szPublicKey);
	}

	/// <summary>
	/// Uses the store from SolriTroConfigSetting, not the one given to CreateIAP.
	/// </summary>
	public static void StatusIAP(DelegateStatusIAP callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_status(nHandler, (int)SolriTroConfigSetting.Instance.Store);
	}

	public static void BuyItem(string szProductID, DelegateBuyItem callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_buy_item(nHandler, szProductID);
	}

	public static void BuyItemWithTID(string szProductID, string szTID, DelegateBuyItem callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_buy_item_with_tid(nHandler, szProductID, szTID);
	}

	public static void ConsumeItem(string szTID, bool bReportToServer, DelegateConsumeItem callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_consume_item(nHandler, szTID, bReportToServer);
	}

	public static void VerifyItem(SolriTroPurchaseItem kItem, DelegateVerifyItem callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		// Only the transaction id is sent, so this overload behaves like VerifyItem(string) given
		// kItem.GetTID().
		SolriTroUnityController.solritro_iap_verify_item(nHandler, kItem.GetTID());
	}

	public static void VerifyItem(string szTID, DelegateVerifyItem callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_verify_item(nHandler, szTID);
	}

	public static void GetRemainTransaction(DelegateTransactionList callback)
	{
		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_get_remain_transaction(nHandler);
	}


	public static void GetSkuList(DelegateSkuList callback)
	{
		if (GetInstance().mDidGetSkuList)
		{
			// Hands out the cached list itself, so a caller that edits it changes what later calls
			// and GetSkuItemByKey see.
			if(callback != null) callback(SolriTroResult.SUCCESS, GetInstance().mSkuList);
			return;
		}

		int nHandler = 0;
		if(callback != null)
		{
			nHandler = SolriTroUnityController.IncrementHandler();
			SolriTroUnityController.HANDLER_DIC.Add(nHandler, callback);
		}

		SolriTroUnityController.solritro_iap_get_sku_list(nHandler);
	}

	public static SolriTroSkuItem GetSkuItemByKey(string szKey)
	{
		if (!GetInstance().mDidGetSkuList) return null;
		// Returns the first item whose product key equals szKey by ordinal string comparison, or
		// null when none match or the cache is not yet filled.
		return GetInstance().mSkuList.Find(x => x.GetProductKey() == szKey);
	}
}
