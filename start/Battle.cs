// The start's part for the battle job: the prefab content the PvE stage battle loads (the world map
// of the battle menu, the stage terrain) and the stage files the player ships in its resources.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        private static void Prefab(string path, Action<GameObject> then, params Type[] types)
        {
            sRoots.UnionWith(types.Where(t => t.Assembly == typeof(ReaL.Protocol).Assembly));
            PlayerLoopHost.RegisterPrefab(path, root =>
            {
                Add(t => root, types);
                then(root);
            });
        }

        // A child object holding a component (and the game's references it has, wired as a scene would).
        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            Add(t => go, new[] { typeof(T) });
            return go.GetComponent<T>();
        }

        // Fills an empty list or array of components (or objects) of the holder with count children.
        private static void Slots(MonoBehaviour holder, string field, int count)
        {
            System.Reflection.FieldInfo f = holder.GetType().GetField(field);
            Type item = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            IList list = f.FieldType.IsArray ? Array.CreateInstance(item, count) : (IList)f.GetValue(holder);
            for (int i = 0; i < count; i++)
            {
                GameObject go = new GameObject(field + i);
                go.transform.parent = holder.transform;
                object slot = item == typeof(GameObject) ? (object)go : go.AddComponent(item);
                if (f.FieldType.IsArray)
                    list[i] = slot;
                else
                    list.Add(slot);
            }
            f.SetValue(holder, list);
        }

        private static void RegisterBattle()
        {
            // The stage files (TerrainManager.LoadStage reads "Stage/<name>" from the resources).
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "PatchServer", "Stage"), "*.xml"))
                PlayerLoopHost.RegisterAsset("Stage/" + Path.GetFileNameWithoutExtension(file), new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) });

            // The account's hero and soldier (WD_Hero HeroResource, WD_Soldier SoldierResource: Prefab/<path>/<name>).
            Prefab("Prefab/Hero/Hero1001", typeof(HeroUnit));
            Prefab("Prefab/Soldier/Soldier101", typeof(SoldierUnit));

            // The battle menu; its PvE menu (shut until opened) is the world map: a chapter per
            // stage theme with a stage button per stage of the sheet, a road set per chapter, and
            // the four chapter slots and three difficulty marks its lists index.
            Prefab("Prefab/Panel/MenuSearch", root =>
            {
                MenuSearch menu = root.GetComponent<MenuSearch>();
                menu.PVEMenu.SetActive(false);
                Add(t => menu.PVEMenu, new[] { typeof(WorldMapUIViewController) });
                WorldMapUIViewController map = menu.PVEMenu.GetComponent<WorldMapUIViewController>();
                for (int slot = 0; slot < 4; slot++)
                {
                    // The chapter buttons (SelectChapter reads the slot from the button).
                    UISprite button = Child<UISprite>(map.gameObject, "Chapter_" + (slot + 1));
                    button.gameObject.AddComponent<ButtonObjectController>().BtnIndex = slot;
                    UIButtonMessage message = button.gameObject.AddComponent<UIButtonMessage>();
                    message.target = map.gameObject;
                    message.functionName = "SelectChapter";
                    map.List_StageEnter.Add(button);
                }
                foreach (string list in new[] { "List_StageEnterDifficult", "List_StageEnterLock", "List_StageEnterClearStarObject", "List_StageEnterClearStarLabel" })
                    Slots(map, list, 4);
                Slots(map, "List_SelectDifficult", 3);
                Slots(map.ThemeReward, "Label_GuageStars", 3);
                map.ObjectsOfWorldDependent = new StageRoadView[(int)WD_Define.StageTheme.Theme_4];
                for (int theme = 1; theme <= (int)WD_Define.StageTheme.Theme_4; theme++)
                {
                    WorldUIView world = Child<WorldUIView>(map.WorldMap, "World_" + theme);
                    world.WorldNum = theme;
                    map.List_Worlds.Add(world);
                    map.ObjectsOfWorldDependent[theme - 1] = Child<StageRoadView>(map.WorldMap, "Road_" + theme);
                    foreach (TBL.WD_Stage.Stage_Easy.Values stage in TBL.WD_Stage.Stage_Easy.list.Where(s => s.StageThema == theme))
                    {
                        StageUIView view = Child<StageUIView>(world.gameObject, "Stage_" + theme + "_" + stage.StageNumber);
                        view.WorldNum = theme;
                        view.StageNum = stage.StageNumber;
                        view.Btn_Stage.target = view.Btn_Stage.gameObject.AddComponent<UISprite>();
                        view.Btn_Stage.gameObject.AddComponent<BoxCollider>();
                        world.List_Stages.Add(view);
                    }
                }
            }, typeof(MenuSearch));
        }
    }
}
