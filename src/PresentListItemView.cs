/*
 * Fills one row of a gift inbox list from a GiftInfo record and rows looked up through
 * TableManager. Each Set method writes part of the row's widgets: sender name and colour, sender
 * or friend portrait, gift icon, description, count and remaining-time labels. Descriptions come
 * from localized templates fetched by numeric id, with %1 and %2 replaced by gift-type text and an
 * amount or name; amounts are formatted by TownMaster.NumberFormatConverter. SetNormalPresent,
 * SetFriendPresent and SetHeroRentRewardPresent also switch between Obj_NormalSet and
 * Obj_FriendSet. No method clears labels it does not write, so text from an earlier fill stays on
 * a reused row.
 */
using UnityEngine;
using System;

/// <summary>
/// A MonoBehaviour placed on a list row; apart from the Inspector references below, it keeps no
/// state between calls.
/// </summary>
public class PresentListItemView : MonoBehaviour {
	
	#region DefinePresent
	public WD_Struct.GiftInfo GiftInfo;
	/// <summary>
	/// Sender portrait for non-friend gifts, written by SetNormalPresent, SetHeroRentRewardPresent
	/// and SetRewardEventData.
	/// </summary>
	public UISprite Spr_SenderImg;
	/// <summary>
	/// Receives either the friend's nickname or a table-driven sender name; its colour is switched
	/// to match.
	/// </summary>
	public UILabel Label_SenderName;
	/// <summary>
	/// Applied to the sender label only by SetFriendPresent.
	/// </summary>
	public Color Color_FriendName;
	/// <summary>
	/// Applied to the sender label by every other method that writes a sender name.
	/// </summary>
	public Color Color_NormalName;

	/// <summary>
	/// For Friend Gift.
	/// </summary>
	public UISprite Spr_FriendImg;
	/// <summary>
	/// Optional group shown for non-friend senders; every toggle null-checks it, so it may be left
	/// unassigned.
	/// </summary>
	public GameObject Obj_NormalSet;
	/// <summary>
	/// Optional group shown for friend senders; activated only by SetFriendPresent.
	/// </summary>
	public GameObject Obj_FriendSet;

	/// <summary>
	/// Holds the filled-in template text, or the raw server message for event gifts.
	/// </summary>
	public UILabel Label_GiftDesc;
	/// <summary>
	/// Shows a plain formatted amount for currencies, "x" plus a number for stackable items, "Lv."
	/// plus a level for gem gacha items, or empty text.
	/// </summary>
	public UILabel Label_GiftCount;
	public UISprite Spr_GiftImg;
	/// <summary>
	/// Written by every gift-side method through the same threshold rule on m_nRemainSec.
	/// </summary>
	public UILabel Label_RemainTime;
	public UIButtonMessage Msg_ReceiveBtn;
	/// <summary>
	/// Optional; each use is null-checked, and it is only switched on here when a star grade is
	/// shown.
	/// </summary>
	public UILabel Label_HeroClass;


	#endregion

	#region WebPayment
	/// <summary>
	/// Sets only the remaining-time label. At or above 864000, the fixed entry 350002436 is shown.
	/// Below it, entry 350001516 is used with %1 replaced by TownMaster's formatting of the
	/// seconds. For example, 3600 takes the second path.
	/// </summary>
	public void SetWebPayment( WD_Struct.GiftInfo Gift )
	{
		if(Gift.m_nRemainSec >= 864000)
		{
			Label_RemainTime.text = TableManager.GetETCString( 350002436 );
		} else {
			string RemainTime = TableManager.GetETCString( 350001516 );
			RemainTime = RemainTime.Replace( "%1", TownMaster.Instance.SecondToViewTimeNormalFont( Gift.m_nRemainSec  ));
			Label_RemainTime.text = RemainTime;
	#endregion	
		}
	}


	#region Define.Set BaseData
	/// <summary>
	/// Gift데이터를 이용하여 Gift정보를 셋팅해줍니다.
	/// </summary>
	/// <param name="Gift"></param>
	/// <param name="MailBoxItem"></param>
	public void SetBaseData(WD_Struct.GiftInfo Gift, TBL.WD_MailBox.MainMailBox.Values MailBoxItem)
	{
		// May be null when the mail box row names no known item. The item-like branches below then
		// fall back to the IconBox01 sprite in the NewCommon_01 atlas.
		TBL.WD_Item.ItemInfo.Values ItemBase = TableManager.GetItemBase( MailBoxItem.ItemIndex);

		if ( ItemBase == null)
		{
		}
		//다운된 정보에 따라서, 
		switch(Gift.m_eGiftCategory)
		{
		// The three currency categories share one branch. The amount shown is picked by the first
		// of Gold, Manastone and Soul that is not -1, in that order. For example, Gold -1 and
		// Manastone 500 give the mana stone icon and "500". If all three are -1, no icon or text
		// is written.
		case WD_Define.GIFT_CATEGORY.GC_GOLD:
		case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
		case WD_Define.GIFT_CATEGORY.GC_SOUL:
			if(MailBoxItem.Gold != -1){
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconGold00", "NewCommon_01");
				Spr_GiftImg.spriteName = "IconGold00";
				// Template 350001511: %1 becomes the gift-type text and %2 the formatted gold
				// amount.
				string TempString = TableManager.GetETCString( 350001511 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
#region BackToMail
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Gold ) );
				Label_GiftDesc.text = TempString;
				// Currency counts show the bare formatted amount, with no "x" prefix.
				Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(MailBoxItem.Gold);
				}
			else if(MailBoxItem.Manastone != -1) {
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconManaStone00", "NewCommon_01");
				// Same template pattern as gold, with template 350001512 and the Manastone field.
				string TempString = TableManager.GetETCString( 350001512 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Manastone ) );
				Label_GiftDesc.text = TempString;
				Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(MailBoxItem.Manastone);
			}
			else if(MailBoxItem.Soul != -1) {
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconSoul00", "NewCommon_01");
				// Same pattern with template 350001513 and the Soul field.
				string TempString = TableManager.GetETCString( 350001513 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Soul ) );
				Label_GiftDesc.text = TempString;
				Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(MailBoxItem.Soul);
			}
			break;
		// Unlike the currency branch, Cash is used without checking for -1.
		case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconCrystal00", "NewCommon_01");
			string TempStrings = TableManager.GetETCString( 350001514);
			TempStrings = TempStrings.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
			TempStrings = TempStrings.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Cash ) );
			Label_GiftDesc.text = TempStrings;
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(MailBoxItem.Cash);
			break;
		case WD_Define.GIFT_CATEGORY.GC_ITEM:
		case WD_Define.GIFT_CATEGORY.GC_BUFF:
			// Item and buff gifts take their icon from the item row when it exists.
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
			string TempItemString = TableManager.GetETCString( 350001625 );
			TempItemString = TempItemString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
			// %2 comes from GetMailItemValueByType on the mail box index, not from the item row.
			TempItemString = TempItemString.Replace( "%2", TableManager.GetMailItemValueByType(MailBoxItem.Index));
			Label_GiftDesc.text = TempItemString;
			// The count is read from a fresh GetMailBox lookup of MailBoxItem.Index, not from
			// MailBoxItem itself. A count of 3 shows "x3"; a count of 1 or less leaves the label
			// empty.
			if(TableManager.GetMailBox(MailBoxItem.Index).Count > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxItem.Index).Count);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		// Hero and summon gifts reuse the item template but never show a count.
		case WD_Define.GIFT_CATEGORY.GC_HERO:
		case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
		case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
			string TempHeroString = TableManager.GetETCString( 350001625 );
			TempHeroString = TempHeroString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
			TempHeroString = TempHeroString.Replace( "%2", TableManager.GetMailItemValueByType(MailBoxItem.Index));
 #endregion BackToMail
			Label_GiftDesc.text = TempHeroString;
			Label_GiftCount.text = string.Empty;
			break;
		case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
		
			// Stage keys use template 350002358 and read Count straight from the passed mail box
			// row.
			string TempItemStrings = TableManager.GetETCString( 350002358 );
			TempItemStrings = TempItemStrings.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
			TempItemStrings = TempItemStrings.Replace( "%2", TableManager.GetMailItemValueByType(MailBoxItem.Index));
			Label_GiftDesc.text = TempItemStrings;
			if(MailBoxItem.Count > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(MailBoxItem.Count);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		// Cash packages first pick the icon the same way as items; the description branch follows.
		case WD_Define.GIFT_CATEGORY.GC_CASHPACKAGE:
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
			// When an item row exists, which amount field goes into the description is decided by
			// the package's item category, not by the gift category.
			if ( ItemBase == null)
			{
				string TempPackageString = TableManager.GetETCString( 350001625 );
				TempPackageString = TempPackageString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempPackageString = TempPackageString.Replace( "%2", TableManager.GetMailItemValueByType(MailBoxItem.Index));
				Label_GiftDesc.text = TempPackageString;
			}
			else
			{
				// Called only when ItemBase is non-null, because GetCashPackagePresentDesc
				// dereferences the same item row without a check.
				Label_GiftDesc.text= GetCashPackagePresentDesc( Gift , MailBoxItem );
			}
			// The package count is never shown in this path.
			Label_GiftCount.text = string.Empty;
			break;
		}

		// Same remaining-time rule as SetWebPayment, applied after every category, including ones
		// the switch does not handle.
		if(Gift.m_nRemainSec >= 864000)
		{
			Label_RemainTime.text = TableManager.GetETCString( 350002436 );
		} else {
			string RemainTime = TableManager.GetETCString( 350001516 );
			RemainTime = RemainTime.Replace( "%1", TownMaster.Instance.SecondToViewTimeNormalFont( Gift.m_nRemainSec  ));
			Label_RemainTime.text = RemainTime;
		}

	}
	/// <summary>
	/// Builds a cash-package description keyed on the package item's category. Crystal, gold, soul
	/// and mana stone reuse the same templates and mail box fields as SetBaseData's currency cases.
	/// The three ticket-like categories share template 350002358 with the formatted Count. Any
	/// other category falls back to template 350001625 with GetMailItemValueByType. The caller must
	/// ensure the item row exists.
	/// </summary>
	public string GetCashPackagePresentDesc( WD_Struct.GiftInfo Gift , TBL.WD_MailBox.MainMailBox.Values MailBoxItem ){

		string PresentDesc= string.Empty;

		WD_Define.ITEM_CATEGORY ItemCategory;
		// The row stores its category as a string. Enum.Parse converts it and throws
		// ArgumentException if the text is not an ITEM_CATEGORY member name.
		ItemCategory = (WD_Define.ITEM_CATEGORY)System.Enum.Parse( typeof(WD_Define.ITEM_CATEGORY), TableManager.GetItemBase(MailBoxItem.ItemIndex).ItemCategory);

		switch( ItemCategory ){
			case WD_Define.ITEM_CATEGORY.IC_CRYSTAL:
				PresentDesc= TableManager.GetETCString( 350001514);
				PresentDesc= PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc= PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Cash ) );
				break;
			case WD_Define.ITEM_CATEGORY.IC_GOLD:
				PresentDesc = TableManager.GetETCString( 350001511 );
				PresentDesc = PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Gold ) );
				break;
			case WD_Define.ITEM_CATEGORY.IC_SOUL:
				PresentDesc= TableManager.GetETCString( 350001513 );
				PresentDesc= PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Soul ) );
				break;
			case WD_Define.ITEM_CATEGORY.IC_MANASTONE:
				PresentDesc = TableManager.GetETCString( 350001512 );
				PresentDesc = PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Manastone ) );
				break;
			case WD_Define.ITEM_CATEGORY.IC_TICKET:
				PresentDesc = TableManager.GetETCString( 350002358 );
				PresentDesc = PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Count ));
				break;
			// Formats the same as IC_TICKET; only the category differs.
			case WD_Define.ITEM_CATEGORY.IC_DEFENCE_TICKET:
				PresentDesc = TableManager.GetETCString( 350002358 );
				PresentDesc = PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Count ));
				break;
			case WD_Define.ITEM_CATEGORY.IC_MINIGAME_COIN:
				PresentDesc = TableManager.GetETCString( 350002358 );
				PresentDesc = PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TownMaster.Instance.NumberFormatConverter( MailBoxItem.Count));
				break;
			// Reached by any category not listed, including ones added to ITEM_CATEGORY later.
			default:
				PresentDesc = TableManager.GetETCString( 350001625 );
				PresentDesc = PresentDesc.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				PresentDesc = PresentDesc.Replace( "%2", TableManager.GetMailItemValueByType(MailBoxItem.Index));
				break;
		}

		return PresentDesc;

	}
	#endregion

	#region Set CashPackage
	/// <summary>
	/// Fills the row for a cash-package gift using only GiftInfo fields: the item row from
	/// m_nValueIndex, the sender name from the gift type, the template 350002963 description, the
	/// count and the remaining time.
	/// </summary>
	public void SetCashPackage ( WD_Struct.GiftInfo Gift )
	{

		TBL.WD_Item.ItemInfo.Values ItemBase = TableManager.GetItemBase( Gift.m_nValueIndex );
		if ( ItemBase == null)
		{
			// Returns before any label is written, so a missing package row leaves the previous
			// contents in place.
			return;
		}

		// The sender name comes from the gift type, not from an inbox table row.
		Label_SenderName.text = TableManager.GetGiftTypeString_Name( Gift.m_eGiftType );
		Label_SenderName.color = Color_NormalName;

		if ( ItemBase == null)
		{
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
		}
		else
		{
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
		}

		string PackageName = TableManager.GetItemName(Gift.m_nValueIndex);
		PackageName.Replace("%1", string.Empty );

		// %1 is the gift-type text; %2 is the package item name.
		string TempStrings = TableManager.GetETCString( 350002963 );
		TempStrings = TempStrings.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
		TempStrings = TempStrings.Replace( "%2", PackageName );
		Label_GiftDesc.text = TempStrings;
		// The count uses plain ToString rather than NumberFormatConverter. For example,
		// m_nValueCount 12 shows "x12"; a value of 1 or less clears the label.
		if(Gift.m_nValueCount > 1)
		{
			Label_GiftCount.text = "x"+Gift.m_nValueCount.ToString();
		}
		else
		{
			Label_GiftCount.text = string.Empty;
		}
		// Same remaining-time rule as the other gift-side methods.
		if(Gift.m_nRemainSec >= 864000)
		{
			Label_RemainTime.text = TableManager.GetETCString( 350002436 );
		} else {
			string RemainTime = TableManager.GetETCString( 350001516 );
			RemainTime = RemainTime.Replace( "%1", TownMaster.Instance.SecondToViewTimeNormalFont( Gift.m_nRemainSec  ));
			Label_RemainTime.text = RemainTime;
		}
	}
	#endregion
	#region BaseCol.Set BaseRandomData
	/// <summary>
	/// Gift데이터를 이용하여 Gift정보를 셋팅해줍니다.
	/// </summary>
	/// <param name="Gift"></param>
	public void SetBaseRandomData(WD_Struct.GiftInfo Gift)
	{
		// Unlike SetBaseData, every value here comes from GiftInfo (m_nValueIndex and
		// m_nValueCount) rather than from a mail box row.
		TBL.WD_Item.ItemInfo.Values ItemBase = TableManager.GetItemBase( Gift.m_nValueIndex );
		if ( ItemBase == null)
		{
		}
		// The sender is always shown in the normal colour, with a name derived from the gift type.
		Label_SenderName.text = TableManager.GetGiftTypeString_Name( Gift.m_eGiftType );
		Label_SenderName.color = Color_NormalName;
		//다운된 정보에 따라서, 
		switch(Gift.m_eGiftCategory)
		{
		// For the three gacha box types, every category uses template 350003091 with only %1
		// filled by the reward's name; the amount goes only to the count label. Other gift types
		// use the per-category template with the gift-type text and the amount.
		case WD_Define.GIFT_CATEGORY.GC_GOLD:
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconGold00", "NewCommon_01");
			Spr_GiftImg.spriteName = "IconGold00";
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				TempString = TempString.Replace( "%1", TableManager.GetItemName(Gift.m_nValueIndex) );	
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350001511 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( Gift.m_nValueCount ) );	
				Label_GiftDesc.text = TempString;
			}
			// The count is written the same way on both the gacha and non-gacha paths.
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			
			break;
		case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
			// Same two-path pattern as gold, using the mana stone icon and template 350001512.
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconManaStone00", "NewCommon_01");
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				TempString = TempString.Replace( "%1", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350001512 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( Gift.m_nValueCount ) );
				Label_GiftDesc.text = TempString;
			}
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_SOUL:
			// Same pattern with the soul icon and template 350001513.
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconSoul00", "NewCommon_01");
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				TempString = TempString.Replace( "%1", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350001513 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( Gift.m_nValueCount ) );
				Label_GiftDesc.text = TempString;
			}
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
			// Same pattern with the crystal icon and template 350001514.
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconCrystal00", "NewCommon_01");
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				TempString = TempString.Replace( "%1", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350001514);
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter( Gift.m_nValueCount ) );
				Label_GiftDesc.text = TempString;
			}
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_ITEM:
		// Gem summons share the item path here, unlike SetBaseData, which groups them with heroes.
		case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
		case WD_Define.GIFT_CATEGORY.GC_BUFF:
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				TempString = TempString.Replace( "%1", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350001625 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			// A count above 1 shows "x" plus the formatted value; otherwise the label is cleared.
			if(Gift.m_nValueCount > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			// Extra decoration applies only to gacha rewards whose item row exists.
			if(TableManager.GetItemBase(Gift.m_nValueIndex) != null)
			{
				if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
				{
					// Categories are compared as strings against the enum member names.
					// Hero-evolution items get a star label from ChangeGradeToStarRevStone on
					// ItemMinValue.
					if(TableManager.GetItemBase(Gift.m_nValueIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION.ToString())
					{
						if(Label_HeroClass != null)
						{
							Label_HeroClass.gameObject.SetActive(true);
							Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarRevStone(TableManager.GetItemBase(Gift.m_nValueIndex).ItemMinValue);
						}
					}
					else if(TableManager.GetItemBase(Gift.m_nValueIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_GEM.ToString())
					{
						// Gem items overwrite the count just written with a level. For example,
						// ItemMinValue 5 shows "Lv.5".
						Label_GiftCount.text = "Lv."+TableManager.GetItemBase(Gift.m_nValueIndex).ItemMinValue.ToString();
					}
				}
			}
			break;
		case WD_Define.GIFT_CATEGORY.GC_HERO:
		case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
			// Hero gifts resolve through the hero resource table, not the item table, so ItemBase
			// plays no part here.
			if (TableManager.GetHeroResource(Gift.m_nValueIndex) == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, TableManager.GetHeroResource(Gift.m_nValueIndex).SpriteName1, TableManager.GetHeroResource(Gift.m_nValueIndex).AtlasName);
				if(Label_HeroClass != null)
				{
					Label_HeroClass.gameObject.SetActive(true);
					// The star text uses the HeroBase row's Class and MaxClass. That row is looked
					// up without a null check whenever a resource row exists.
					Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(Gift.m_nValueIndex).Class, TableManager.GetHeroBase(Gift.m_nValueIndex).MaxClass);
				}
			}
			
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				// The description names the hero via GetHeroName rather than GetItemName.
				TempString = TempString.Replace( "%1", TableManager.GetHeroName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350001625 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TableManager.GetHeroName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			// Hero rewards never show a count.
			Label_GiftCount.text = string.Empty;
			break;
		case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_SILVER || Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_GOLD ||  Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_GACHABOX_CRYSTAL)
			{
				string TempString = TableManager.GetETCString( 350003091 );
				TempString = TempString.Replace( "%1", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			else
			{
				string TempString = TableManager.GetETCString( 350002358 );
				TempString = TempString.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
				TempString = TempString.Replace( "%2", TableManager.GetItemName(Gift.m_nValueIndex) );
				Label_GiftDesc.text = TempString;
			}
			// The stage-key count prefers the mail box row found by m_nValueIndex and falls back
			// to m_nValueCount when no row exists. For example, no row and m_nValueCount 4 shows
			// "x4"; a row with Count 1 shows nothing.
			if(TableManager.GetMailBox(Gift.m_nValueIndex) ==  null) 
			{
				if(Gift.m_nValueCount > 1)
				{
					Label_GiftCount.text = "x"+Gift.m_nValueCount.ToString();
				}
				else
				{
					Label_GiftCount.text = string.Empty;
				}
			}
			else if(TableManager.GetMailBox(Gift.m_nValueIndex).Count > 1)
			{
				Label_GiftCount.text = "x"+TableManager.GetMailBox(Gift.m_nValueIndex).Count.ToString();
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		// Cash packages here use the generic template 350001625 with the item name as %2.
		case WD_Define.GIFT_CATEGORY.GC_CASHPACKAGE:
			if ( ItemBase == null)
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, "IconBox01", "NewCommon_01");
			}
			else
			{
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, ItemBase.SpriteName, ItemBase.AtlasName);
			}
			string TempcashStrings = TableManager.GetItemName(Gift.m_nValueIndex);
			TempcashStrings.Replace("%1", string.Empty );
			string TempcashStrings2 = TableManager.GetETCString( 350001625 );
			TempcashStrings2 = TempcashStrings2.Replace( "%1", TableManager.GetGiftTypeString( Gift.m_eGiftType ) );
			TempcashStrings2 = TempcashStrings2.Replace( "%2", TempcashStrings );
			Label_GiftDesc.text = TempcashStrings2;
			// The count uses plain ToString, as in SetCashPackage.
			if(Gift.m_nValueCount > 1)
			{
				Label_GiftCount.text = "x"+Gift.m_nValueCount.ToString();
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		}
		// Same remaining-time rule, written whatever the category.
		if(Gift.m_nRemainSec >= 864000)
		{
			Label_RemainTime.text = TableManager.GetETCString( 350002436 );
		} else {
			string RemainTime = TableManager.GetETCString( 350001516 );
			RemainTime = RemainTime.Replace( "%1", TownMaster.Instance.SecondToViewTimeNormalFont( Gift.m_nRemainSec  ));
			Label_RemainTime.text = RemainTime;
		}
	}
	#endregion
	#region FriendPresent
	/// <summary>
	/// Fills the sender side for a gift from a friend. The nickname is shown in the friend colour,
	/// and the friend's leader-hero portrait is looked up by matching nicknames in the user's
	/// friend list.
	/// </summary>
	public void SetFriendPresent(string FriendNick)
	{
		if(UserDataManager.Instance.MyFriendList != null) 
		{
			// Name and colour are set only when the friend list exists; the set toggle below runs
			// in either case.
			Label_SenderName.text = FriendNick;
			Label_SenderName.color = Color_FriendName;
			foreach (WD_Struct.FriendInfo element in UserDataManager.Instance.MyFriendList.elementVector)
			{
				// Friends whose leader hero has no resource row are skipped even if their nickname
				// matches. The portrait therefore stays as it was when no usable match is found.
				if( TableManager.GetHeroResource(element.kLeaderHeroInfo.m_nLeaderHeroIndex) == null)
				{
					continue;
				}
				else if (element.m_UserNick == FriendNick) {
					// The loop does not stop at a match, so with duplicate nicknames the last
					// matching friend's portrait wins.
					TownMaster.Instance.SetSpriteImage(ref Spr_FriendImg, TableManager.GetHeroResource(element.kLeaderHeroInfo.m_nLeaderHeroIndex).SpriteName1, TableManager.GetHeroResource(element.kLeaderHeroInfo.m_nLeaderHeroIndex).AtlasName);
				}
			}
		}
		// Hides the normal-sender group and shows the friend group; either may be unassigned.
		if(Obj_NormalSet != null)
		{
			Obj_NormalSet.SetActive(false);
		}
		if(Obj_FriendSet != null){
			Obj_FriendSet.SetActive(true);
		}
	}
	#endregion
	#region NormalPresent 기본선물
	/// <summary>
	/// Fills the sender side for a system gift, using the inbox table row for the gift type.
	/// </summary>
	public void SetNormalPresent(WD_Define.GIFT_TYPE Type){
		TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(Type);
		if ( InboxBase == null)
		{
		}
		if(InboxBase == null)
		{
			// With no inbox row, the sender shows fixed string 350001510 and the generic box icon.
			Label_SenderName.text = TableManager.GetETCString( 350001510 );
			Label_SenderName.color = Color_NormalName;
			TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, "IconBox01", "NewCommon_01");
		}
		else
		{
			// InBoxName is a string-table id, resolved through GetETCString like the numeric
			// template ids.
			Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
			Label_SenderName.color = Color_NormalName;
			TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
		}
		
		// The reverse of SetFriendPresent: shows the normal group and hides the friend group.
		if(Obj_NormalSet != null)
		{
			Obj_NormalSet.SetActive(true);
		}
		if(Obj_FriendSet != null){
			Obj_FriendSet.SetActive(false);
		}
	}
	#endregion
	#region HeroRentRewardPresent
	/// <summary>
	/// Fills a hero-rental reward row. It shows the normal sender group, takes the sender from the
	/// GIFT_RENTHERO_REWARD inbox row, and builds the description from the soul amount multiplied
	/// by the rental count. The remaining-time label is not touched here.
	/// </summary>
	public void SetHeroRentRewardPresent(WD_Struct.GiftInfo Gift)
	{
		if(Obj_NormalSet != null)
		{
			Obj_NormalSet.SetActive(true);
		}
		if(Obj_FriendSet != null){
			Obj_FriendSet.SetActive(false);
		}

		TBL.WD_MailBox.MainMailBox.Values MailBox = TableManager.GetMailBox(Gift.m_nMailBoxIndex);
		// Without that inbox row, the sender label and portrait are left unchanged.
		if((TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_RENTHERO_REWARD)) != null){
			TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_RENTHERO_REWARD).SpriteName, TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_RENTHERO_REWARD).AtlasName);
			Label_SenderName.text = TableManager.GetETCString( TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_RENTHERO_REWARD).InBoxName );
			Label_SenderName.color = Color_NormalName;
		}
		// The description and count are written only when the mail box row exists and lists a soul
		// amount other than -1.
		if(MailBox != null && MailBox.Soul != -1)
		{
			string TempString = TableManager.GetETCString( 350002079 );
			// %1 is the rental count, and %2 is the per-rental Soul times that count. For example,
			// Soul 100 and m_nHeroRentCount 3 gives %1 "3" and %2 "300", and the count label also
			// shows "300".
			TempString = TempString.Replace( "%1", Gift.m_nHeroRentCount.ToString() );
			TempString = TempString.Replace( "%2", TownMaster.Instance.NumberFormatConverter(MailBox.Soul * Gift.m_nHeroRentCount) );
			Label_GiftDesc.text = TempString;
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(MailBox.Soul * Gift.m_nHeroRentCount);
		}
	}

	#endregion
	#region EventPresent
	/// <summary>
	/// Fills a row for event-style gifts in two stages: first the sender and description by gift
	/// type, then the icon and count by gift category, and finally the remaining time.
	/// </summary>
	public void SetRewardEventData(WD_Struct.GiftInfo Gift){
		// Both the reward-event and tutorial inbox rows must exist, or nothing on the row is
		// changed.
		if((TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_REWARD_EVENT))!= null && (TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_TUTORIAL))!=null)
		{
			if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_REWARD_EVENT)
			{
				TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_REWARD_EVENT);
				Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
				Label_SenderName.color = Color_NormalName;
				TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
				// Event gifts show the server-supplied message text directly as the description.
				Label_GiftDesc.text = Gift.m_szMessage;
			}
			else if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_WEBPAYMENT)
			{
				TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_WEBPAYMENT);
				Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
				Label_SenderName.color = Color_NormalName;
				TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
				Label_GiftDesc.text = Gift.m_szMessage;
			}
			else if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_EVENT_ROLLBOOK_NEW)
			{
				TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_EVENT_ROLLBOOK_NEW);
				Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
				Label_SenderName.color = Color_NormalName;
				TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
				Label_GiftDesc.text = Gift.m_szMessage;
			}
			else if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_NEWUSERS_EVENT)
			{
				TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_NEWUSERS_EVENT);
				Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
				Label_SenderName.color = Color_NormalName;
				TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
				// New-user gifts show the message when it is non-empty. Otherwise they fall back
				// to a description built from the inbox row.
				if(Gift.m_szMessage != string.Empty)
				{
					Label_GiftDesc.text = Gift.m_szMessage;
				}
				else
				{
					TBL.WD_MailBox.MainMailBox.Values box = TableManager.GetMailBox( Gift.m_nValueIndex );
					if( box != null )
					{
						// %1 is the inbox row's own description text; %2 is the mail item's name
						// looked up by m_nValueIndex.
						string TempItemString = TableManager.GetETCString( 350001625 );
						TempItemString = TempItemString.Replace( "%1", TableManager.GetETCString(InboxBase.InBoxDesc));
						TempItemString = TempItemString.Replace( "%2", TableManager.GetMailItemName( Gift.m_nValueIndex ));
						Label_GiftDesc.text = TempItemString;
					}
					else
					{
						// Without a mail box row, only the inbox description is shown.
						Label_GiftDesc.text = TableManager.GetETCString(InboxBase.InBoxDesc);
					}
				}
			}
			else if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_EVENT_ROLLBOOK_RETURN)
			{
				TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_EVENT_ROLLBOOK_RETURN);
				Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
				Label_SenderName.color = Color_NormalName;
				TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
				Label_GiftDesc.text = Gift.m_szMessage;
			}
			else if(Gift.m_eGiftType == WD_Define.GIFT_TYPE.GIFT_TUTORIAL)
			{
				TBL.WD_InBox.InBoxBase.Values InboxBase = TableManager.GetInBoxBase(WD_Define.GIFT_TYPE.GIFT_TUTORIAL);
				Label_SenderName.text = TableManager.GetETCString( InboxBase.InBoxName );
				Label_SenderName.color = Color_NormalName;
				TownMaster.Instance.SetSpriteImage(ref Spr_SenderImg, InboxBase.SpriteName, InboxBase.AtlasName);
				
				// Tutorial gifts fill %1 from fixed string 350002351 and %2 with a hero name
				// looked up by m_nValueIndex.
				string TempItemString = TableManager.GetETCString( 350001625 );
				TempItemString = TempItemString.Replace( "%1", TableManager.GetETCString(350002351));
				TempItemString = TempItemString.Replace( "%2", TableManager.GetHeroName(Gift.m_nValueIndex));
				Label_GiftDesc.text = TempItemString;
				
			}

		}
		else{
			return;
		}
		// Gift types not matched above still reach this point with the sender and description
		// unchanged. A non-positive value count clears the count label first; the currency cases
		// below overwrite it anyway.
		if(Gift.m_nValueCount <= 0)
		{
			Label_GiftCount.text = string.Empty;
		}
		// Each case returns early when its table row is missing. That skips the remaining-time
		// label as well. Categories with no case leave the icon and count as they were.
		switch(Gift.m_eGiftCategory)
		{
		case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
			TBL.WD_Item.ItemInfo.Values Item1 = TableManager.GetItemInfoByIndex(Gift.m_nValueIndex);
			if(Item1 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item1.SpriteName, Item1.AtlasName);
			// Currency counts show the formatted amount with no "x" prefix, even for 0.
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_GOLD:
			TBL.WD_Item.ItemInfo.Values Item2 = TableManager.GetItemInfoByIndex(Gift.m_nValueIndex);
			if(Item2 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item2.SpriteName, Item2.AtlasName);
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
			TBL.WD_Item.ItemInfo.Values Item3 = TableManager.GetItemInfoByIndex(Gift.m_nValueIndex);
			if(Item3 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item3.SpriteName, Item3.AtlasName);
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_SOUL:
			TBL.WD_Item.ItemInfo.Values Item4 = TableManager.GetItemInfoByIndex(Gift.m_nValueIndex);
			if(Item4 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item4.SpriteName, Item4.AtlasName);
			Label_GiftCount.text = TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			break;
		case WD_Define.GIFT_CATEGORY.GC_ITEM:
			TBL.WD_Item.ItemInfo.Values Item5 = TableManager.GetItemInfoByIndex(Gift.m_nValueIndex);
			if(Item5 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item5.SpriteName, Item5.AtlasName);
			// Item-like counts show "x" plus the value only above 1, as elsewhere in this class.
			if(Gift.m_nValueCount > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
			// Gem summons reach their item through the mail box row's ItemIndex rather than
			// m_nValueIndex directly.
			if(TableManager.GetMailBox(Gift.m_nValueIndex) == null)
			{
				return;
			}
			int Item6ID = TableManager.GetMailBox(Gift.m_nValueIndex).ItemIndex;
			TBL.WD_Item.ItemInfo.Values Item6 = TableManager.GetItemInfoByIndex(Item6ID);
			if(Item6 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item6.SpriteName, Item6.AtlasName);
			if(Gift.m_nValueCount > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		case WD_Define.GIFT_CATEGORY.GC_HERO:
			// Heroes take their icon from the hero resource table's SpriteName1.
			TBL.WD_Hero.HeroResource.Values Item7 = TableManager.GetHeroResource(Gift.m_nValueIndex);
			if(Item7 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item7.SpriteName1, Item7.AtlasName);
			
			if(Gift.m_nValueCount > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
			// Hero summons first try the mail box row at m_nValueIndex. When that is missing, they
			// use the row at m_nMailBoxIndex, whose ItemIndex is read without a null check.
			if(TableManager.GetMailBox(Gift.m_nValueIndex) == null){
				int Index = TableManager.GetMailBox(Gift.m_nMailBoxIndex).ItemIndex;
				
				TBL.WD_Item.ItemInfo.Values Item8 = TableManager.GetItemInfoByIndex(Index);
				if(Item8 == null)
				{
					return;
				}
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item8.SpriteName, Item8.AtlasName);
				if(Gift.m_nValueCount > 1)
				{
					Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
				}
				else
				{
					Label_GiftCount.text = string.Empty;
				}
			}
			else{
				// Same icon and count handling as the fallback path, but starting from the
				// m_nValueIndex row.
				int Index = TableManager.GetMailBox(Gift.m_nValueIndex).ItemIndex;
				
				TBL.WD_Item.ItemInfo.Values Item8 = TableManager.GetItemInfoByIndex(Index);
				if(Item8 == null)
				{
					return;
				}
				TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item8.SpriteName, Item8.AtlasName);
				if(Gift.m_nValueCount > 1)
				{
					Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
				}
				else
				{
					Label_GiftCount.text = string.Empty;
				}
			}
			break;
		case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
			// Stage keys look up the item directly by m_nValueIndex and show an "x" count above 1.
			TBL.WD_Item.ItemInfo.Values Item9 = TableManager.GetItemInfoByIndex(Gift.m_nValueIndex);
			if(Item9 == null)
			{
				return;
			}
			TownMaster.Instance.SetSpriteImage(ref Spr_GiftImg, Item9.SpriteName, Item9.AtlasName);
			if(Gift.m_nValueCount > 1)
			{
				Label_GiftCount.text = "x"+TownMaster.Instance.NumberFormatConverter(Gift.m_nValueCount);
			}
			else
			{
				Label_GiftCount.text = string.Empty;
			}
			break;
		}
		// Reached only when no case returned early; same threshold rule as the other gift-side
		// methods.
		if(Gift.m_nRemainSec >= 864000)
		{
			Label_RemainTime.text = TableManager.GetETCString( 350002436 );
		} else {
			string RemainTime = TableManager.GetETCString( 350001516 );
			RemainTime = RemainTime.Replace( "%1", TownMaster.Instance.SecondToViewTimeNormalFont( Gift.m_nRemainSec  ));
			Label_RemainTime.text = RemainTime;
		}
	}
	#endregion
}
