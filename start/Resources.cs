// The start's part for the resource and soldier jobs (mines, crystal temple, stage keys, storehouse,
// item production, guardians): the prefab content and the town scene's views they use.
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        private static void RegisterResources()
        {
            Prefab("Prefab/Building/Product/CrystalTemple", typeof(CrystalTempleBuilding));
            // The icon over the idle temple (CrystalTempleBuilding.BuildingNoticePrefab_path in settings.json).
            Loaded("Prefab/GUI/Town/TempleNotice", BuildingNotice, typeof(FollowTarget), typeof(BuildingNoticeIconView));
            Prefab("Prefab/Building/Product/LanternFactory", typeof(ProductionItemBuilding));
            // The second soldier kind (WD_Soldier SoldierResource: Prefab/Soldier/<name>).
            Loaded("Prefab/Soldier/Soldier102", Attack, typeof(SoldierUnit));
            // The soldier kinds as the town's residents (WD_Soldier SoldierResource's resident columns:
            // Prefab/Resident/<name>): each one recruited walks from the barracks to a house.
            foreach (string soldier in new[] { "Soldier101", "Soldier102" })
                Loaded("Prefab/Resident/" + soldier, null, typeof(ResidentSoldier));
        }

        // The town scene's views: the slots of the item production queue, the guardian's soldier row,
        // the storehouse upgrade's button.
        private static void ResourcesTown()
        {
            ProductItemViewController production = Object.FindObjectOfType<ProductItemViewController>();
            for (int i = 0; i < 5; i++)
                Child<ProductItemParameter>(production.ProductingItemList, "Slot" + i);
            // The guardian view's soldier row: its unit button shows the soldier's sprite.
            UIImageButton unit = Object.FindObjectOfType<StrongholdViewController>().UserSoldierListPrefab.GetComponent<StrongholdItemView>().Btn_Unit;
            unit.target = unit.GetComponent<UISprite>();
            unit.target.atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            // The storehouse upgrade's button sends its click to the upgrade view.
            WareHouseUpgradeView upgrade = Object.FindObjectOfType<WarehouseUpgradeViewController>()._WareHouseUpgradeView;
            ButtonMessage(upgrade.Btn_Upgrade, upgrade, "OnClickUpgrade");
        }

        // A collecting building's resource icon (ProductBehavior.ResourceIconPrefab): the icon over
        // the building that follows it and collects what it holds.
        private static void ResourceIcon(GameObject root)
        {
            GameObject icon = root.GetComponent<CollectBuilding>().ProductBehavior.ResourceIconPrefab;
            Holding<FollowTarget>(icon);
            Holding<ResourceIconViewController>(icon);
        }

        // A building's notice icon: tapping its link button opens the building's view (the button
        // holds the ChangeViewParameter the Set methods fill and sends it to InvokeOpenView).
        private static void BuildingNotice(GameObject root)
        {
            BuildingNoticeIconView view = root.GetComponent<BuildingNoticeIconView>();
            view._ChangeViewParameter = view.Msg_Link.gameObject.AddComponent<ChangeViewParameter>();
            view.Msg_Link.functionName = "InvokeOpenView";
        }

        // The crystal temple's panel: the slot of the buff being made shows its icon.
        private static void TemplePanel(GameObject root)
        {
            root.GetComponent<MenuCrystalTemple>().ProductingListObjects = new[] { Child<UISprite>(root, "ProducingSlot0").transform };
        }
    }
}
