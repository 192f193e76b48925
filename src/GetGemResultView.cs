/*
 * Shows the result panel after a gem or item purchase. SettingView or SettingEStoneView fills the
 * title, item icons, item names and link button from shop tables. Open plays the pickup sound and
 * switches the defence camera's culling mask, and Close restores it. EndEffectAction registers the
 * exit button with BackButtonManager and clears GlobalData's BackButtonLock, which Close also
 * clears.
 */
using UnityEngine;
using WD_Struct;
using TBL;

public class GetGemResultView : MonoBehaviour
{
    public UILabel Label_Title;
	
	/// <summary>
	/// Parallel to List_Label_ItemName: slot i of each shows the i-th granted item. The two arrays
	/// are bounds-checked separately, so they may differ in length.
	/// </summary>
	public UISprite[] List_Spr_ItemImg;
	public UILabel[] List_Label_ItemName;

    public AudioClip AudioClip_GetGemEffect;
	
	public UIButtonMessage Msg_ExitBtn;

    public UIImageButton Btn_OneMoreBuy;
	public UISprite Spr_OneMorePriceIcon;
	public UILabel Label_OneMorePrice;

	public UIButtonMessage Msg_Link;
	public UILabel Label_Link;

	/// <summary>
	/// Plays the clip only when one is assigned. The culling-mask switch happens only while a
	/// DefenceBattleBoard instance exists.
	/// </summary>
	public void Open()
	{
		if(AudioClip_GetGemEffect)
			SoundEffectModule.PlayEffect(AudioClip_GetGemEffect);
		
		gameObject.SetActive(true);
		//배경없이 3D 이펙트 뿌려지게
		if(DefenceBattleBoard.Instance)
		{
			DefenceBattleBoard.Instance.ChangeDefenceCameraCullingMask();
		}
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
		if(DefenceBattleBoard.Instance)
		{
			// Reverses the mask change made in Open, under the same DefenceBattleBoard check.
			DefenceBattleBoard.Instance.BaseDefenceCameraCullingMask();
		}

        // Cleared here as well as in EndEffectAction, so closing before the effect ends still
        // releases the back-button lock.
        GlobalData.Instance.BackButtonLock = false;
	}
	
	public void SettingView(ItemInfoList AddGemList,int ShopIndex,bool IsOneMore = true,int IsGoLink = 0)
	{
        if (Label_Title != null)
        {
            // The title is the name of the item that the gem shop row for ShopIndex points to.
            Label_Title.text = TableManager.GetItemName(TableManager.GetCashShopGem(ShopIndex).ItemIndex);
        }
        // IsGoLink picks the link: 0 sends Msg_Link to GoStoreHouse_Gem and 1 sends it to
        // GoPresentBox_Cash. Any other value leaves the label and function from the previous call
        // unchanged.
        if (IsGoLink == 0)// 연결 보석
        {
            if (Label_Link != null)
                Label_Link.text = TableManager.GetETCString(350001384);
            if (Msg_Link != null)
            {
                // When clicked, the NGUI UIButtonMessage calls this method name on its target, so
                // the string must match a receiving method.
                Msg_Link.functionName = "GoStoreHouse_Gem";
            }
        }
        else if (IsGoLink == 1)// 연결 보주
        {
            if (Label_Link != null)
                Label_Link.text = TableManager.GetETCString(350001509);
            if (Msg_Link != null)
            {
                Msg_Link.functionName = "GoPresentBox_Cash";
            }
        }

        if (IsOneMore)
        {
			if(Btn_OneMoreBuy!=null)
				Btn_OneMoreBuy.gameObject.SetActive(true);
			
            WD_Shop.Gem_Shop.Values data = TableManager.GetCashShopGem(ShopIndex);
            if (data != null 
			    && Label_OneMorePrice != null
			    && Spr_OneMorePriceIcon != null)
            {
                // Gold wins: a row with both prices set is shown in gold. If both are zero, the
                // icon, text, colour and button state keep their earlier values.
                if (data.NeedGold > 0)
                {
                    Spr_OneMorePriceIcon.spriteName = "IconGold00";
                    Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(data.NeedGold);
                    if (Btn_OneMoreBuy != null)
                    {
                        // The comparison is strict. With NeedGold 500, a balance of 501 enables
                        // the button, while exactly 500 turns the price red and disables it.
                        if (UserDataManager.Instance.GetGold() > data.NeedGold)
                        {
                            Label_OneMorePrice.color = new Color32(246, 191, 40, 255);
                            Btn_OneMoreBuy.isEnabled = true;
                        }
                        else
                        {
                            Label_OneMorePrice.color = Color.red;
                            Btn_OneMoreBuy.isEnabled = false;
                        }
                    }
                }
                else if (data.NeedCrystal > 0)
                {
                    Spr_OneMorePriceIcon.spriteName = "IconCrystal00";
                    Label_OneMorePrice.text = TownMaster.Instance.NumberFormatConverter(data.NeedCrystal);
                    if (Btn_OneMoreBuy != null)
                    {
                        // Same strict rule, checked against the crystal balance from GetCash.
                        if (UserDataManager.Instance.GetCash() > data.NeedCrystal)
                        {
                            Label_OneMorePrice.color = new Color32(246, 191, 40, 255);
                            Btn_OneMoreBuy.isEnabled = true;
                        }
                        else
                        {
                            Label_OneMorePrice.color = Color.red;
                            Btn_OneMoreBuy.isEnabled = false;
                        }
                    }
                }
            }
        }
        else
        {
			if(Btn_OneMoreBuy!=null)
            	Btn_OneMoreBuy.gameObject.SetActive(false);
        }
		
		// Items are placed in list order. An item past either array's length gets no widget, and
		// slots past the last item keep what an earlier call put there.
		int Index = 0;
		foreach(ItemInfo GetIiem in AddGemList.elementVector)
		{
            if (List_Spr_ItemImg.Length > Index)
            {
                TownMaster.Instance.SetSpriteImage(ref List_Spr_ItemImg[Index], TableManager.GetItemBase(GetIiem.m_nIndex).SpriteName, TableManager.GetItemBase(GetIiem.m_nIndex).AtlasName);
            }
			
			if(List_Label_ItemName.Length > Index)
				List_Label_ItemName[Index].text = TableManager.GetItemName(GetIiem.m_nIndex);
			
			Index++;
		}
	}

    /// <summary>
    /// EStone variant: the title comes from the EStone shop table and the link is always
    /// GoPresentBox_Cash. The one-more button is not touched, so it keeps any state set by an
    /// earlier SettingView.
    /// </summary>
    public void SettingEStoneView(ItemInfoList AddItemList, int ShopIndex)
    {
        if (Label_Title != null)
        {
            Label_Title.text = TableManager.GetItemName(TableManager.GetEStoneShop(ShopIndex).ItemIndex);
        }

        if (Label_Link != null)
        {
            Label_Link.text = TableManager.GetETCString(350001509);
        }
        if (Msg_Link != null)
        {
            Msg_Link.functionName = "GoPresentBox_Cash";
        }

        int Index = 0;

        foreach (ItemInfo GetIiem in AddItemList.elementVector)
        {
            if (List_Spr_ItemImg.Length > Index)
            {
                TownMaster.Instance.SetSpriteImage(ref List_Spr_ItemImg[Index], TableManager.GetItemBase(GetIiem.m_nIndex).SpriteName, TableManager.GetItemBase(GetIiem.m_nIndex).AtlasName);
            }
			
			if(List_Label_ItemName.Length > Index)
				List_Label_ItemName[Index].text = TableManager.GetItemName(GetIiem.m_nIndex);
			
			Index++;
		}
    }
	
	/// <summary>
	/// Hands the exit button's target object and function name to BackButtonManager, then releases
	/// the back-button lock.
	/// </summary>
	public void EndEffectAction()
	{
		if(Debug.isDebugBuild)
			Debug.Log("EndEffectAction");
		
		if(Msg_ExitBtn!=null)
		{
			BackButtonManager.Instance.AddBackMessage(Msg_ExitBtn.target.gameObject,Msg_ExitBtn.functionName);
		}

        GlobalData.Instance.BackButtonLock = false;
	}
}
