// The start's part for the town jobs (buildings, soldiers, heroes): the prefabs a building's
// construction shows over it (settings.json names them for DefaultBuilding's ConstructionBehavior).
using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        // The object manager prefab's building effects (BuildingManager's lists, by building size):
        // the construction mark shown on a building being upgraded, the area marks of a placement.
        private static void TownObjects(GameObject root)
        {
            BuildingManager buildings = root.GetComponent<ObjectManager>().mBuildingManager;
            for (int size = 0; size <= 4; size++)
                buildings.BuildingConstructModeBySize.Add(Template(root, "ConstructMode_" + size, typeof(FollowTarget)));
            for (int index = 0; index <= 8; index++)
                buildings.BuildingDisableAreaRenderers.Add(Template(root, "DisableArea_" + index));
            // The town's map is the PvP terrain: beside its Field and Water grounds (Field), the grounds
            // a drag moves a building over, the one being placed (BuildingMovable) and one of the town
            // (Buildable).
            Pathfinder grid = root.GetComponentInChildren<Pathfinder>(true);
            Grounds(grid.transform, grid, "Buildable", "BuildingMovable");
            // The Booboo travelling shop's NPC on its field, left of the town (shown while the
            // configure file has the shop on): a tap on it opens the shop.
            GameObject booboo = new GameObject("Booboo") { tag = "Booboo", layer = LayerMask.NameToLayer("NPC") };
            booboo.transform.parent = root.GetComponent<ObjectManager>().Obj_BoobooField.transform;
            booboo.transform.position = new Vector3(-12f, 0f, 12f);
            booboo.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        }

        // An object a list of the prefab names for Instantiate (shut, as an asset is).
        private static GameObject Template(GameObject root, string name, params System.Type[] types)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = root.transform;
            foreach (System.Type t in types)
                go.AddComponent(t);
            go.SetActive(false);
            return go;
        }

        // A building prefab's kind (DefaultBuilding.Type, which its inspector holds): the kind of
        // the sheets' building whose prefab it is (the path BuildingManager loads it by).
        private static void BuildingKind(GameObject root, string path)
        {
            DefaultBuilding building = root.GetComponent<DefaultBuilding>();
            TBL.WD_Building.BuildingResource.Values resource = building == null ? null : TBL.WD_Building.BuildingResource.list.FirstOrDefault(r =>
                path == "Prefab/Building/" + r.Prefab_Type + "/" + (r.Prefab_ContentsType == "-" ? "" : r.Prefab_ContentsType + "/") + r.Prefab_Name);
            if (resource == null)
                return;
            TBL.WD_Building.BuildingBase.Values kind = TableManager.GetBuildingBaseByTableIndex(resource.BuildingIndex);
            building.Type = (WD_Define.BUILDING_TYPE)System.Enum.Parse(typeof(WD_Define.BUILDING_TYPE), kind.BuildingType);
            building.Category = (WD_Define.BUILDING_CATEGORY)System.Enum.Parse(typeof(WD_Define.BUILDING_CATEGORY), kind.BuildingCategory);
            // A touch picks a building by its collider, tagged and layered "Building".
            root.tag = "Building";
            root.layer = LayerMask.NameToLayer("Building");
            root.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        }

        // The component a prefab object holds (added, with its references wired, unless the wiring
        // already gave it one).
        private static T Holding<T>(GameObject go) where T : Component
        {
            Has(go, typeof(T));
            return go.GetComponent<T>();
        }

        // The town scene's prefabs that its views instantiate and then read components of.
        private static void TownScene()
        {
            GamePlayViewController play = Object.FindObjectOfType<GamePlayViewController>();
            // The town's camera (the land camera) looks down on the middle of the map as the battle
            // field's does, orthographic at its normal zoom (the town zooms it by its orthographic size).
            Camera land = play.MainCamera.GetComponent<Camera>();
            land.orthographic = true;
            land.orthographicSize = play.MainCamera.NormalZoom;
            land.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
            play.StartCoroutine(LookDown(land.transform));
            // The town tooltip's background sprite (a reference to the abstract UIWidget, which the
            // wiring leaves empty): a touch in the town's edit mode reads its alpha.
            NewSkillTooltipController tooltip = Object.FindObjectOfType<TownMainViewController>().Ctrl_Tooltip;
            tooltip.background = Child<UISprite>(tooltip.gameObject, "background");
            NewSkillTooltipController.HideTooltip();
            // The building views' close button (their menu base's) goes back to the town menu, as the
            // menu's buttons do (OnBaseMenu gives its message to the back key).
            TownMainViewController town = Object.FindObjectOfType<TownMainViewController>();
            town._GameViewMenuBaseView.CloseButton.AddComponent<ChangeViewParameter>().ViewType = TownMainViewController.ViewType.TownMenu;
            ButtonMessage(town._GameViewMenuBaseView.CloseButton, town, "InvokeOpenView");
            // The memory book's close button (on its panel's template, kept across towns; the panel is
            // made when the book first opens) goes back to the town menu the same way (UIOn gives its
            // message to the back key).
            GameObject bookClose = ((GameObject)Resources.Load("Prefab/Panel/MenuMemoryBook")).GetComponent<MemoryBookControlView>().CloseButton;
            Holding<ChangeViewParameter>(bookClose).ViewType = TownMainViewController.ViewType.TownMenu;
            ButtonMessage(bookClose, town, "InvokeOpenView");
            // The name and level shown over the selected building.
            Holding<FollowTarget>(play.BuildingInfoIconPrefab);
            Holding<BuildingInfoIconView>(play.BuildingInfoIconPrefab);
            // The hero list's item (HeroManageViewController.MakeHeroItem; its button sends SelectHero).
            MenuHeroManageView heroMenu = Object.FindObjectOfType<TownMaster>()._HeroManageViewController.TopParent.GetComponent<MenuHeroManageView>();
            HeroRow(heroMenu.HeroListItemPrefab);

            // The barracks' recruit view: the soldier item (its button sends MakeProductItem), the
            // queue's slots (a tap on a queued soldier's button sends DeleteProductItem; the first
            // slot shows the running soldier's time), and the tab views of the three barracks' tabs
            // (FixedSlots makes the tabs).
            ProductSoldierViewController recruit = Object.FindObjectOfType<ProductSoldierViewController>();
            // The soldier list's grid, which the view empties before it lists the soldiers again
            // (its own Start, which would look it up, hides the base view's).
            recruit.ProductionItemListGrid = recruit.ProductionItemList.GetComponent<UIGrid>();
            ProductItemParameter soldierItem = Holding<ProductItemParameter>(recruit.ProductionItemPrefab);
            soldierItem._UIButtonMessage.functionName = "MakeProductItem";
            InFrame(soldierItem._UIButtonMessage.transform, soldierItem.gameObject);
            for (int i = 0; i < 5; i++)
                recruit.ProductingItemListViews.Add(Child<ProductItemParameter>(recruit.ProductingItemList, "Slot" + i));
            recruit.ProductingItemListObjects = recruit.ProductingItemListViews.Select(v => v.transform).ToArray();
            foreach (ProductItemParameter slot in recruit.ProductingItemListViews)
                slot._UIButtonMessage.functionName = "DeleteProductItem";
            Object.DestroyImmediate(recruit.FirstProductingItem.gameObject);
            recruit.FirstProductingItem = recruit.ProductingItemListViews[0];
            recruit.TapControllerViews = recruit.Taps.Select(tap => tap.gameObject.AddComponent<TapObjectView>()).ToArray();

            // The blacksmith's view: the soldier rows (their button sends SelectLevelUpUnit), the
            // upgrading slot, and the level-up and skill tabs' views (FixedSlots makes the tabs and
            // their scroll views).
            BlackSmithViewController smith = Object.FindObjectOfType<BlackSmithViewController>();
            Holding<SoldierSkillUpSoldierItemView>(smith.UpgradeListPrefab);
            Child<ProductItemParameter>(smith.UpgradingListGrid, "Slot0");
            smith.TapControllerViews = smith.Taps.Select(tap => tap.gameObject.AddComponent<TapObjectView>()).ToArray();

            // The edit view's button that clears the selected obstacle sends its click to the view.
            RebuildUIViewController rebuild = Object.FindObjectOfType<RebuildUIViewController>();
            ButtonMessage(rebuild.Obj_BtnRemoveElimination, rebuild, "OnClick_RemoveElimination");

            // Each building menu's button row (an empty list gets one button under its panel); each
            // item slides in and out (OnBuildingMenu plays its tween).
            foreach (System.Reflection.FieldInfo f in typeof(GamePlayViewController).GetFields())
            {
                System.Collections.Generic.List<GameObject> items = f.GetValue(play) as System.Collections.Generic.List<GameObject>;
                if (items != null && items.Count == 0)
                {
                    GameObject panel = new GameObject("Panel (" + f.Name + ")");
                    panel.transform.parent = play.transform;
                    items.Add(new GameObject(f.Name));
                    items[0].transform.parent = panel.transform;
                }
                foreach (GameObject item in items ?? new System.Collections.Generic.List<GameObject>())
                    if (item.GetComponent<TweenPosition>() == null)
                        item.AddComponent<TweenPosition>();
            }
        }

        // The camera takes its place over the map once the town has started: TownMaster's Awake
        // resets the land camera before the camera's own Awake has recorded where it stands.
        private static System.Collections.IEnumerator LookDown(Transform camera)
        {
            yield return null;
            camera.position = new Vector3(0f, 30f, -30f);
        }

        // The list item views find their view two levels above the tapped button: the button
        // sits in a frame under the item.
        private static void InFrame(Transform button, GameObject item)
        {
            GameObject frame = new GameObject("Frame");
            frame.transform.parent = item.transform;
            button.transform.parent = frame.transform;
        }

        // The build shop: a scroll view with a grid per tab, and the shop's row (BuildShopBtnView;
        // its select button sends InvokeSelectConstructionBuilding).
        private static void TownMenuBuild(GameObject root)
        {
            MenuBuild menu = root.GetComponent<MenuBuild>();
            menu.BuildScrollViews = new GameObject[5];
            for (int i = 0; i < menu.BuildScrollViews.Length; i++)
            {
                menu.BuildScrollViews[i] = new GameObject("BuildScrollView" + i);
                menu.BuildScrollViews[i].transform.parent = root.transform;
                Child<UIGrid>(menu.BuildScrollViews[i], "Grid");
            }
            BuildShopBtnView row = Holding<BuildShopBtnView>(menu.BuildItemPrefab);
            InFrame((row.SelectButton.GetComponent<UIButtonMessage>() ?? row.SelectButton.AddComponent<UIButtonMessage>()).transform, row.gameObject);
        }

        private static void RegisterTown()
        {
            // The gold mine's second level (each level of a building has its own prefab).
            Prefab("Prefab/Building/Resource/GoldMine02", ResourceIcon, typeof(CollectBuilding));
            // The account's second hero (WD_Hero HeroResource: Prefab/Hero/<name>).
            Prefab("Prefab/Hero/Hero1002", typeof(HeroUnit), typeof(Animation));
            Prefab("Prefab/Building/Product/BlackSmith", typeof(BlacksmithBuilding));
            // The second level of the other buildings of the build shop.
            Prefab("Prefab/Building/Main/CityHall02", typeof(CityHallBuilding));
            Prefab("Prefab/Building/Product/Barracks02", typeof(ProductionSoldierBuilding));
            Prefab("Prefab/Building/Resource/StoreHouse02", typeof(StoreHouseBuilding));
            Prefab("Prefab/Building/Product/BlackSmith02", typeof(BlacksmithBuilding));
            Loaded("Prefab/Building/Defence/ArrowTower02", null, typeof(DefenceBuilding));
            Prefab("Prefab/Building/Defence/Guardian02", typeof(BunkerBuilding));
            Prefab("Prefab/Building/Defence/Guardian03", typeof(BunkerBuilding));
            // The town's obstacles and its gimmick (WD_Building BuildingResource).
            Loaded("Prefab/Building/Elimination/Tree", null, typeof(TownObstacleBuilding));
            Loaded("Prefab/Building/Elimination/Rock", null, typeof(TownObstacleBuilding));
            Loaded("Prefab/Building/Gimmick/Totem", null, typeof(GimmickBuilding));
            // The house (WD_Building BuildingResource), which raises the population limit.
            Loaded("Prefab/Building/Normal/House", null, typeof(DefaultBuilding));

            // The timer bar over a building being built or upgraded: its view keeps the time left.
            Prefab("Prefab/GUI/Town/BuildProgressBar", root =>
            {
                Child<UISlider>(root, "Slider_Progress");
                Child<UILabel>(root, "Label_RemainTime");
            }, typeof(ProgressBarView), typeof(FollowTarget));

            // The accept button shown when the time is up; BuildController.UpgradingCompleteAccept
            // finds the view two levels above the tapped button.
            Prefab("Prefab/GUI/Town/UpgradeAcceptBtn", root =>
            {
                GameObject view = new GameObject("CompleteBtn");
                view.transform.parent = root.transform;
                GameObject button = new GameObject("Btn_UpgradeAccept");
                InFrame(button.transform, view);
                view.AddComponent<CompleteBtnView>().AcceptBtn = button.AddComponent<UIImageButton>();
            }, typeof(FollowTarget));
        }
    }
}
