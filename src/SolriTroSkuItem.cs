/*
 * Describes one store product, set once by its constructor and read through getters. GetProductKey
 * returns the field that SolriTroIAP.GetSkuItemByKey matches on.
 */
using UnityEngine;

public class SolriTroSkuItem
{
	private string mItemType;
	private string mProductKey;
	private string mProductID;
	private string mType;
	private string mPrice;
	private string mTitle;
	private string mDescription;
	private string mJsonRawData;

	public SolriTroSkuItem(string szItemType,
	                    string szProductKey,
	                    string szProductID,
	                    string szType,
	                    string szPrice,
	                    string szTitle,
	                    string szDesc,
	                    string szRawData)
	{
		this.mItemType = szItemType;
		this.mProductKey = szProductKey;
		this.mProductID = szProductID;
		this.mType = szType;
		this.mPrice = szPrice;
		this.mTitle = szTitle;
		this.mDescription = szDesc;
		this.mJsonRawData = szRawData;
	}
	
	public string GetItemType()
	{
		return this.mItemType;
	}

	public string GetProductKey()
	{
		return this.mProductKey;
	}

	public string GetProductID()
	{
		return this.mProductID;
	}

	/// <summary>
	/// Declared without override, so it hides object.GetType: a call through a SolriTroSkuItem
	/// reference returns the type string, while one through object returns the runtime System.Type.
	/// </summary>
	public string GetType()
	{
		return this.mType;
	}

	public string GetPrice()
	{
		return this.mPrice;
	}

	public string GetTitle()
	{
		return this.mTitle;
	}
	
	public string GetDesc()
	{
		return this.mDescription;
	}
	
	public string GetRawData()
	{
		return this.mJsonRawData;
	}
	
	public override string ToString()
	{
		// Lists every field except the item type, each in parentheses after its label.
		return "[NFreSkuItem]"
			+" Key(" + this.mProductKey
				+"), ID(" + this.mProductID
				+"), Type(" + this.mType
				+"), Price(" + this.mPrice
				+"), Title(" + this.mTitle
				+"), Desc(" + this.mDescription
				+"), RawData(" + this.mJsonRawData + ")";
	}
}
