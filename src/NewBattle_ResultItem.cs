/*
 * Shows a reward item's icon, its localized name and a gold "*N" count, and deactivates the whole
 * item when the index or count is not positive or no item table entry exists.
 */
using UnityEngine;
using TBL;
using TBL.WD_Item;

public class NewBattle_ResultItem : MonoBehaviour {

	public UISprite Sprite_Thumbnail;
	public UILabel	Label_Name;
	public UILabel	Label_Count;

	public void SettingInfo(int iIndex, int iCount)
	{
		ItemInfo.Values ItemTable = null;

		if(iIndex > 0 && iCount > 0)
		{
			ItemTable = TableManager.GetItemInfoByIndex(iIndex);
		}

		if(ItemTable == null)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(true);

			Sprite_Thumbnail.atlas = BundleResources.Load("Atlases/" + ItemTable.AtlasName, typeof(UIAtlas)) as UIAtlas;
			Sprite_Thumbnail.spriteName = ItemTable.SpriteName;
			
			Label_Count.color = new Color32(246, 191, 40, 255);
			// A count of 12 is shown as "*12".
			Label_Count.text = "*" + iCount;
			
			Label_Name.text = TableManager.GetItemName(iIndex);
		}
	}
}
