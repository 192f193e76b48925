// The console start: does the Unity player's part for the game. It hosts the stand-in game and patch
// servers on this machine, registers each scene the code loads and each prefab it loads with
// Resources.Load with the game's components they hold (inspector values from settings.json,
// references to other objects as blank placeholders), loads scene 0, moves on to NewLogin as the
// Splash scene's content did, and runs the player loop.
// Console lines: "<object> <method> [arg]" sends the method to the object as a tapped button's
// UIButtonMessage would (the object's name may hold spaces; the argument: the object so named, else
// true/false, else the text; none: the object itself; what OnInput types stays text), e.g.
// "Input_UserID OnSelect true", "Input_UserID OnInput player1";
// "objects" lists the live objects and their components; "tap X Y" touches the screen point (pixels
// from the bottom left) for a frame; "drag X1 Y1 X2 Y2" touches the first point, moves to the second
// in the next frame and lets go; "quit" stops.
// usage: Start [--frames N] [--realtime] [--settings FILE] [--data DIR] [--stage-make NAME]
//   without --frames it runs in real time until "quit"; with it, N frames as fast as they go.
//   --stage-make opens the stage editor on the stage NAME instead of the game (StageEditor.cs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using LitJson;
using UnityEngine;

namespace Start
{
    public static partial class Program
    {
        public static GameServer.GameServer Server;
        public static GameServer.PatchServer Patch;
        private static JsonData sComponents;
        private static string sBuilt;
        private static readonly HashSet<Type> sRoots = new HashSet<Type>();
        private static string sScene = "";
        // The screen points touched in the coming frames (a tap's one, a drag's two); let go after.
        private static readonly Queue<Vector3> sTouches = new Queue<Vector3>();
        private static readonly List<Component> sMade = new List<Component>();

        public static int Main(string[] args)
        {
            int frames = 0;
            string settings = Path.Combine(AppContext.BaseDirectory, "settings.json"), data = null, stageMake = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--frames" && i + 1 < args.Length)
                    frames = int.Parse(args[++i]);
                else if (args[i] == "--realtime")
                    PlayerLoopHost.RealTime = true;
                else if (args[i] == "--settings" && i + 1 < args.Length)
                    settings = args[++i];
                else if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
                else if (args[i] == "--stage-make" && i + 1 < args.Length)
                    stageMake = args[++i];
            }
            if (frames == 0)
                PlayerLoopHost.RealTime = true;

            Boot(settings, data, stageMake);
            Console.WriteLine("[Start] console: <object> <method> [arg] | objects | tap X Y | drag X1 Y1 X2 Y2 | quit");
            ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Enqueue(line); }) { IsBackground = true }.Start();
            int ran = 0;
            while (!PlayerLoopHost.Stopped && (frames <= 0 || ran < frames))
            {
                string line;
                while (lines.TryDequeue(out line))
                    Command(line);
                Step();
                ran++;
            }
            Console.WriteLine("Ran " + ran + " frames (" + Time.time.ToString("F1") + " s of game time), scene '" + Application.loadedLevelName + "'.");
            Shutdown();
            return 0;
        }

        // The player closes; the stand-in servers stop.
        public static void Shutdown()
        {
            PlayerLoopHost.Quit();
            Server.Stop();
            Patch.Stop();
            Directory.Delete(sBuilt, true);
        }

        // Starts the stand-in servers, registers the scenes and prefabs, loads Splash and asks for
        // NewLogin, or opens the stage editor on the stage of that name.
        public static void Boot(string settingsFile, string dataDir, string stageMake = null)
        {
            JsonData settings = JsonMapper.ToObject(File.ReadAllText(settingsFile));
            PlayerLoopHost.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), (string)settings["Platform"]);
            string data = dataDir ?? (string)settings["PersistentDataPath"];
            if (data.Length > 0)
                PlayerLoopHost.PersistentDataPath = Path.GetFullPath(data);
            Directory.CreateDirectory(PlayerLoopHost.PersistentDataPath);
            PlayerLoopHost.DataPath = Path.Combine(PlayerLoopHost.PersistentDataPath, "Assets");
            Directory.CreateDirectory(PlayerLoopHost.TemporaryCachePath);
            sComponents = settings["components"];

            // The publisher SDK's Android plugin, installed with the player: its Java class answers
            // through the SDK stand-in.
            SolriTroUnityPlayerActivity.Register();

            // The tables are exported from the sheets to where the patch step downloads them; the
            // login tables the code reads from Resources come from the same folder. The player's
            // other text resources, which the battle reads, are PatchServer/Resources: the stage files
            // (TerrainManager.LoadStage, "Stage/<name>") and the battle data (BattleDataManager,
            // "GameData/<name>"), and the nicknames' slang list of the build (GlobalData.LoadSlangCSV,
            // "GameData/Thailand/SlangList"); no path is in both folders. The stages the stage editor writes
            // (Application.dataPath/Resources) come first.
            string content = Path.Combine(AppContext.BaseDirectory, "PatchServer");
            string built = sBuilt = Directory.CreateTempSubdirectory("game-patch").FullName;
            string tables = Path.Combine(built, (string)settings["TableFolder"]);
            TableExport.Export(Path.Combine(content, "Sheets"), tables);
            PlayerLoopHost.ResourcesPaths = new[] { Path.Combine(Application.dataPath, "Resources"), Path.Combine(content, "Resources"), Path.GetDirectoryName(tables) };

            Server = new GameServer.GameServer(Path.Combine(AppContext.BaseDirectory, "account.json"));
            Server.Start(FreePort((int)settings["GameServerPort"]));
            // The raids the relay records are served as replays beside the tables; the recorded raids
            // it reads are those and the patch server content's (PatchServer/Replay).
            Server.Battles.Replays = new[] { Path.Combine(built, "Replay"), Path.Combine(content, "Replay") };
            Patch = new GameServer.PatchServer(built, content) { GamePort = Server.Port };
            Patch.Start(FreePort((int)settings["PatchServerPort"]));
            Server.Put("$patch", Patch.Url);
            // A PatchURL in the settings' PatchManager (another start's patch server, e.g. for the
            // defender of a live raid) joins that start: the client logs in to the server its zone names.
            if (!sComponents["PatchManager"].Keys.Contains("PatchURL"))
                sComponents["PatchManager"]["PatchURL"] = Patch.Url;
            sComponents["AsyncSocketBase"]["mServerPort"] = Server.Port;

            RegisterScenes();
            PlayerLoopHost.LoadScene(0);
            Step();
            if (stageMake != null)
                OpenStageMake(stageMake, tables, content);
            else
                Application.LoadLevel("NewLogin");
        }

        // One frame; tells when another scene has been loaded.
        public static void Step()
        {
            bool touched = sTouches.Count > 0;
            if (touched)
            {
                Input.mousePosition = sTouches.Dequeue();
                PlayerLoopHost.HoldButton("Fire1", true);
            }
            PlayerLoopHost.Step();
            if (touched && sTouches.Count == 0)
                PlayerLoopHost.HoldButton("Fire1", false);
            if (Application.loadedLevelName != sScene)
                Console.WriteLine("[Start] scene " + (sScene = Application.loadedLevelName) + " loaded");
        }

        // The port asked for, or for 0 a free one below 32768 (the zone file's port is read as a short).
        private static int FreePort(int port)
        {
            System.Random random = new System.Random();
            while (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, random.Next(20000, 32768));
                try
                {
                    probe.Start();
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                }
                catch (SocketException)
                {
                }
                probe.Stop();
            }
            return port;
        }

        // A console line (see the top of this file).
        public static void Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            if (words[0] == "quit")
            {
                PlayerLoopHost.Stop();
                return;
            }
            string[] all = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float x, y;
            if ((words[0] == "tap" && all.Length == 3 || words[0] == "drag" && all.Length == 5) && float.TryParse(all[1], out x) && float.TryParse(all[2], out y))
            {
                sTouches.Enqueue(new Vector3(x, y, 0f));
                if (all.Length == 5 && float.TryParse(all[3], out x) && float.TryParse(all[4], out y))
                    sTouches.Enqueue(new Vector3(x, y, 0f));
                return;
            }
            if (words[0] == "objects")
            {
                foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                    Console.WriteLine(PathOf(go.transform) + " [" + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)) + "]");
                return;
            }
            GameObject target = GameObject.Find(words[0]);
            // A name that holds spaces (the scene's "Build Button"): the longest run of first words that names a live object.
            for (int n = all.Length - 1; target == null && n > 1; n--)
                if ((target = GameObject.Find(string.Join(" ", all, 0, n))) != null)
                    words = new[] { "" }.Concat(string.Join(" ", all, n, all.Length - n).Split(new[] { ' ' }, 2)).ToArray();
            if (target == null || words.Length < 2)
            {
                Console.WriteLine(target == null ? "no live object '" + words[0] + "' (try: objects)" : "usage: <object> <method> [arg] | objects | quit");
                return;
            }
            object arg = target;
            bool flag;
            // Typed characters (OnInput) stay text, even when they name a live object.
            if (words.Length > 2)
                arg = words[1] == "OnInput" ? words[2] : (object)GameObject.Find(words[2]) ?? (bool.TryParse(words[2], out flag) ? (object)flag : words[2]);
            target.SendMessage(words[1], arg, SendMessageOptions.RequireReceiver);
        }

        public static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        // Adds components as a scene or prefab holds them: each reference to another object that the
        // scene would have wired (a component of the game already there, in this scene, else a live
        // one, else a blank placeholder object, a child named after the field, holding the referenced
        // component), then the inspector values of the settings, by component type (and base type).
        private static void Add(Func<Type, GameObject> holder, Type[] types, params Component[] scene)
        {
            List<Component> added = new List<Component>(scene);
            sMade.Clear();
            foreach (Type type in types)
                added.Add(Make(holder(type), type));
            for (int i = 0; i < added.Count; i++)
                Wire(added[i], added[i], added, 0);
            foreach (Component c in sMade)
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    if (sComponents.Keys.Contains(t.Name))
                        GameServer.GameServer.Fill(c, sComponents[t.Name]);
        }

        // Components the code finds with GetComponent on the same object as another.
        private static readonly Dictionary<Type, Type[]> Companions = new Dictionary<Type, Type[]>
        {
            { typeof(TileLayerHelper), new[] { typeof(Pathfinder) } },
            { typeof(LandCamera), new[] { typeof(Camera) } },
            { typeof(UIImageButton), new[] { typeof(UISprite), typeof(BoxCollider) } },
            { typeof(UIDraggableCamera), new[] { typeof(Camera) } },
        };

        private static Component Make(GameObject go, Type type)
        {
            Type[] companions;
            if (Companions.TryGetValue(type, out companions))
                foreach (Type t in companions)
                    Make(go, t);
            Component c = go.AddComponent(type);
            sMade.Add(c);
            if (c is Renderer) // a scene's renderer has its material
                ((Renderer)c).sharedMaterial = new Material(Shader.Find("Diffuse"));
            return c;
        }

        // Fills the object's serialized references, and what the engine never leaves null: strings,
        // arrays, lists and the fields of serializable classes.
        private static void Wire(object target, Component owner, List<Component> added, int depth)
        {
            Assembly gameCode = typeof(ReaL.Protocol).Assembly;
            FieldInfo[] fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // How many of the object's fields are of each type.
            Dictionary<Type, int> ofType = fields.GroupBy(g => g.FieldType).ToDictionary(g => g.Key, g => g.Count());
            foreach (FieldInfo f in fields)
            {
                bool serialized = f.IsPublic ? (f.Attributes & FieldAttributes.NotSerialized) == 0 : f.IsDefined(typeof(SerializeFieldAttribute), false);
                Type type = f.FieldType;
                if (!serialized || type.IsAbstract)
                    continue;
                if (Slots(f, target, owner))
                    continue;
                if (f.GetValue(target) == null && (type == typeof(string) || type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
                {
                    f.SetValue(target, type == typeof(string) ? "" : type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                    continue;
                }
                if (Serializable(type) && depth < 3)
                {
                    object value = f.GetValue(target) ?? Activator.CreateInstance(type);
                    f.SetValue(target, value);
                    Wire(value, owner, added, depth + 1);
                    continue;
                }
                if (type.IsArray && Serializable(type.GetElementType()) && depth < 3)
                {
                    Array items = (Array)f.GetValue(target);
                    for (int i = 0; i < items.Length; i++)
                    {
                        items.SetValue(items.GetValue(i) ?? Activator.CreateInstance(type.GetElementType()), i);
                        Wire(items.GetValue(i), owner, added, depth + 1);
                    }
                    continue;
                }
                if (!(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component))) || f.GetValue(target) as UnityEngine.Object != null || SetByCode(f))
                    continue;
                bool game = type.Assembly == gameCode;
                // Several references of one type on one object (a view's lists) are several objects.
                bool several = ofType[type] > 1;
                // A live object of another scene or prefab only when it is a root one (a scene's or
                // prefab's own component, e.g. a singleton): nothing else is reachable from here.
                Component found = game && !several ? (added.Find(a => type.IsInstanceOfType(a)) ?? (sRoots.Contains(type) ? UnityEngine.Object.FindObjectOfType(type) as Component : null)) : null;
                if (found == null && sRoots.Contains(type))
                    continue; // the object of another scene or of a prefab: not this scene's to hold
                Component camera = added.Find(a => a is Camera);
                if ((type == typeof(Camera) || type == typeof(UICamera)) && camera != null)
                    found = camera.GetComponent(type) ?? camera.gameObject.AddComponent(type);
                if (found != null)
                {
                    f.SetValue(target, found);
                    continue;
                }
                GameObject placeholder = new GameObject(f.Name);
                placeholder.transform.parent = owner.transform;
                if (type == typeof(GameObject))
                {
                    f.SetValue(target, placeholder);
                    Row(f, placeholder, added);
                }
                else if (type == typeof(Transform))
                    f.SetValue(target, placeholder.transform);
                else
                {
                    Component made = Make(placeholder, type);
                    f.SetValue(target, made);
                    if (game)
                        added.Add(made);
                }
                foreach (Type wanted in Wanted(f))
                    if (placeholder.GetComponent(wanted) == null)
                    {
                        Component made = Make(placeholder, wanted);
                        if (wanted.Assembly == gameCode)
                            added.Add(made);
                    }
            }
        }

        // The components the code gets from the object of a reference ("X.GetComponent<T>()", also
        // through X.gameObject): the scene's object had them.
        private static Dictionary<int, List<Type>> sWanted;

        private static IEnumerable<Type> Wanted(FieldInfo f)
        {
            if (sWanted == null)
            {
                sWanted = new Dictionary<int, List<Type>>();
                Module module = typeof(ReaL.Protocol).Module;
                foreach (Type t in module.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        byte[] il = m.GetMethodBody() == null ? null : m.GetMethodBody().GetILAsByteArray();
                        for (int i = 0; il != null && i + 10 < il.Length; i++)
                        {
                            if (il[i] != 0x7B) // ldfld
                                continue;
                            int field = BitConverter.ToInt32(il, i + 1);
                            // "field[index]": an element of an array field (ldloc / ldc.i4, then ldelem.ref)
                            int first = i + 5, index = il[first] >= 0x06 && il[first] <= 0x09 || il[first] >= 0x16 && il[first] <= 0x1E ? 1 : il[first] == 0x11 || il[first] == 0x1F ? 2 : 0;
                            if (index > 0 && first + index < il.Length && il[first + index] == 0x9A)
                                first += index + 1;
                            for (int j = first; j + 5 <= il.Length && (il[j] == 0x28 || il[j] == 0x6F); j += 5) // call, callvirt
                            {
                                MethodBase called = Called(module, il, j);
                                if (called == null || called.Name != "get_gameObject" && called.Name != "GetComponent")
                                    break;
                                if (called.Name == "get_gameObject")
                                    continue;
                                Want(field, called);
                                break;
                            }
                            // "x = Instantiate(field, ...) as T; x.GetComponent<C>()": the prefab had C.
                            for (int j = i + 5; il[i + 5] != 0x7B && j + 6 <= il.Length && j < i + 48; j++)
                            {
                                MethodBase called = il[j] == 0x28 ? Called(module, il, j) : null;
                                if (called == null || called.Name != "Instantiate")
                                    continue;
                                int k = j + 5 + (il[j + 5] == 0x74 || il[j + 5] == 0x75 ? 5 : 0); // castclass, isinst
                                int local = il[k] >= 0x0A && il[k] <= 0x0D ? il[k] - 0x0A : il[k] == 0x13 ? il[k + 1] : -1; // stloc
                                for (int n = k; local >= 0 && n + 7 <= il.Length; n++)
                                    if ((il[n] >= 0x06 && il[n] <= 0x09 && il[n] - 0x06 == local) && (il[n + 1] == 0x6F || il[n + 1] == 0x28))
                                        Want(field, Called(module, il, n + 1));
                                    else if (il[n] == 0x11 && il[n + 1] == local && n + 8 <= il.Length && (il[n + 2] == 0x6F || il[n + 2] == 0x28))
                                        Want(field, Called(module, il, n + 2));
                                break;
                            }
                        }
                    }
            }
            // Several types on one reference: the object had them all (a button's checkbox and message),
            // unless one is a kind of the other, or both of one engine kind (two buildings, two colliders): code that tries those is
            // asking which one the object is, no guess then.
            System.Collections.Generic.List<Type> found;
            return f.Module == typeof(ReaL.Protocol).Module && sWanted.TryGetValue(f.MetadataToken, out found)
                && !found.Any(a => found.Any(b => a != b && OneKind(a, b))) ? found : Type.EmptyTypes;
        }

        private static MethodBase Called(Module module, byte[] il, int at)
        {
            try { return module.ResolveMethod(BitConverter.ToInt32(il, at + 1)); } catch (Exception) { return null; }
        }

        private static void Want(int field, MethodBase called)
        {
            Type component = called != null && called.Name == "GetComponent" && called.IsGenericMethod ? called.GetGenericArguments()[0] : null;
            if (component == null || !component.IsSubclassOf(typeof(Component)) || component.IsAbstract)
                return;
            if (!sWanted.ContainsKey(field))
                sWanted[field] = new System.Collections.Generic.List<Type>();
            if (!sWanted[field].Contains(component))
                sWanted[field].Add(component);
        }

        private static bool OneKind(Type a, Type b)
        {
            for (Type t = a; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                if (t.IsAssignableFrom(b) && (t == a || t.Assembly == typeof(Component).Assembly))
                    return true;
            return false;
        }

        // The list rows the shop, package, quest, challenge and mission views instantiate, one per table row (prefabs the
        // inspector held): "view.field", the row's script, the path of the button the player taps
        // below the row (the handlers take the row as its parent's parent, or its parent), whose
        // field on the script holds it when it has one, and the view's handler the button sends.
        private static readonly string[][] Rows =
        {
            new[] { "CashShopViewController.Cash_CashListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyCash" },
            new[] { "CashShopViewController.Cash_ResourceListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyResource" },
            new[] { "CashShopViewController.Cash_JewelListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyJewel" },
            new[] { "CashShopViewController.Cash_HeroListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyHero" },
            new[] { "CashShopViewController.Cash_GachaListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyGachaBox" },
            new[] { "CashShopViewController.Cash_ShieldListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyShield" },
            new[] { "MenuWholeSaleShop.ItemShopPrefab", "ShopItemBtnView", "Buttons/MessageBtn", "InvokeBuyItem" },
            new[] { "BoobooShopView.Obj_BoobooShopItemList", "BoobooShopBtnView", "Buttons/Btn_Buy", "OpenBuyAcceptWindow" },
            new[] { "QuestViewController.QuestListItemPrefab", "QuestListItemView", "Msg_GetReward", "GetReward" },
            new[] { "QuestViewController.MissionListItemPrefab", "ChallengeListView", "Challenge_Btn_GetReward", "GetRewardMission" },
            new[] { "QuestViewController.ChallengeListItemPrefab", "ChallengeListView", "Challenge_Btn_GetReward", "GetChallengeReward" },
            new[] { "ChallengeViewController.ChallengeListItemPrefab", "ChallengeListView", "Challenge_Btn_GetReward", "GetChallengeReward" },
            new[] { "MenuMission.ChallengeListItemPrefab", "ChallengeListView", "Challenge_Btn_GetReward", "GetReward" },
            new[] { "EventMenuView.Obj_EventListItem", "EventListItemView", "Msg_Click", "OpenBiginner" },
            new[] { "MenuCrystalTemple.ProductionPrefab", "BuffProductListItemView", "BtnMsg", "OnClickProductBuff" },
            new[] { "CashShopViewController.Cash_StageKeyListItemPrefab", "ZenShopBtnView", "Buttons/Msg", "BuyStageKey" },
            new[] { "StoreHouseViewController.Prefab_StoreItem", "StoreItemViewController", "Msg_SelectItem", "OnClickItem" },
            new[] { "StrongholdViewController.UserSoldierListPrefab", "StrongholdItemView", "Msg_BtnMsg", "AddMyList" },
            new[] { "SoldierSkillUpMenuView.SkillListPrefab", "SoldierSkillUpSkillItemView", "Msg_OpenSkillUpWindow", "OpenSoldierSkillUpWindow" },
        };

        // The lists of a view's fixed slots ("view.field*count"), which the code reads by index.
        private static readonly string[] FixedSlots =
        {
            "QuestListItemView.Quest_Reward_Image*3", "QuestListItemView.Quest_Reward_Count*3",
            "QuestViewController.Quest_Info_Reward_Image*3", "QuestViewController.Quest_Info_Reward_Count*3",
            "QuestViewController.Quest_Reward_Reward_Image*3", "QuestViewController.Quest_Reward_Reward_Count*3",
            "BoobooShopView.TweenColor_GetGiftBox1*2", "BoobooShopView.TweenColor_GetGiftBox2*2",
            "FriendsViewController.Taps*4", "FriendsViewController.ScrollViews*4", "FriendsViewController.TapControllerViews*4",
            "FriendsViewController.WaitTabs*2", "FriendsViewController.WaitScrollViews*2", "FriendsViewController.WaitTapControllerViews*2",
            // The tabs of the three barracks (the recruit view) and the blacksmith's level-up and skill
            // tabs; Town.cs puts each tab's TapObjectView on the tab.
            "ProductSoldierViewController.Taps*3",
            "BlackSmithViewController.ScrollViews*2", "BlackSmithViewController.Taps*2",
            // The gem shop's result view: a slot per gem bought (the nine-gem box fills nine).
            "GetGemResultView.List_Spr_ItemImg*9", "GetGemResultView.List_Label_ItemName*9",
            // The crystal temple's three buff tabs (town, battle, trigger), each a list with its grid.
            "MenuCrystalTemple.ProductionLists*3", "MenuCrystalTemple.ProductionList_Grids*3", "MenuCrystalTemple.Production_Taps*3",
            // The challenge view's four tabs (total, hero, battle, town).
            "ChallengeViewController.ScrollViews*4", "ChallengeViewController.Taps*4", "ChallengeViewController.TapControllerViews*4",
            // The challenge reward window's reward (the code shows the first slot).
            "ChallengeViewController.Challenge_Reward_Reward_Image*1", "ChallengeViewController.Challenge_Reward_Reward_Count*1",
            // The hero lobby's three teams: each team's buff panel, tab and tab label.
            "TownMaster.List_HeroTeamBuff*3", "TownMaster.List_HeroTeamCheckBox*3", "TownMaster.List_TeamEmptyLabel*3",
            // The settings' three tab labels (game options, user support, policy and terms).
            "SettingViewController.TabLabels*3",
            // The battle log's attack and defence tabs; the guild war camp map's camps (the
            // sheet's two stages), each a button with its destroy rate, rank and battle mark.
            "MessageBoxViewController.TapList*2",
            "Guild_EnemyCampView.Btn_Camps*2", "Guild_EnemyCampView.Label_CampDestroyRates*2", "Guild_EnemyCampView.Label_CampRanks*2",
            "Guild_EnemyCampView.Obj_CampBattleIngs*2",
            // The builders' voices (a blank clip each), one of which a builder bought speaks.
            "BuilderController.AudioClips_Dodo*1", "BuilderController.AudioClips_Rere*1", "BuilderController.AudioClips_Mimi*1", "BuilderController.AudioClips_Fafa*1",
        };

        private static bool Slots(FieldInfo f, object target, Component owner)
        {
            string slots = FixedSlots.FirstOrDefault(x => x.StartsWith(f.DeclaringType.Name + "." + f.Name + "*"));
            if (slots == null)
                return false;
            // A list or an array; a slot of GameObjects is the object, of assets (clips) a blank
            // asset, else its component, with the components the code gets from the slots.
            Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            System.Collections.IList items = (System.Collections.IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(element));
            foreach (object item in (System.Collections.IEnumerable)f.GetValue(target) ?? new object[0])
                items.Add(item);
            for (int i = items.Count; i < int.Parse(slots.Split('*')[1]); i++)
            {
                if (!typeof(Component).IsAssignableFrom(element) && element != typeof(GameObject))
                {
                    items.Add(Activator.CreateInstance(element));
                    continue;
                }
                GameObject slot = new GameObject(f.Name + i);
                slot.transform.parent = owner.transform;
                items.Add(element == typeof(GameObject) ? (object)slot : slot.AddComponent(element));
                foreach (Type wanted in Wanted(f))
                    if (slot.GetComponent(wanted) == null)
                        slot.AddComponent(wanted);
            }
            if (f.FieldType.IsArray)
            {
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                f.SetValue(target, array);
            }
            else
                f.SetValue(target, items);
            return true;
        }

        private static void Row(FieldInfo f, GameObject row, System.Collections.Generic.List<Component> added)
        {
            string[] spec = Rows.FirstOrDefault(r => r[0] == f.DeclaringType.Name + "." + f.Name);
            if (spec == null)
                return;
            Component script = Make(row, typeof(ReaL.Protocol).Assembly.GetType(spec[1]));
            Transform parent = row.transform;
            foreach (string name in spec[2].Split('/'))
            {
                GameObject part = new GameObject(name);
                part.transform.parent = parent;
                parent = part.transform;
            }
            UIButtonMessage message = parent.gameObject.AddComponent<UIButtonMessage>();
            message.functionName = spec[3];
            FieldInfo field = script.GetType().GetField(parent.name);
            if (field != null)
                field.SetValue(script, field.FieldType == typeof(UIButtonMessage) ? message : parent.gameObject.AddComponent(field.FieldType));
            added.Add(script);
        }

        // A reference the class assigns itself (e.g. "if (X == null) X = Instantiate(...)") is not one
        // the scene wired: the code's own stores (stfld) to it, in the class and its nested classes.
        private static readonly Dictionary<Type, HashSet<int>> sStores = new Dictionary<Type, HashSet<int>>();

        private static bool SetByCode(FieldInfo f)
        {
            HashSet<int> stores;
            if (!sStores.TryGetValue(f.DeclaringType, out stores))
            {
                sStores[f.DeclaringType] = stores = new HashSet<int>();
                Stack<Type> types = new Stack<Type>(new[] { f.DeclaringType });
                while (types.Count > 0)
                {
                    Type t = types.Pop();
                    foreach (Type nested in t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                        types.Push(nested);
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        byte[] il = m.GetMethodBody() == null ? null : m.GetMethodBody().GetILAsByteArray();
                        for (int i = 0; il != null && i + 4 < il.Length; i++)
                            if (il[i] == 0x7D)
                                stores.Add(BitConverter.ToInt32(il, i + 1));
                    }
                }
            }
            return stores.Contains(f.MetadataToken);
        }

        private static bool Serializable(Type type)
        {
            return type.IsClass && type.Assembly == typeof(ReaL.Protocol).Assembly && type.IsDefined(typeof(SerializableAttribute), false)
                && !type.IsSubclassOf(typeof(UnityEngine.Object)) && type.GetConstructor(Type.EmptyTypes) != null;
        }

        private static void Scene(string name, int index, params Type[] types)
        {
            Scene(name, index, null, types);
        }

        // "then" adds the scene's objects that no field names.
        private static void Scene(string name, int index, Action then, params Type[] types)
        {
            sRoots.UnionWith(types.Where(t => t.Assembly == typeof(ReaL.Protocol).Assembly));
            PlayerLoopHost.RegisterScene(name, index, delegate
            {
                // The camera a new scene starts with; the scene's camera references (Camera, UICamera) point at it.
                GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
                camera.AddComponent<AudioListener>();
                Add(t => new GameObject(t.Name), types, camera.AddComponent<Camera>());
                if (then != null)
                    then();
            });
        }

        private static void Prefab(string path, params Type[] types)
        {
            Prefab(path, null, types);
        }

        // A prefab whose game components are roots (other objects' references stand for them);
        // "then" (if any) adds what no field names.
        private static void Prefab(string path, Action<GameObject> then, params Type[] types)
        {
            sRoots.UnionWith(types.Where(t => t.Assembly == typeof(ReaL.Protocol).Assembly));
            Loaded(path, then, types);
        }

        // A prefab whose components other objects' references never stand for (unlike Prefab's roots).
        private static void Loaded(string path, Action<GameObject> then, params Type[] types)
        {
            PlayerLoopHost.RegisterPrefab(path, root =>
            {
                Add(t => root, types);
                BuildingKind(root, path);
                if (then != null)
                    then(root);
            });
        }

        // A town menu button: sends InvokeOpenView with its view to the town's main view.
        private static GameObject MenuButton(string name, TownMainViewController.ViewType view)
        {
            GameObject button = new GameObject(name);
            button.AddComponent<ChangeViewParameter>().ViewType = view;
            ButtonMessage(button, UnityEngine.Object.FindObjectOfType<TownMainViewController>(), "InvokeOpenView");
            return button;
        }

        // A view's button: its tap sends the view's handler (the button's UIButtonMessage, as the scene wired it).
        private static void ButtonMessage(GameObject button, Component view, string handler)
        {
            UIButtonMessage message = button.GetComponent<UIButtonMessage>() ?? button.AddComponent<UIButtonMessage>();
            message.target = view.gameObject;
            message.functionName = handler;
        }

        private static Type[] With(Type[] common, params Type[] types)
        {
            return types.Concat(common).ToArray();
        }

        // The views whose controllers are named otherwise (the shops; Main, the town's own view): the view type and its controller.
        private static readonly string[] ShopViews = { "Main=TownMainViewController", "Shop=CashShopViewController", "BT_WHOLESALE_SHOP=ItemShopViewController", "BoobooShop=BoobooShopController", "BT_BARRACK=ProductSoldierViewController", "Ranking=RankingViewConroller",
            "BT_CRYSTALASSOCIATION=CrystalTempleViewController", "BT_GUARDIAN=StrongholdViewController",
            "BT_LIBRARY=MemoryBookViewController", "BT_GemMix=GemMixBoardView" };

        // The scenes the code loads and the prefabs it loads with Resources.Load, with the game's components.
        private static void RegisterScenes()
        {
            Type[] common = { typeof(CommonPopupView), typeof(CommonProcessingView), typeof(CommonProcessingViewWithBG) };
            Scene("Splash", 0, typeof(SolriTroUnityController), typeof(PatchManager), typeof(BackButtonManager));
            // The login scene's text fields: the labels the controller reads show what is typed into them.
            Scene("NewLogin", 1, delegate
            {
                NewLoginViewController login = UnityEngine.Object.FindObjectOfType<NewLoginViewController>();
                new GameObject("Input_UserID").AddComponent<UIInput>().label = login.Label_UserID;
                new GameObject("Input_UserNick").AddComponent<UIInput>().label = login.Label_UserNick;
                AccountLogin(login);
            }, With(common, typeof(NewLoginViewController)));
            Scene("Loading", 2, typeof(LoadingViewController));
            Scene("VideoScene", 3, typeof(CustomMediaController));
            // The town's views, one slot per view type: the scene's view controller named after it.
            Scene("Town", 4, delegate
            {
                MiscTown();
                GameViewController[] views = UnityEngine.Object.FindObjectsOfType<GameViewController>();
                UnityEngine.Object.FindObjectOfType<TownMainViewController>().ViewControllers = Enum.GetNames(typeof(TownMainViewController.ViewType))
                    .Where(n => n != "MAX")
                    .Select(n => views.FirstOrDefault(v => string.Equals(v.GetType().Name, n.Replace("BT_", "") + "ViewController", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(v.GetType().Name, n.Replace("BT_", "") + "sViewController", StringComparison.OrdinalIgnoreCase)
                        || ShopViews.Contains(n + "=" + v.GetType().Name)))
                    .ToArray();
                // The friends view's lists: each grid sits in its draggable panel.
                foreach (FriendListView list in UnityEngine.Object.FindObjectsOfType<FriendListView>())
                    list.FriendListGrid.transform.parent = list.DPanel_FriendList.transform;
                // The challenge view's grids (total, hero, battle, town), which it empties before it lists again.
                ChallengeViewController challenges = UnityEngine.Object.FindObjectOfType<ChallengeViewController>();
                challenges.ListGridList.AddRange(new[] { challenges.TotalListGrid, challenges.HeroListGrid, challenges.BattleListGrid, challenges.TownListGrid });
                // The town's menu buttons, which the console can press ("Btn_Setting OnClick"): the settings, the mini-game hall, the build shop
                // (ViewType.Build), the shops, the packages, the quests, the guild, the friends, the presents, the rankings, the missions and the challenges (the item shop's is its building menu's),
                // the enter buttons of the building menus of the storehouse (its items, its upgrade), the guardian, the item production
                // building and the hero buildings (sacrifice, altar, keeper, library, hall of heroes, gem mixing and setting), the battle log,
                // the named target attack, the player's profile, and the views' way back to the town menu: the view they open, sent to InvokeOpenView as the menu's buttons do.
                foreach (TownMainViewController.ViewType view in new[] { TownMainViewController.ViewType.Setting, TownMainViewController.ViewType.MiniGame,
                    TownMainViewController.ViewType.Build, TownMainViewController.ViewType.Shop, TownMainViewController.ViewType.BT_WHOLESALE_SHOP, TownMainViewController.ViewType.EventMenu,
                    TownMainViewController.ViewType.Quest, TownMainViewController.ViewType.BT_Guild, TownMainViewController.ViewType.BT_Friend,
                    TownMainViewController.ViewType.BT_PresentBox, TownMainViewController.ViewType.Ranking,
                    TownMainViewController.ViewType.BT_STOREHOUSE, TownMainViewController.ViewType.BT_WarehouseUpgrade, TownMainViewController.ViewType.BT_GUARDIAN,
                    TownMainViewController.ViewType.BT_ProductItem, TownMainViewController.ViewType.Mission, TownMainViewController.ViewType.Challenge,
                    TownMainViewController.ViewType.TownMenu,
                    TownMainViewController.ViewType.BT_HeroDecomposition, TownMainViewController.ViewType.BT_ALTAR, TownMainViewController.ViewType.BT_Keeper,
                    TownMainViewController.ViewType.BT_LIBRARY, TownMainViewController.ViewType.BT_HALLOFHERO, TownMainViewController.ViewType.BT_GemMix,
                    TownMainViewController.ViewType.BT_GemSetting, TownMainViewController.ViewType.BT_MessageBox, TownMainViewController.ViewType.TargetAttack,
                    TownMainViewController.ViewType.UserMenu })
                    MenuButton("Btn_" + view, view);
                TownScene();
                ShopTown();
                ChatTown();
                ResourcesTown();
                HeroTown();
                AccountTown();
                BattleTown();
                ProfileTown();
            }, With(common, typeof(TownMaster), typeof(NoticeController), typeof(TownMainViewController), typeof(TownMenuViewController), typeof(GamePlayViewController),
                typeof(SceneChangeMaster), typeof(RebuildUIViewController), typeof(BuildController), typeof(ChatController),
                typeof(CashShopViewController), typeof(ItemShopViewController), typeof(FriendsViewController), typeof(ProductSoldierViewController), typeof(BlackSmithViewController),
                typeof(BuilderShopViewController), typeof(CrystalTempleViewController), typeof(StrongholdViewController), typeof(StoreHouseViewController),
                typeof(WarehouseUpgradeViewController), typeof(ProductItemViewController), typeof(StageKeyController),
                typeof(HeroDecompositionViewController), typeof(KeeperViewController), typeof(MemoryBookViewController), typeof(HallOfHeroViewController),
                typeof(GemMixBoardView), typeof(GemSettingViewController), typeof(MessageBoxViewController), typeof(TargetAttackViewController),
                typeof(DefenceBattleViewController), typeof(UserMenuViewController)));
            Scene("FriendTown", 5, With(common, typeof(FriendTownMaster), typeof(FriendTownView), typeof(FriendTownScene)));
            Scene("NewBattle", 6, delegate { BattleScene(); TutorialBattle(); }, With(common, typeof(NewBattleMaster), typeof(NewBattleUI_Base), typeof(NewBattleUI_BattleSetting), typeof(NewBattleUI_InBattle),
                typeof(NewBattleUI_Result), typeof(NewBattleUI_Plunder), typeof(BattleLoadingViewController), typeof(BattleWaitingViewController),
                typeof(BattleReplayUIViewController), typeof(NewBattleUI_SoldierWarnningMsg)));

            Prefab("Network/NetworkClient", typeof(AsyncSocket));
            Prefab("Network/ChatSocket", typeof(ChatSocket));
            Prefab("Network/GuildSocket", typeof(GuildSocket));
            Prefab("Manager/NFreeSDKManager", typeof(NFreeSDKManager));
            Prefab("Prefab/Global/GlobalData", typeof(GlobalData));
            Prefab("Prefab/Global/GameData", typeof(GameData));
            Prefab("Prefab/Global/ObjectManager", root => { TownObjects(root); ObjectManagerContent(root); }, typeof(ObjectManager));
            Prefab("Prefab/Global/EntityMaster", typeof(EntityMaster));
            Prefab("Prefab/Global/NetBattleData", typeof(NetBattleData));
            Prefab("Prefab/Global/MainTutorial", TutorialPrefab, typeof(MainTutorial));
            Prefab("Prefab/Global/DefenceBattle", typeof(DefenceBattleBoard));
            Prefab("Prefab/Global/AdsRewardManager", typeof(AdsRewardManager));
            Prefab("Prefab/Global/AutoMaintenanceSystem", typeof(AutoMaintenanceSystem));
            Prefab("Prefab/Global/ThirdPartyManager", typeof(ThirdPartyManager));
            Prefab("Prefab/Global/OverlapLogin", typeof(OverlapLogin));
            Prefab("Prefab/Global/StageTriggerController", typeof(StageTriggerController));
            Prefab("Prefab/Global/BuilderController", typeof(BuilderController));
            Prefab("Prefab/Global/GlobalBuffManager", typeof(GlobalBuffManager));
            Prefab("Prefab/Global/BuffEffectManager", typeof(BuffEffectManager));
            Prefab("Prefab/Global/ContentsManager", typeof(ContentsManager));
            Prefab("Prefab/Global/TalkBoxManager", typeof(TalkBoxManager));
            Prefab("Prefab/Global/ShieldController", typeof(ShieldControlView));
            Prefab("Prefab/Global/HeroTiredController", typeof(HeroTiredController));

            Prefab("Prefab/GUI/Town/PackagePopupView", typeof(PackagePopupView));
            Prefab("Prefab/GUI/Battle/BattleEmoticon", BattleEmoticon, typeof(BattleEmoticonUIViewController));
            Prefab("Prefab/GUI/ListItem/SearchListItem", typeof(PvPBtnView), typeof(UIButtonMessage));
            Prefab("Prefab/Panel/BattleScene", typeof(BattleScene));
            Prefab("Prefab/Panel/FriendTownScene", typeof(FriendTownScene));
            Prefab("Prefab/Panel/MenuActiveBuff", typeof(MenuActiveBuffView));
            Prefab("Prefab/Panel/MenuAltar", typeof(MenuAltar));
            Prefab("Prefab/Panel/MenuAttendance", typeof(MenuAttendance));
            Prefab("Prefab/Panel/MenuBoobooShop", ShopBooboo, typeof(BoobooShopView));
            Prefab("Prefab/Panel/MenuBuild", TownMenuBuild, typeof(MenuBuild));
            Prefab("Prefab/Panel/MenuCashShop", typeof(MenuCashShop));
            Prefab("Prefab/Panel/MenuCrystalTemple", TemplePanel, typeof(MenuCrystalTemple));
            Prefab("Prefab/Panel/MenuDefenceBattle", typeof(DefenceBatttleUIView));
            Prefab("Prefab/Panel/MenuEventMenu", typeof(EventMenuView));
            // The guild views' text fields (the guild name typed when making one or to find one, the
            // guild board's message) and the board's write button with its sprite.
            Prefab("Prefab/Panel/MenuGuild", root =>
            {
                MenuGuild guild = root.GetComponent<MenuGuild>();
                foreach (UILabel typed in new[] { guild._Guild_MakeMenuView.InputGuildName, guild._Guild_NoGuildMenuView.Label_FindGuildName })
                    typed.gameObject.AddComponent<UIInput>().label = typed;
                guild._Guild_MyMenuView.Input_GuildMsg.label = guild._Guild_MyMenuView.Label_GuildBoardText;
                guild._Guild_MyMenuView.Btn_GuildWriteMsg.target = guild._Guild_MyMenuView.Btn_GuildWriteMsg.gameObject.AddComponent<UISprite>();
                GuildPanel(guild);
            }, typeof(MenuGuild));
            Prefab("Prefab/Panel/MenuHeroDecomposition", typeof(MenuHeroDecomposition));
            // The memory book's tabs, one per book category (HEROBOOK_CATEGORY): each carries its
            // category and sends SelectCategoryTab to the hero list.
            Prefab("Prefab/Panel/MenuMemoryBook", root =>
            {
                MemoryBookHeroMenuView list = root.GetComponent<MemoryBookControlView>()._MemoryBookHeroMenuView;
                for (int i = 0; i < (int)WD_Define.HEROBOOK_CATEGORY.HBC_MAX; i++)
                {
                    GameObject tab = new GameObject("Tab_" + (WD_Define.HEROBOOK_CATEGORY)i);
                    tab.transform.parent = list.transform;
                    tab.AddComponent<ButtonObjectController>().BtnIndex = i;
                    ButtonMessage(tab, list, "SelectCategoryTab");
                }
            }, typeof(MemoryBookControlView));
            // The mission view's grids (day, week, month), which it empties before it lists again.
            Prefab("Prefab/Panel/MenuMisson", root =>
            {
                MenuMission missions = root.GetComponent<MenuMission>();
                missions.ListGridList.AddRange(new[] { missions.DayListGrid, missions.WeekListGrid, missions.MonthListGrid });
            }, typeof(MenuMission));
            Prefab("Prefab/Panel/MenuRanking", RankingPanel, typeof(RankingView));
            Prefab("Prefab/Panel/MenuWholeSaleShop", ShopWholeSale, typeof(MenuWholeSaleShop));
            Prefab("Prefab/Panel/NewBattleResult", typeof(NewBattleUI_Result));
            Prefab("Prefab/Panel/Panel(HeroGuide)", typeof(HeroGuideViewController));

            // The buildings of the sheets (WD_Building BuildingResource: Prefab/Building/<type>/<name>).
            Prefab("Prefab/Building/Main/CityHall", typeof(CityHallBuilding));
            Prefab("Prefab/Building/Resource/GoldMine", ResourceIcon, typeof(CollectBuilding));
            Prefab("Prefab/Building/Product/Barracks", typeof(ProductionSoldierBuilding));
            Prefab("Prefab/Building/Resource/StoreHouse", typeof(StoreHouseBuilding));
            Prefab("Prefab/Building/Defence/Guardian", typeof(BunkerBuilding));
            // The hero result windows' stones, whose effect ends each time they show (ResultEffect).
            Prefab("Prefab/Effect/HeroStone_normal", typeof(HeroStone), typeof(ResultEffect));
            Prefab("Prefab/Effect/HeroStone_special", typeof(HeroStone), typeof(ResultEffect));

            RegisterBattle();
            RegisterTown();
            RegisterMisc();
            RegisterResources();
            RegisterStageMake();
            RegisterHero();
            RegisterAccount();
        }
    }
}
