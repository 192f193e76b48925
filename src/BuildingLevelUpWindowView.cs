/*
 * Picks, fills, opens and refreshes the upgrade panel for a selected building, and drives a
 * separate confirmation notice. SettingUpgradeBuilding stores the building in UpgradeBuilding.
 * UpdategUpgradeBuilding reads that field on every refresh, and CloseUpgradeBuildingUI clears it,
 * so refreshes do nothing between a close and the next open. The panel to open comes from
 * GetPanel, and the panel to fill comes from a switch; both use GetCategory, so they are the same
 * panel. The notice works apart from the panels: the caller sets its OK target, then opens it.
 */
using UnityEngine;
using WD_Define;

/// <summary>
/// The town's building upgrade window: one upgrade panel per kind of building; the one matching
/// the selected building is filled and opened. Also holds the upgrade notice (confirm before an
/// upgrade that would lose something), whose OK button calls back the caller.
/// </summary>
public class BuildingLevelUpWindowView : MonoBehaviour
{
    /// <summary>
    /// There is one upgrade panel per category. GetPanel returns each of them as a
    /// BuildingUpgradeUI, which is how SettingUpgradeBuilding opens whichever one it filled.
    /// </summary>
    public UpgradeUI_BaseBuilding           _UpgradeUI_BaseBuilding = new UpgradeUI_BaseBuilding();
    public UpgradeUI_Battle                 _UpgradeUI_Battle = new UpgradeUI_Battle();
    public UpgradeUI_CityHall               _UpgradeUI_CityHall = new UpgradeUI_CityHall();
    public UpgradeUI_GoldMine               _UpgradeUI_GoldMine = new UpgradeUI_GoldMine();
    public UpgradeUI_CrystalMine            _UpgradeUI_CrystalMine = new UpgradeUI_CrystalMine();
    public UpgradeUI_StoreHouse             _UpgradeUI_StoreHouse = new UpgradeUI_StoreHouse();
    public UpgradeUI_BlackSmith             _UpgradeUI_BlackSmith = new UpgradeUI_BlackSmith();
    public UpgradeUI_Guaridan               _UpgradeUI_Guardian = new UpgradeUI_Guaridan();
    public UpgradeUI_Barrack                _UpgradeUI_Barrack = new UpgradeUI_Barrack();
    public UpgradeUI_House                  _UpgradeUI_House = new UpgradeUI_House();
    public UpgradeUI_GemMix                 _UpgradeUI_GemMix = new UpgradeUI_GemMix();
    public UpgradeUI_Product                _UpgradeUI_Product = new UpgradeUI_Product();
    public UpgradeUI_Statue                 _UpgradeUI_Statue = new UpgradeUI_Statue();
    public UpgradeUI_StatueofEarthGoddess   _UpgradeUI_StatueofEarthGoddess = new UpgradeUI_StatueofEarthGoddess();
    public UpgradeUI_GimmickBuilding        _UpgradeUI_GimmickBuilding = new UpgradeUI_GimmickBuilding();

    /// <summary>
    /// These are the notice object and its OK button. Either may be left unassigned, in which case
    /// the notice methods that use it do nothing.
    /// </summary>
    public GameObject Obj_UpgradeNotice;
    public UIButtonMessage Msg_UpgradeNoticeOK;

    // The building whose panel is open.
    private DefaultBuilding UpgradeBuilding;

    public void CloseUpgradeBuildingUI()
    {
        // Every panel is closed whatever was open. The stored building is then dropped, so a later
        // UpdategUpgradeBuilding returns at once instead of refreshing a closed panel.
        _UpgradeUI_BaseBuilding.CloseUI();
        _UpgradeUI_Battle.CloseUI();
        _UpgradeUI_CityHall.CloseUI();
        _UpgradeUI_GoldMine.CloseUI();
        _UpgradeUI_CrystalMine.CloseUI();
        _UpgradeUI_StoreHouse.CloseUI();
        _UpgradeUI_BlackSmith.CloseUI();
        _UpgradeUI_Guardian.CloseUI();
        _UpgradeUI_Barrack.CloseUI();
        _UpgradeUI_House.CloseUI();
        _UpgradeUI_GemMix.CloseUI();
        _UpgradeUI_Product.CloseUI();
        _UpgradeUI_Statue.CloseUI();
        _UpgradeUI_StatueofEarthGoddess.CloseUI();
        _UpgradeUI_GimmickBuilding.CloseUI();
        UpgradeBuilding = null;
    }

    public void SettingUpgradeBuilding(DefaultBuilding thisDefaultBuilding)
    {
        // A null building changes nothing: UpgradeBuilding keeps its previous value and no panel
        // opens.
        if (thisDefaultBuilding == null)
            return;

        // The building is stored before filling so that later refreshes target it, and the panel
        // to open is looked up from the same type. Example: BT_CANONTOWER gives Category.Battle,
        // so kPanel is _UpgradeUI_Battle and the Battle case below fills it.
        UpgradeBuilding = thisDefaultBuilding;
        BuildingUpgradeUI kPanel = GetPanel(thisDefaultBuilding.Type);

        switch (GetCategory(thisDefaultBuilding.Type))
        {
            case Category.Battle:          _UpgradeUI_Battle.SettingUI(thisDefaultBuilding); break;
            case Category.CityHall:        _UpgradeUI_CityHall.SettingUI(thisDefaultBuilding); break;
            case Category.GoldMine:        _UpgradeUI_GoldMine.SettingUI(thisDefaultBuilding); break;
            case Category.CrystalMine:     _UpgradeUI_CrystalMine.SettingUI(thisDefaultBuilding); break;
            case Category.StoreHouse:      _UpgradeUI_StoreHouse.SettingUI(thisDefaultBuilding); break;
            case Category.BlackSmith:      _UpgradeUI_BlackSmith.SettingUI(thisDefaultBuilding); break;
            case Category.Guardian:        _UpgradeUI_Guardian.SettingUI(thisDefaultBuilding); break;
            case Category.Barrack:         _UpgradeUI_Barrack.SettingUI(thisDefaultBuilding); break;
            case Category.House:           _UpgradeUI_House.SettingUI(thisDefaultBuilding); break;
            case Category.GemMix:          _UpgradeUI_GemMix.SettingUI(thisDefaultBuilding); break;
            case Category.Product:         _UpgradeUI_Product.SettingUI(thisDefaultBuilding); break;
            case Category.Statue:          _UpgradeUI_Statue.SettingUI(thisDefaultBuilding); break;
            case Category.EarthGoddess:    _UpgradeUI_StatueofEarthGoddess.SettingUI(thisDefaultBuilding); break;
            case Category.Gimmick:         _UpgradeUI_GimmickBuilding.SettingUI(thisDefaultBuilding); break;
            default:                       _UpgradeUI_BaseBuilding.SettingUI(thisDefaultBuilding); break;
        }

        // Opening comes after the switch, so the panel is already filled when it is opened. Other
        // panels are not closed here; only CloseUpgradeBuildingUI closes them.
        kPanel.OpenUI();
    }

    /// <summary>
    /// Refreshes the open panel (costs and times change while it is open).
    /// </summary>
    public void UpdategUpgradeBuilding()
    {
        // There is nothing to refresh before the first SettingUpgradeBuilding or after
        // CloseUpgradeBuildingUI.
        if (UpgradeBuilding == null)
            return;

        // This mirrors the fill switch, except that the production panel is refreshed through
        // UpdateUIBase rather than UpdateUI. Every other category calls its panel's UpdateUI with
        // the stored building.
        switch (GetCategory(UpgradeBuilding.Type))
        {
            case Category.Battle:          _UpgradeUI_Battle.UpdateUI(UpgradeBuilding); break;
            case Category.CityHall:        _UpgradeUI_CityHall.UpdateUI(UpgradeBuilding); break;
            case Category.GoldMine:        _UpgradeUI_GoldMine.UpdateUI(UpgradeBuilding); break;
            case Category.CrystalMine:     _UpgradeUI_CrystalMine.UpdateUI(UpgradeBuilding); break;
            case Category.StoreHouse:      _UpgradeUI_StoreHouse.UpdateUI(UpgradeBuilding); break;
            case Category.BlackSmith:      _UpgradeUI_BlackSmith.UpdateUI(UpgradeBuilding); break;
            case Category.Guardian:        _UpgradeUI_Guardian.UpdateUI(UpgradeBuilding); break;
            case Category.Barrack:         _UpgradeUI_Barrack.UpdateUI(UpgradeBuilding); break;
            case Category.House:           _UpgradeUI_House.UpdateUI(UpgradeBuilding); break;
            case Category.GemMix:          _UpgradeUI_GemMix.UpdateUI(UpgradeBuilding); break;
            case Category.Statue:          _UpgradeUI_Statue.UpdateUI(UpgradeBuilding); break;
            case Category.EarthGoddess:    _UpgradeUI_StatueofEarthGoddess.UpdateUI(UpgradeBuilding); break;
            case Category.Gimmick:         _UpgradeUI_GimmickBuilding.UpdateUI(UpgradeBuilding); break;
            case Category.Product:         _UpgradeUI_Product.UpdateUIBase(UpgradeBuilding); break;
            default:                       _UpgradeUI_BaseBuilding.UpdateUI(UpgradeBuilding); break;
        }
    }

    /// <summary>
    /// Points the notice's OK button at FunctionName on Target.
    /// </summary>
    public void SettingUpgradeNotice(GameObject Target, string FunctionName)
    {
        // With no button assigned the call is ignored. Otherwise NGUI's UIButtonMessage sends
        // FunctionName to Target when the button is pressed, so FunctionName needs to name a
        // method on Target.
        if (Msg_UpgradeNoticeOK == null)
            return;
        Msg_UpgradeNoticeOK.target = Target;
        Msg_UpgradeNoticeOK.functionName = FunctionName;
    }

    public void OpenUpgradeNotice()
    {
        // This only toggles visibility. The OK target set by SettingUpgradeNotice stays in place
        // across open and close until it is overwritten.
        if (Obj_UpgradeNotice != null)
            Obj_UpgradeNotice.SetActive(true);
    }

    public void CloseUpgradeNotice()
    {
        if (Obj_UpgradeNotice != null)
            Obj_UpgradeNotice.SetActive(false);
    }

    /// <summary>
    /// The buildings a city hall upgrade adds: shows the tapped one's name and description.
    /// </summary>
    public void ShowBuildingInfoTooltip(GameObject btn)
    {
        // The tapped button's parent must carry an AddBuildingListItemView, and a parent without
        // one throws here. Its BuildingIndex is a building table index. Together with the current
        // region code, it fetches the name and description shown by the help view.
        int nIndex = btn.transform.parent.gameObject.GetComponent<AddBuildingListItemView>().BuildingIndex;
        TownMaster.Instance._MenuHelpView.OnMenuHelp(TableManager.GetBuildingNameForTableIndex(nIndex, GlobalData.Instance.mRegionCode), TableManager.GetBuildingDescForTableIndex(nIndex, GlobalData.Instance.mRegionCode));
    }

    /// <summary>
    /// This is a private grouping for upgrade panels. Base is the fallback for any type GetCategory
    /// does not list.
    /// </summary>
    enum Category { Base, Battle, CityHall, GoldMine, CrystalMine, StoreHouse, BlackSmith, Guardian, Barrack, House, GemMix, Product, Statue, EarthGoddess, Gimmick }

    /// <summary>
    /// Maps a type to the panel object that SettingUpgradeBuilding opens. Each case here matches a
    /// case in the fill and refresh switches, so the two must change together.
    /// </summary>
    BuildingUpgradeUI GetPanel(BUILDING_TYPE Type)
    {
        switch (GetCategory(Type))
        {
            case Category.Battle:       return _UpgradeUI_Battle;
            case Category.CityHall:     return _UpgradeUI_CityHall;
            case Category.GoldMine:     return _UpgradeUI_GoldMine;
            case Category.CrystalMine:  return _UpgradeUI_CrystalMine;
            case Category.StoreHouse:   return _UpgradeUI_StoreHouse;
            case Category.BlackSmith:   return _UpgradeUI_BlackSmith;
            case Category.Guardian:     return _UpgradeUI_Guardian;
            case Category.Barrack:      return _UpgradeUI_Barrack;
            case Category.House:        return _UpgradeUI_House;
            case Category.GemMix:       return _UpgradeUI_GemMix;
            case Category.Product:      return _UpgradeUI_Product;
            case Category.Statue:       return _UpgradeUI_Statue;
            case Category.EarthGoddess: return _UpgradeUI_StatueofEarthGoddess;
            case Category.Gimmick:      return _UpgradeUI_GimmickBuilding;
            default:                    return _UpgradeUI_BaseBuilding;
        }
    }

    static Category GetCategory(BUILDING_TYPE Type)
    {
        // This grouping differs from the information window's. Storehouse, statue, earth goddess
        // statue and gimmick buildings get their own panels here. Library, exchange and the other
        // types grouped with city hall there are not listed, so they fall to the base panel.
        // Example: BT_LIBRARY gives Category.Base and opens _UpgradeUI_BaseBuilding.
        switch (Type)
        {
            case BUILDING_TYPE.BT_DEFENCE:
            case BUILDING_TYPE.BT_BOWTOWER:
            case BUILDING_TYPE.BT_CANONTOWER:
            case BUILDING_TYPE.BT_LIGHTNINGTOWER:
            case BUILDING_TYPE.BT_MAGICCORE:
            case BUILDING_TYPE.BT_MOTARTOWER:
                return Category.Battle;
            case BUILDING_TYPE.BT_CITYHALL:              return Category.CityHall;
            case BUILDING_TYPE.BT_GOLDMINE:              return Category.GoldMine;
            case BUILDING_TYPE.BT_CRYSTALMINE:           return Category.CrystalMine;
            case BUILDING_TYPE.BT_STOREHOUSE:            return Category.StoreHouse;
            case BUILDING_TYPE.BT_BLACKSMITH:            return Category.BlackSmith;
            case BUILDING_TYPE.BT_GUARDIAN:              return Category.Guardian;
            case BUILDING_TYPE.BT_BARRACKS:              return Category.Barrack;
            case BUILDING_TYPE.BT_HOUSE:                 return Category.House;
            case BUILDING_TYPE.BT_HERO_SHOP:             return Category.GemMix;
            case BUILDING_TYPE.BT_LANTERN:
            case BUILDING_TYPE.BT_TREEOFLIFE:
            case BUILDING_TYPE.BT_PUDDLESOUND:
                return Category.Product;
            case BUILDING_TYPE.BT_STATUE:                return Category.Statue;
            case BUILDING_TYPE.BT_STATUEOFEARTHGODDESS:  return Category.EarthGoddess;
            case BUILDING_TYPE.BT_GIMMICK:               return Category.Gimmick;
            default:                                     return Category.Base;
        }
    }
}
