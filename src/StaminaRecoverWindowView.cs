/*
 * Shows the price to refill one hero's stamina to full and lets the player request the refill.
 * SettingView stores the hero, the stamina table row for its class and a start time. While the
 * window is open, LateUpdate calls CheckHeroTiredTime every frame to refresh the price, its
 * affordability colour and the button state, and it closes the window once stamina is full.
 * RecoverStamina passes the stored hero data to HeroManageViewController.
 */
using UnityEngine;
using WD_Define;
using WD_Struct;
using TBL;

public class StaminaRecoverWindowView : MonoBehaviour
{
    public HeroManageViewController _HeroManageViewController;
    public UILabel Label_Price;
    public UISprite Spr_PriceIcon;
    public UIImageButton Btn_RequestRecover;
    private bool IsOpen;
    private bool IsHeroLobby;
    private int TiredRemainTime;
    public float _startTime;
    private HeroInfo HeroInfo = new HeroInfo();
    private WD_Stamina.Stamina.Values BaseHeroStamina = new WD_Stamina.Stamina.Values();

    public void CheckHeroTiredTime()
    {
        int num = this.TiredRemainTime - ((int) Mathf.Ceil(Time.realtimeSinceStartup - this._startTime));
        int num2 = HeroTiredController.Instance.GetHeroNowStamina(this.HeroInfo, this.BaseHeroStamina);
        // Missing stamina is the table maximum minus the current stamina, and the price is that
        // times the cost per point. For example, max 10, current 7 and Crytstal 5 give 3 × 5 = 15
        // crystals.
        int num3 = this.BaseHeroStamina.MaxcCount - num2;
        // Crystal pricing takes precedence, and gold is used only when the crystal cost is 0 or
        // less. If both are 0, the label and button keep their previous state.
        if (this.BaseHeroStamina.Crytstal > 0)
        {
            this.Label_Price.text = this.NumberFormatConverter(num3 * this.BaseHeroStamina.Crytstal);
            // The price counts as affordable when the balance is at least the price. Otherwise the
            // label turns red and the button is disabled.
            if (UserDataManager.Instance.GetCash() >= (num3 * this.BaseHeroStamina.Crytstal))
            {
                this.Label_Price.color = Color.white;
                this.Btn_RequestRecover.isEnabled = true;
            }
            else
            {
                this.Label_Price.color = Color.red;
                this.Btn_RequestRecover.isEnabled = false;
            }
        }
        else if (this.BaseHeroStamina.Gold > 0)
        {
            this.Label_Price.text = this.NumberFormatConverter(num3 * this.BaseHeroStamina.Gold);
            if (UserDataManager.Instance.GetGold(false) >= (num3 * this.BaseHeroStamina.Gold))
            {
                this.Label_Price.color = Color.white;
                this.Btn_RequestRecover.isEnabled = true;
            }
            else
            {
                this.Label_Price.color = Color.red;
                this.Btn_RequestRecover.isEnabled = false;
            }
        }
        // Full stamina closes the window and removes the back-button entry that OpenUI added.
        if (num3 <= 0)
        {
            this.IsOpen = false;
            this.CloseUI();
            BackButtonManager.Instance.DeleteBackMessage();
        }
    }

    /// <summary>
    /// OpenUI registers this as the back-button target. This method does not remove that entry
    /// itself.
    /// </summary>
    public void CloseUI()
    {
        this.IsOpen = false;
        base.gameObject.SetActive(false);
    }

    private void LateUpdate()
    {
        if (this.IsOpen)
        {
            this.CheckHeroTiredTime();
        }
    }

    /// <summary>
    /// The window uses whatever hero SettingView last stored, so SettingView should run before
    /// this.
    /// </summary>
    public void OpenUI()
    {
        base.gameObject.SetActive(true);
        this.IsOpen = true;
        BackButtonManager.Instance.AddBackMessage(base.gameObject, "CloseUI", null);
    }

    public void RecoverStamina()
    {
        if (this._HeroManageViewController != null)
        {
            this._HeroManageViewController.DoRequestRecoverStamina(this.HeroInfo, this.BaseHeroStamina, this.IsHeroLobby);
        }
    }

    /// <summary>
    /// The stamina row is chosen by the class in the hero's base record. This method also sets the
    /// currency icon, but not the price colour or button state, which the first LateUpdate fills
    /// in.
    /// </summary>
    public void SettingView(WD_Struct.HeroInfo _HeroInfo, bool _IsHeroLobby)
    {
        this.HeroInfo = _HeroInfo;
        this.BaseHeroStamina = TableManager.GetStaminaInfo(TableManager.GetHeroBase(this.HeroInfo.m_nUnitIndex).Class);
        this.IsHeroLobby = _IsHeroLobby;
        this.TiredRemainTime = HeroTiredController.Instance.GetHeroRemainTiredTime(this.HeroInfo.m_nUnitDBKey);
        this._startTime = Time.realtimeSinceStartup;
        int num = HeroTiredController.Instance.GetHeroNowStamina(this.HeroInfo, this.BaseHeroStamina);
        int num2 = this.BaseHeroStamina.MaxcCount - num;
        if (this.BaseHeroStamina.Crytstal > 0)
        {
            if (this.Spr_PriceIcon != null)
            {
                this.Spr_PriceIcon.spriteName = "IconCrystal00";
            }
            this.Label_Price.text = this.NumberFormatConverter(num2 * this.BaseHeroStamina.Crytstal);
        }
        else if (this.BaseHeroStamina.Gold > 0)
        {
            if (this.Spr_PriceIcon != null)
            {
                this.Spr_PriceIcon.spriteName = "IconGold00";
            }
            this.Label_Price.text = this.NumberFormatConverter(num2 * this.BaseHeroStamina.Gold);
        }
    }

    /// <summary>
    /// Adds group separators from the current culture; for example, 1234567 becomes "1,234,567"
    /// with en-US settings. Zero is handled separately because the "#,###" pattern gives an empty
    /// string for 0. Negative numbers get "-" in front of the formatted absolute value.
    /// </summary>
    public string NumberFormatConverter(int number)
    {
        if (number > 0)
        {
            return string.Format("{0:#,###}", number);
        }
        if (number == 0)
        {
            return "0";
        }
        return ("-" + string.Format("{0:#,###}", Mathf.Abs(number)));
    }
}
