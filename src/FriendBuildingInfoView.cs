/// <summary>
/// The building information window of a friend's town: the same category panels as the town's
/// window.
/// </summary>
public class FriendBuildingInfoView : BuildingInfoWindowView
{
    /// <summary>
    /// A friend's town has no TownMaster and no town menu whose state the town's panels reset on
    /// closing: here closing only hides the category panels.
    /// </summary>
    public new void CloseInfoCategoryUI()
    {
        foreach (BuildingInfoUI kPanel in new BuildingInfoUI[] { _InfoUI_Decor, _InfoUI_Defence, _InfoUI_CityHall, _InfoUI_GoldMine, _InfoUI_CrystalMine,
            _InfoUI_ProductItem, _InfoUI_ProductSoldier, _InfoUI_Guardian, _InfoUI_HeroBar, _InfoUI_House, _InfoUI_CrystalTemple, _InfoUI_BlackSmith, _InfoUI_ArchitectHouse })
            if (kPanel.BuildingInfoWindowObj != null)
                kPanel.BuildingInfoWindowObj.SetActive(false);
    }
}
