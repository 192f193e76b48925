// The console start: does the Unity player's part for the game. It hosts the stand-in game and patch
// servers on this machine, registers each scene the code loads and each prefab it loads with
// Resources.Load with the game's components they hold (inspector values from settings.json,
// references to other objects as blank placeholders), loads scene 0, moves on to NewLogin as the
// Splash scene's content did, and runs the player loop.
// Console lines: "<object> <method> [arg]" sends the method to the object as a tapped button's
// UIButtonMessage would (the argument: the object so named, else the text; none: the object
// itself); "objects" lists the live objects and their components; "quit" stops.
// usage: Start [--frames N] [--realtime] [--settings FILE] [--data DIR]
//   without --frames it runs in real time until "quit"; with it, N frames as fast as they go.
using System;
using System.Collections.Concurrent;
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
    public static class Program
    {
        public static GameServer.GameServer Server;
        public static GameServer.PatchServer Patch;
        private static JsonData sComponents;
        private static string sBuilt;

        public static int Main(string[] args)
        {
            int frames = 0;
            string settings = Path.Combine(AppContext.BaseDirectory, "settings.json"), data = null;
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
            }
            if (frames == 0)
                PlayerLoopHost.RealTime = true;

            Boot(settings, data);
            ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
            new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Enqueue(line); }) { IsBackground = true }.Start();
            int ran = 0;
            while (!PlayerLoopHost.Stopped && (frames <= 0 || ran < frames))
            {
                string line;
                while (lines.TryDequeue(out line))
                    Command(line);
                PlayerLoopHost.Step();
                ran++;
            }
            PlayerLoopHost.Quit();
            Console.WriteLine("Ran " + ran + " frames (" + Time.time.ToString("F1") + " s of game time), scene '" + Application.loadedLevelName + "'.");
            Server.Stop();
            Patch.Stop();
            Directory.Delete(sBuilt, true);
            return 0;
        }

        // Starts the stand-in servers, registers the scenes and prefabs, loads Splash and asks for NewLogin.
        public static void Boot(string settingsFile, string dataDir)
        {
            JsonData settings = JsonMapper.ToObject(File.ReadAllText(settingsFile));
            PlayerLoopHost.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), (string)settings["Platform"]);
            string data = dataDir ?? (string)settings["PersistentDataPath"];
            if (data.Length > 0)
                PlayerLoopHost.PersistentDataPath = Path.GetFullPath(data);
            Directory.CreateDirectory(PlayerLoopHost.PersistentDataPath);
            Directory.CreateDirectory(PlayerLoopHost.TemporaryCachePath);
            sComponents = settings["components"];

            // The publisher SDK's Android plugin, installed with the player: its Java class answers
            // through the SDK stand-in.
            SolriTroUnityPlayerActivity.Register();

            // The tables are exported from the sheets to where the patch step downloads them; the
            // login tables the code reads from Resources come from the same folder.
            string content = Path.Combine(AppContext.BaseDirectory, "PatchServer");
            string built = sBuilt = Directory.CreateTempSubdirectory("game-patch").FullName;
            string tables = Path.Combine(built, (string)settings["TableFolder"]);
            TableExport.Export(Path.Combine(content, "Sheets"), tables);
            PlayerLoopHost.ResourcesPath = Path.GetDirectoryName(tables);

            Server = new GameServer.GameServer(Path.Combine(AppContext.BaseDirectory, "account.json"));
            Server.Start(FreePort((int)settings["GameServerPort"]));
            Patch = new GameServer.PatchServer(built, content) { GamePort = Server.Port };
            Patch.Start(FreePort((int)settings["PatchServerPort"]));
            sComponents["PatchManager"]["PatchURL"] = Patch.Url;
            sComponents["AsyncSocketBase"]["mServerPort"] = Server.Port;

            RegisterScenes();
            PlayerLoopHost.LoadScene(0);
            PlayerLoopHost.Step();
            Application.LoadLevel("NewLogin");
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
            if (words[0] == "objects")
            {
                foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                    Console.WriteLine(PathOf(go.transform) + " [" + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)) + "]");
                return;
            }
            GameObject target = GameObject.Find(words[0]);
            if (target == null || words.Length < 2)
            {
                Console.WriteLine(target == null ? "no live object '" + words[0] + "' (try: objects)" : "usage: <object> <method> [arg] | objects | quit");
                return;
            }
            object arg = target;
            if (words.Length > 2)
                arg = (object)GameObject.Find(words[2]) ?? words[2];
            target.SendMessage(words[1], arg, SendMessageOptions.RequireReceiver);
        }

        private static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        // Adds components as a scene or prefab holds them: their inspector values from the settings,
        // then each reference to another object that the scene would have wired: a component of the
        // game already there (in this scene, else a live one), else a blank placeholder object
        // (a child named after the field) holding the referenced component.
        private static void Add(Func<Type, GameObject> holder, Type[] types)
        {
            System.Collections.Generic.List<Component> added = new System.Collections.Generic.List<Component>();
            foreach (Type type in types)
            {
                Component c = holder(type).AddComponent(type);
                for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                    if (sComponents.Keys.Contains(t.Name))
                        GameServer.GameServer.Fill(c, sComponents[t.Name]);
                added.Add(c);
            }
            for (int i = 0; i < added.Count; i++)
            {
                Component c = added[i];
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeFieldAttribute), false);
                    Type type = f.FieldType;
                    if (!serialized || type.IsAbstract || !(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component))) || f.GetValue(c) as UnityEngine.Object != null)
                        continue;
                    bool game = type.Assembly == typeof(ReaL.Protocol).Assembly;
                    Component found = game ? (added.Find(a => type.IsInstanceOfType(a)) ?? UnityEngine.Object.FindObjectOfType(type) as Component) : null;
                    if (found != null)
                    {
                        f.SetValue(c, found);
                        continue;
                    }
                    GameObject placeholder = new GameObject(f.Name);
                    placeholder.transform.parent = c.transform;
                    if (type == typeof(GameObject))
                        f.SetValue(c, placeholder);
                    else if (type == typeof(Transform))
                        f.SetValue(c, placeholder.transform);
                    else
                    {
                        Component made = placeholder.AddComponent(type);
                        f.SetValue(c, made);
                        if (game)
                            added.Add(made);
                    }
                }
            }
        }

        private static void Scene(string name, int index, params Type[] types)
        {
            PlayerLoopHost.RegisterScene(name, index, delegate
            {
                new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                Add(t => new GameObject(t.Name), types);
            });
        }

        private static void Prefab(string path, params Type[] types)
        {
            PlayerLoopHost.RegisterPrefab(path, root => Add(t => root, types));
        }

        // The scenes the code loads and the prefabs it loads with Resources.Load, with the game's components.
        private static void RegisterScenes()
        {
            Scene("Splash", 0);
        }
    }
}
