/*
 * Fills one shop entry from an NpcShop record: the item's name, description, icon and hero class
 * range, the prices the player must pay, and a greyed look when the entry cannot be bought. The
 * item's category string decides how the name is built. Prices of -1 are hidden, and the visible
 * price groups are then placed side by side. Each price turns red when it is more than the
 * player's current balance.
 */
using UnityEngine;
using TBLDefine;
using WD_Define;
using WD_Struct;

public class BoobooShopBtnView : MonoBehaviour 
{
    /// <summary>
    /// The record passed to the last SettingShopItemInfo call that got past its early returns.
    /// </summary>
    public NpcShop mNpcShop;

    public int BoobooShopIndex;
    // Item 정보
    public int BoobooGetItemIndex;

    public UILabel Label_ItemName;

    public UILabel Label_ItemNameGetCount;

    public UISprite Spr_ItemImage;

    /// <summary>
    /// 요구 재화(Gold)
    /// </summary>
    public UISprite Spr_GoldImage;

    public UILabel Label_Gold;

    /// <summary>
    /// 요구 재화(Mana Stone)
    /// </summary>
    public UISprite Spr_ManaStoneImage;

    public UILabel Label_ManaStone;

    /// <summary>
    /// 요구 재화(Soul)
    /// </summary>
    public UISprite Spr_SoulImage;

    public UILabel Label_Soul;

    public GameObject Obj_Class;

    public UILabel Label_MinClass;

    public UILabel Label_MaxClass;

    public GameObject Obj_NoRemainCount;

    public UILabel Label_GetClassDesc;

    // Info Button
    public UIButtonMessage BtnMessage_BoobooItemInfo;

	public UILabel	Label_MinWave;
	
	public UISprite Spr_Gold;
	public UISprite Spr_ManaStone;
	public UISprite Spr_Soul;
	public UISprite Spr_Crystal;

	public GameObject Obj_GoldNeed;
	public GameObject Obj_ManaStoneNeed;
	public GameObject Obj_SoulNeed;

	/// <summary>
	/// These flags record which price groups the last call showed. They are set again on every call
	/// and drive the price layout.
	/// </summary>
	private bool	isGoldNeed;
	private bool	isManaNeed;
	private bool	isSoulNeed;
    
    /// <summary>
    /// canBuy only changes colours and the no-remaining marker; prices and item data are shown the
    /// same way either way.
    /// </summary>
    public void SettingShopItemInfo(NpcShop npcShop, bool canBuy)
    {
        // Returns before changing anything when the record is null or its item is not in the item
        // table, so the entry keeps what it showed before.
        if (npcShop == null)
        {
            return;
        }

        if (TableManager.GetItemBase(npcShop.ItemIndex) == null)
        {
            return;
        }
		TBL.WD_Item.ItemInfo.Values ItemBase = TableManager.GetItemBase(npcShop.ItemIndex);
        // parsing Booboo npc info
        this.mNpcShop = npcShop;        
        this.BoobooShopIndex = npcShop.ShopIndex;

		// Pads order numbers below 10 with a zero, so 7 becomes "07" and sorts before "12" when
		// compared by name.
		if( npcShop.OrderNum < 10)
		{
			this.gameObject.name = "0" + npcShop.OrderNum.ToString();
		}
		else
		{
			this.gameObject.name = npcShop.OrderNum.ToString();
		}
                
        // Item부터 parsing
        this.BoobooGetItemIndex = npcShop.ItemIndex;
        // Item Name
        TBL.WD_NPCShop.NPC_Shop.Values TempShopData = TableManager.GetNPCShop(npcShop.ShopIndex);

        // ItemCategory is a string, so it is matched against the enum member names. Hero and
        // hero-summon items share this branch, and it is the only branch that shows the class
        // range.
        if (TableManager.GetItemBase(npcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HERO.ToString()||
		    TableManager.GetItemBase(npcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HERO_SUMMON.ToString()) // Hero
        {
            this.Obj_Class.SetActive(true);

            int Item_Index = npcShop.ItemIndex;
            if (TableManager.GetItemBase(Item_Index) != null)
            {
                // Hero names are shown as stored with no %1 amount filled in. The class range
                // comes from the record's MinClass and MaxClass.
                this.Label_ItemName.text = TableManager.GetItemNameByNameIndex(TableManager.GetItemBase(Item_Index).ItemName_Index);

               
                if(TempShopData != null)
                {
                    // A DescriptionIndex of -1, or a missing shop table row, clears the
                    // description line.
                    if (TempShopData.DescriptionIndex != -1)
                    {
                        this.Label_ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(TempShopData.DescriptionIndex);
                    }
                    else
                    {
                        this.Label_ItemNameGetCount.text = string.Empty;
                    }
                }
                else
                {
                    this.Label_ItemNameGetCount.text = string.Empty;
                }

                // The atlas is loaded from "Atlases/" plus the item's atlas name before the sprite
                // name is set, so the sprite name refers to that atlas.
                this.Spr_ItemImage.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(Item_Index).AtlasName, typeof(UIAtlas)) as UIAtlas;
                this.Spr_ItemImage.spriteName = TableManager.GetItemBase(Item_Index).SpriteName;
                this.Label_MinClass.text = npcShop.MinClass.ToString();
                this.Label_MaxClass.text = npcShop.MaxClass.ToString();
            }
        }
        else if (TableManager.GetItemBase(npcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_MANASTONE.ToString()) // Manastone
        {
            // The mana stone, soul and gold branches hide the class range and put the formatted
            // exchange amount in place of %1 in the item name. They do not set the description
            // line, so it keeps its earlier text.
            this.Obj_Class.SetActive(false);
            
            int Item_Index = npcShop.ItemIndex;
            if (TableManager.GetItemBase(Item_Index) != null)
            {
                string strItemName = TableManager.GetItemNameByNameIndex(TableManager.GetItemBase(Item_Index).ItemName_Index);
                strItemName = strItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(npcShop.ExchangeManaStone));
                this.Label_ItemName.text = strItemName;

                this.Spr_ItemImage.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(Item_Index).AtlasName, typeof(UIAtlas)) as UIAtlas;
                this.Spr_ItemImage.spriteName = TableManager.GetItemBase(Item_Index).SpriteName;
            }
        }
		
        else if (TableManager.GetItemBase(npcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_SOUL.ToString()) // Soul
        {
            this.Obj_Class.SetActive(false);
            
            int Item_Index = npcShop.ItemIndex;
            if (TableManager.GetItemBase(Item_Index) != null)
            {
                string strItemName = TableManager.GetItemNameByNameIndex(TableManager.GetItemBase(Item_Index).ItemName_Index);
                // Soul fills the same %1 slot from ExchangeSoul, and the gold branch uses
                // ExchangeGold.
                strItemName = strItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(npcShop.ExchangeSoul));
                this.Label_ItemName.text = strItemName;

                this.Spr_ItemImage.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(Item_Index).AtlasName, typeof(UIAtlas)) as UIAtlas;
                this.Spr_ItemImage.spriteName = TableManager.GetItemBase(Item_Index).SpriteName;
            }
        }		
		
        else if (TableManager.GetItemBase(npcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_GOLD.ToString()) // Gold
        {
            this.Obj_Class.SetActive(false);
            
            int Item_Index = npcShop.ItemIndex;
            if (TableManager.GetItemBase(Item_Index) != null)
            {
                string strItemName = TableManager.GetItemNameByNameIndex(TableManager.GetItemBase(Item_Index).ItemName_Index);
                strItemName = strItemName.Replace("%1", TownMaster.Instance.NumberFormatConverter(npcShop.ExchangeGold));
                this.Label_ItemName.text = strItemName;

                this.Spr_ItemImage.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(Item_Index).AtlasName, typeof(UIAtlas)) as UIAtlas;
                this.Spr_ItemImage.spriteName = TableManager.GetItemBase(Item_Index).SpriteName;
            }
        }
		
		
        else // Item and RandomBox
        {
            // Shows the plain name and the shop description like the hero branch, but hides the
            // class range.
            this.Obj_Class.SetActive(false);

            int Item_Index = npcShop.ItemIndex;
            if (TableManager.GetItemBase(Item_Index) != null)
            {
                this.Label_ItemName.text = TableManager.GetItemNameByNameIndex(TableManager.GetItemBase(Item_Index).ItemName_Index);
                if (TempShopData != null)
                {
                    if (TempShopData.DescriptionIndex != -1)
                    {
                        this.Label_ItemNameGetCount.text = TableManager.GetItemDescByDescIndex(TempShopData.DescriptionIndex);
                    }
                    else
                    {
                        this.Label_ItemNameGetCount.text = string.Empty;
                    }
                }
                else
                {
                    this.Label_ItemNameGetCount.text = string.Empty;
                }

                this.Spr_ItemImage.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemBase(Item_Index).AtlasName, typeof(UIAtlas)) as UIAtlas;
                this.Spr_ItemImage.spriteName = TableManager.GetItemBase(Item_Index).SpriteName;
            }
        }

		
        // Gold
        if (npcShop.BuyGold != -1)
        {
            // Reached only when BuyGold is not -1. A value of -1 means gold is not asked for, and
            // the else branch hides the whole group.
            this.Obj_GoldNeed.SetActive(true);
			this.isGoldNeed	=	true;
			// The price icon copies the atlas and sprite of the matching template sprite, so it
			// follows whatever Spr_Gold shows.
			this.Spr_GoldImage.atlas = this.Spr_Gold.atlas;
            this.Spr_GoldImage.spriteName = this.Spr_Gold.spriteName;
            this.Label_Gold.text = TownMaster.Instance.NumberFormatConverter( npcShop.BuyGold);

            // The price turns red when it is more than the player's gold. A price equal to the
            // balance keeps the normal gold colour.
            if (npcShop.BuyGold > UserDataManager.Instance.GetGold(false))
            {
                this.Label_Gold.color = Color.red;
            }
            else
            {
                this.Label_Gold.color = new Color32(246, 191, 40, 255);
            }
        }
        else
        {
            this.isGoldNeed	=	false;
            this.Obj_GoldNeed.SetActive(false);
        }

        // ManaStone
        if (npcShop.BuyManaStone != -1)
        {
            this.Obj_ManaStoneNeed.SetActive(true);
			this.isManaNeed	=	true;
			this.Spr_ManaStoneImage.atlas = this.Spr_ManaStone.atlas;
            this.Spr_ManaStoneImage.spriteName = this.Spr_ManaStone.spriteName;
            // NumberFormatConverter formats the amount for the label, while the comparison below
            // uses the raw number.
            this.Label_ManaStone.text =  TownMaster.Instance.NumberFormatConverter(npcShop.BuyManaStone);

            if (npcShop.BuyManaStone > UserDataManager.Instance.GetManaStone(false))
            {
                this.Label_ManaStone.color = Color.red;
            }
            else
            {
                // Mana stone and soul prices use white as their normal colour, unlike gold.
                this.Label_ManaStone.color = Color.white;
            }
        }
        else
        {
			this.isManaNeed	=	false;
			this.Obj_ManaStoneNeed.SetActive(false);
		}
		

        // Soul
        if (npcShop.BuySoul != -1)
        {
            this.Obj_SoulNeed.SetActive(true);
			this.isSoulNeed	=	true;
			this.Spr_SoulImage.atlas = this.Spr_Soul.atlas;
            this.Spr_SoulImage.spriteName = this.Spr_Soul.spriteName;
            this.Label_Soul.text =  TownMaster.Instance.NumberFormatConverter(npcShop.BuySoul);

            if (npcShop.BuySoul > UserDataManager.Instance.GetSoul(false))
            {
                this.Label_Soul.color = Color.red;
            }
            else
            {
                this.Label_Soul.color = Color.white;
            }
        }
        else
        {
			this.isSoulNeed	=	false;
			this.Obj_SoulNeed.SetActive(false);
		}

		// Each shown group is first centred at x 0, which is its final place when it is the only
		// price.
		if(isGoldNeed)
		{
			this.Obj_GoldNeed.transform.localPosition = new Vector3(0, 0, 0);
		}
		if(isManaNeed)
		{
			this.Obj_ManaStoneNeed.transform.localPosition = new Vector3(0, 0, 0);
		}
		if(isSoulNeed)
		{
			this.Obj_SoulNeed.transform.localPosition = new Vector3(0, 0, 0);
		}		
		
		// When two prices are shown, the first goes to x -65 and the second to x 45. The pairs run
		// in the order gold-mana, gold-soul, mana-soul. All three are spaced the same around the
		// same middle, at x -120, -10 and 100.
		if( isGoldNeed && isManaNeed)
		{
			this.Obj_GoldNeed.transform.localPosition = new Vector3(-65, 0, 0);
			this.Obj_ManaStoneNeed.transform.localPosition = new Vector3(45, 0, 0);			
		}
		if( isGoldNeed && isSoulNeed)
		{
			this.Obj_GoldNeed.transform.localPosition = new Vector3(-65, 0, 0);
			this.Obj_SoulNeed.transform.localPosition = new Vector3(45, 0, 0);			
		}
		if( isManaNeed && isSoulNeed)
		{
			this.Obj_ManaStoneNeed.transform.localPosition = new Vector3(-65, 0, 0);
			this.Obj_SoulNeed.transform.localPosition = new Vector3(45, 0, 0);			
		}		
		// This check must run last, because all three pair checks above also match when every
		// price is shown; it overrides their positions.
		if( isGoldNeed && isManaNeed && isSoulNeed)
		{
			this.Obj_GoldNeed.transform.localPosition = new Vector3(-120, 0, 0);
			this.Obj_ManaStoneNeed.transform.localPosition = new Vector3(-10, 0, 0);
			this.Obj_SoulNeed.transform.localPosition = new Vector3(100, 0, 0);
		}
		
// NoTouchable - can't buy
        if (canBuy)
        {
            // When the entry can be bought, the name, class description and wave labels are white
            // and the no-remaining marker is hidden. The else branch greys them and shows the
            // marker.
            this.Label_ItemName.color = Color.white;
            this.Obj_NoRemainCount.SetActive(false);
            this.Label_GetClassDesc.color = Color.white;
			this.Label_MinWave.color = Color.white;
        }
        else
        {
            this.Label_ItemName.color = Color.gray;
            this.Obj_NoRemainCount.SetActive(true);
            this.Label_GetClassDesc.color = Color.gray;
            this.Label_MinWave.color = Color.gray;
        }
    }
}
