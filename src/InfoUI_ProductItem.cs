using UnityEngine;

/// <summary>
/// Info panel for the item making buildings (lantern, tree of life, puddle sound): durability,
/// defence and the items the building makes at its level.
/// </summary>
[System.Serializable]
public class InfoUI_ProductItem : BuildingInfoUI
{
    public UILabel                  BuildingInfo_BuildingHP;
    public UILabel                  BuildingInfo_BuildingDP;
    public UISprite[]               Spr_ProductItems;           // 생산 가능 아이템

    public void SettingUI(DefaultBuilding thisDefaultBuilding)
    {
        SettingUIBase(thisDefaultBuilding);
        OnSubDesc();
        SettingStats(thisDefaultBuilding.TableIndex);
    }

    public void SettingUI(int BuildingIndex)
    {
        SettingUIBase(BuildingIndex);
        SettingStats(BuildingIndex);
    }

    void SettingStats(int BuildingIndex)
    {
        SettingUI_HP(ref BuildingInfo_BuildingHP, BuildingIndex);
        SettingUI_DP(ref BuildingInfo_BuildingDP, BuildingIndex);
        SettingProductItems(BuildingIndex);
    }

    /// <summary>
    /// Shows, in table order, the items whose unlock level the building has reached. -1 entries are
    /// empty slots; sprites left over are hidden.
    /// </summary>
    public void SettingProductItems(int BuildingIndex)
    {
        if (Spr_ProductItems == null)
            return;

        int BuildingLevel = (int)TableManager.GetBuildingInfo(BuildingIndex).BuildingLevel;
        int SlotIndex = 0;
        foreach (var ItemIndex in TableManager.GetBuildingMaxProduce(BuildingIndex).ItemProduceIndexs)
        {
            if (ItemIndex == -1 || SlotIndex >= Spr_ProductItems.Length)
                continue;
            if (TableManager.GetProduceBuildingLevel(BuildingIndex, ItemIndex) > BuildingLevel)
                continue;

            UISprite Spr_Item = Spr_ProductItems[SlotIndex++];
            TownMaster.Instance.SetSpriteImage(ref Spr_Item, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);
            Spr_Item.gameObject.SetActive(true);
        }

        for (; SlotIndex < Spr_ProductItems.Length; SlotIndex++)
            Spr_ProductItems[SlotIndex].gameObject.SetActive(false);
    }

    public void UpdateUI(DefaultBuilding thisDefaultBuilding)
    {
        UpdateUIBase(thisDefaultBuilding);
    }

    public void UpdateUI(int BuildingIndex)
    {
        UpdateUIBase(BuildingIndex);
    }
}
