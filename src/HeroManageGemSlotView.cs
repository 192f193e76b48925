using UnityEngine;

/// <summary>
/// The gem slots of the hero manage gem screen. The remove button of the slot last touched offers
/// that slot's gem in the screen's unequip window.
/// </summary>
public class HeroManageGemSlotView : GemSettingSlotView
{
    public void OnClickUnEquip(GameObject kButton)
    {
        HeroManageGemSettingView kScreen = HeroManageGemSettingView.Instance;
        kScreen.SettingGemUnEquipWindow(kScreen._HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey, SelectSlot);
        kScreen.OpenGemUnEquipWindow();
    }
}
