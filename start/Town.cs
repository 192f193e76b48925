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
        }

        private static void RegisterTown()
        {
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
