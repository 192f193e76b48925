// The start's part for the town jobs (buildings, soldiers, heroes): the prefabs a building's
// construction shows over it (settings.json names them for DefaultBuilding's ConstructionBehavior).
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

        // The town scene's prefabs that its views instantiate and then read components of.
        private static void TownScene()
        {
            GamePlayViewController play = Object.FindObjectOfType<GamePlayViewController>();
            // The name and level shown over the selected building.
            Add(t => play.BuildingInfoIconPrefab, new[] { typeof(FollowTarget), typeof(BuildingInfoIconView) });
            // The hero list's item (HeroManageViewController.MakeHeroItem; its button sends SelectHero).
            MenuHeroManageView heroMenu = Object.FindObjectOfType<TownMaster>()._HeroManageViewController.TopParent.GetComponent<MenuHeroManageView>();
            Add(t => heroMenu.HeroListItemPrefab, new[] { typeof(HallOfHeroListItemView) });
            HallOfHeroListItemView heroItem = heroMenu.HeroListItemPrefab.GetComponent<HallOfHeroListItemView>();
            heroItem.Msg_SelectHero.functionName = "SelectHero";
            InFrame(heroItem.Msg_SelectHero, heroItem.gameObject);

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

        // The list item views find their view two levels above the tapped button: the button
        // sits in a frame under the item.
        private static void InFrame(Component button, GameObject item)
        {
            GameObject frame = new GameObject("Frame");
            frame.transform.parent = item.transform;
            button.transform.parent = frame.transform;
        }

        private static void RegisterTown()
        {
            // The gold mine's second level (each level of a building has its own prefab).
            Prefab("Prefab/Building/Resource/GoldMine02", typeof(CollectBuilding));
            // The account's second hero (WD_Hero HeroResource: Prefab/Hero/<name>).
            Prefab("Prefab/Hero/Hero1002", typeof(HeroUnit));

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
                GameObject frame = new GameObject("Frame");
                frame.transform.parent = view.transform;
                GameObject button = new GameObject("Btn_UpgradeAccept");
                button.transform.parent = frame.transform;
                view.AddComponent<CompleteBtnView>().AcceptBtn = button.AddComponent<UIImageButton>();
            }, typeof(FollowTarget));
        }
    }
}
