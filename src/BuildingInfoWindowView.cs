/*
 * Routes a selected building to one of thirteen information panels. Both SettingBuildingInfo and
 * UpdateBuildingInfo go through GetCategory, which folds the many BUILDING_TYPE values into the
 * private Category enum. Because of that, a building always lands on the same panel for filling,
 * opening and later refreshing. Any type GetCategory does not list ends on the decoration panel.
 * The panels keep their own open state, and CloseInfoCategoryUI closes all of them at once rather
 * than tracking which one is open.
 */
using UnityEngine;
using WD_Define;

/// <summary>
/// The town's building information window. It holds one category panel per kind of building and
/// opens the one that matches the selected building (VisitMainViewController does the same for a
/// visited town).
/// </summary>
public class BuildingInfoWindowView : MonoBehaviour
{
    /// <summary>
    /// There is one panel instance per category, each with SettingUI, OpenUI, UpdateUI and CloseUI,
    /// and the switches below pick exactly one of them. The hero-bar category is served by an
    /// InfoUI_GemMix panel held in _InfoUI_HeroBar.
    /// </summary>
    public InfoUI_Decor             _InfoUI_Decor = new InfoUI_Decor();
    public InfoUI_Defence           _InfoUI_Defence = new InfoUI_Defence();
    public InfoUI_CityHall          _InfoUI_CityHall = new InfoUI_CityHall();
    public InfoUI_GoldMine          _InfoUI_GoldMine = new InfoUI_GoldMine();
    public InfoUI_CrystalMine       _InfoUI_CrystalMine = new InfoUI_CrystalMine();
    public InfoUI_ProductItem       _InfoUI_ProductItem = new InfoUI_ProductItem();
    public InfoUI_ProductSoldier    _InfoUI_ProductSoldier = new InfoUI_ProductSoldier();
    public InfoUI_Guardian          _InfoUI_Guardian = new InfoUI_Guardian();
    public InfoUI_GemMix            _InfoUI_HeroBar = new InfoUI_GemMix();
    public InfoUI_House             _InfoUI_House = new InfoUI_House();
    public InfoUI_CrystalTemple     _InfoUI_CrystalTemple = new InfoUI_CrystalTemple();
    public InfoUI_BlackSmith        _InfoUI_BlackSmith = new InfoUI_BlackSmith();
    public InfoUI_ArchitectHouse    _InfoUI_ArchitectHouse = new InfoUI_ArchitectHouse();

    public void CloseInfoCategoryUI()
    {
        // Every panel is closed unconditionally, so this works whatever was open, including
        // nothing. A panel added above must also be added here, or it stays visible after this
        // call.
        _InfoUI_Decor.CloseUI();
        _InfoUI_Defence.CloseUI();
        _InfoUI_CityHall.CloseUI();
        _InfoUI_GoldMine.CloseUI();
        _InfoUI_CrystalMine.CloseUI();
        _InfoUI_ProductItem.CloseUI();
        _InfoUI_ProductSoldier.CloseUI();
        _InfoUI_Guardian.CloseUI();
        _InfoUI_HeroBar.CloseUI();
        _InfoUI_House.CloseUI();
        _InfoUI_CrystalTemple.CloseUI();
        _InfoUI_BlackSmith.CloseUI();
        _InfoUI_ArchitectHouse.CloseUI();
    }

    /// <summary>
    /// Fills and opens the panel for the building's type. A type without its own panel falls back
    /// to the decoration panel.
    /// </summary>
    public void SettingBuildingInfo(DefaultBuilding thisDefaultBuilding)
    {
        // A null building leaves every panel as it was; nothing is closed or opened.
        if (thisDefaultBuilding == null)
            return;

        // Each case fills the panel before opening it, so the panel opens already holding the new
        // building's data. Example: a BT_LIBRARY building maps to Category.CityHall and opens the
        // city hall panel. BT_STATUEOFEARTHGODDESS, which GetCategory does not list, opens the
        // decoration panel.
        switch (GetCategory(thisDefaultBuilding.Type))
        {
            case Category.Defence:       _InfoUI_Defence.SettingUI(thisDefaultBuilding);       _InfoUI_Defence.OpenUI(); break;
            case Category.CityHall:      _InfoUI_CityHall.SettingUI(thisDefaultBuilding);      _InfoUI_CityHall.OpenUI(); break;
            case Category.GoldMine:      _InfoUI_GoldMine.SettingUI(thisDefaultBuilding);      _InfoUI_GoldMine.OpenUI(); break;
            case Category.CrystalMine:   _InfoUI_CrystalMine.SettingUI(thisDefaultBuilding);   _InfoUI_CrystalMine.OpenUI(); break;
            case Category.ProductItem:   _InfoUI_ProductItem.SettingUI(thisDefaultBuilding);   _InfoUI_ProductItem.OpenUI(); break;
            case Category.ProductSoldier:_InfoUI_ProductSoldier.SettingUI(thisDefaultBuilding);_InfoUI_ProductSoldier.OpenUI(); break;
            case Category.Guardian:      _InfoUI_Guardian.SettingUI(thisDefaultBuilding);      _InfoUI_Guardian.OpenUI(); break;
            case Category.HeroBar:       _InfoUI_HeroBar.SettingUI(thisDefaultBuilding);       _InfoUI_HeroBar.OpenUI(); break;
            case Category.House:         _InfoUI_House.SettingUI(thisDefaultBuilding);         _InfoUI_House.OpenUI(); break;
            case Category.CrystalTemple: _InfoUI_CrystalTemple.SettingUI(thisDefaultBuilding); _InfoUI_CrystalTemple.OpenUI(); break;
            case Category.BlackSmith:    _InfoUI_BlackSmith.SettingUI(thisDefaultBuilding);    _InfoUI_BlackSmith.OpenUI(); break;
            case Category.ArchitectHouse:_InfoUI_ArchitectHouse.SettingUI(thisDefaultBuilding);_InfoUI_ArchitectHouse.OpenUI(); break;
            default:                     _InfoUI_Decor.SettingUI(thisDefaultBuilding);         _InfoUI_Decor.OpenUI(); break;
        }
    }

    /// <summary>
    /// Refreshes the open panel of the given type (the time-dependent parts of the base panel).
    /// </summary>
    public void UpdateBuildingInfo(int BuildingIndex, BUILDING_TYPE Type)
    {
        // This uses the same GetCategory mapping as SettingBuildingInfo, so the refresh reaches
        // the panel that was opened for this type. Only the index is passed on to that panel's
        // UpdateUI, whether or not that panel is currently open.
        switch (GetCategory(Type))
        {
            case Category.Defence:       _InfoUI_Defence.UpdateUI(BuildingIndex); break;
            case Category.CityHall:      _InfoUI_CityHall.UpdateUI(BuildingIndex); break;
            case Category.GoldMine:      _InfoUI_GoldMine.UpdateUI(BuildingIndex); break;
            case Category.CrystalMine:   _InfoUI_CrystalMine.UpdateUI(BuildingIndex); break;
            case Category.ProductItem:   _InfoUI_ProductItem.UpdateUI(BuildingIndex); break;
            case Category.ProductSoldier:_InfoUI_ProductSoldier.UpdateUI(BuildingIndex); break;
            case Category.Guardian:      _InfoUI_Guardian.UpdateUI(BuildingIndex); break;
            case Category.HeroBar:       _InfoUI_HeroBar.UpdateUI(BuildingIndex); break;
            case Category.House:         _InfoUI_House.UpdateUI(BuildingIndex); break;
            case Category.CrystalTemple: _InfoUI_CrystalTemple.UpdateUI(BuildingIndex); break;
            case Category.BlackSmith:    _InfoUI_BlackSmith.UpdateUI(BuildingIndex); break;
            case Category.ArchitectHouse:_InfoUI_ArchitectHouse.UpdateUI(BuildingIndex); break;
            default:                     _InfoUI_Decor.UpdateUI(BuildingIndex); break;
        }
    }

    /// <summary>
    /// This is a private grouping of building types by panel. Decor has no case of its own in the
    /// switches above; it reaches the decoration panel through their default branch.
    /// </summary>
    enum Category { Decor, Defence, CityHall, GoldMine, CrystalMine, ProductItem, ProductSoldier, Guardian, HeroBar, House, CrystalTemple, BlackSmith, ArchitectHouse }

    static Category GetCategory(BUILDING_TYPE Type)
    {
        // Several types share a panel here. The six tower and core types go to Defence. City hall,
        // library, wholesale shop, storehouse, hero training school, exchange, hero association
        // and statue all use the city hall panel. Lantern, tree of life and puddle sound share the
        // item-production panel. This grouping differs from the one in BuildingLevelUpWindowView,
        // so a change here does not carry over there.
        switch (Type)
        {
            case BUILDING_TYPE.BT_DEFENCE:
            case BUILDING_TYPE.BT_BOWTOWER:
            case BUILDING_TYPE.BT_CANONTOWER:
            case BUILDING_TYPE.BT_LIGHTNINGTOWER:
            case BUILDING_TYPE.BT_MAGICCORE:
            case BUILDING_TYPE.BT_MOTARTOWER:
                return Category.Defence;
            case BUILDING_TYPE.BT_CITYHALL:
            case BUILDING_TYPE.BT_LIBRARY:
            case BUILDING_TYPE.BT_WHOLESALE_SHOP:
            case BUILDING_TYPE.BT_STOREHOUSE:
            case BUILDING_TYPE.BT_HEROTRAININGSCHOOL:
            case BUILDING_TYPE.BT_EXCHANGE:
            case BUILDING_TYPE.BT_HEROASSOCAATION:
            case BUILDING_TYPE.BT_STATUE:
                return Category.CityHall;
            case BUILDING_TYPE.BT_CRYSTALMINE:      return Category.CrystalMine;
            case BUILDING_TYPE.BT_GOLDMINE:         return Category.GoldMine;
            case BUILDING_TYPE.BT_LANTERN:
            case BUILDING_TYPE.BT_TREEOFLIFE:
            case BUILDING_TYPE.BT_PUDDLESOUND:
                return Category.ProductItem;
            case BUILDING_TYPE.BT_BARRACKS:         return Category.ProductSoldier;
            case BUILDING_TYPE.BT_GUARDIAN:         return Category.Guardian;
            case BUILDING_TYPE.BT_HERO_SHOP:        return Category.HeroBar;
            case BUILDING_TYPE.BT_HOUSE:            return Category.House;
            case BUILDING_TYPE.BT_CRYSTALASSOCIATION: return Category.CrystalTemple;
            case BUILDING_TYPE.BT_BLACKSMITH:       return Category.BlackSmith;
            case BUILDING_TYPE.BT_ARCHITECTHOUSE:   return Category.ArchitectHouse;
            default:                                return Category.Decor;
        }
    }
}
