/*
 * Holds the fields of one store purchase, set only by a constructor and read back through getters.
 * The default constructor sets every string to empty and both numbers to 0, so getters never
 * return null on that path. The full constructor stores its arguments as given, without checks.
 */
using UnityEngine;

public class SolriTroPurchaseItem : MonoBehaviour
{
	private string mPlayerID;
	private string mOrderID;
	private string mTID;
	private string mPackageName;
	private string mProductID;
	private long mPurchaseTime;
	private int mPurchaseState;
	private string mToken;
	private string mOriginalJson;
	private string mSignature;

	public SolriTroPurchaseItem()
	{	
		this.mPlayerID = string.Empty;
		this.mOrderID = string.Empty;
		this.mTID = string.Empty;
		this.mPackageName = string.Empty;
		this.mProductID = string.Empty;
		this.mPurchaseTime = 0;
		this.mPurchaseState = 0;
		this.mToken = string.Empty;
		this.mOriginalJson = string.Empty;
		this.mSignature = string.Empty;
	}

	/// <summary>
	/// Arguments are stored in parameter order; swapping two strings at a call site still compiles,
	/// because most parameters share the string type.
	/// </summary>
	public SolriTroPurchaseItem (string szPlayerID,
	                          string szOrderID,
	                          string szTID,
	                          string szPackageName,
	                          string szProductID,
	                          long lPurchaseTime,
	                          int nPurchaseState,
	                          string szToken,
	                          string szOriginalJson,
	                          string szSignature)
	{
		this.mPlayerID = szPlayerID;
		this.mOrderID = szOrderID;
		this.mTID = szTID;
		this.mPackageName = szPackageName;
		this.mProductID = szProductID;
		this.mPurchaseTime = lPurchaseTime;
		this.mPurchaseState = nPurchaseState;
		this.mToken = szToken;
		this.mOriginalJson = szOriginalJson;
		this.mSignature = szSignature;
	}

	public string GetPlayerID()
	{
		return this.mPlayerID;
	}

	public string GetOrderId()
	{
		return this.mOrderID;
	}

	public string GetPackageName()
	{
		return this.mPackageName;
	}

	public string GetProductID()
	{
		return this.mProductID;
	}

	public long GetPurchaseTime()
	{
		return this.mPurchaseTime;
	}

	public int GetPurchaseState()
	{
		return this.mPurchaseState;
	}

	/// <summary>
	/// VerifyItem(SolriTroPurchaseItem, ...) sends only this value to native code.
	/// </summary>
	public string GetTID()
	{
		return this.mTID;
	}
	
	public string GetToken()
	{
		return this.mToken;
	}
	
	public string GetOriginalJson()
	{
		return this.mOriginalJson;
	}

	public string GetSignature()
	{
		return this.mSignature;
	}

	/// <summary>
	/// Includes only the original JSON text, none of the other fields.
	/// </summary>
	public override string ToString()
	{
		return "SolriTroPurchaseItem" + "{ " + "Original : " + this.mOriginalJson;
	}
}
