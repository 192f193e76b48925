// Stands in for the Unity engine (UnityEngine.dll): Debug, Time, Application, PlayerPrefs, Resources,
// Screen, Input and the enums that go with them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return PlayerLoopHost.IsDebugBuild; } }

        public static void Log(object message) { Write(PlayerLoopHost.Log, message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write(PlayerLoopHost.Log, "Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(PlayerLoopHost.Errors, "Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Write(PlayerLoopHost.Errors, exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }

        /// <summary>
        /// The body is empty in this stub, so a false condition is never reported, unlike Unity,
        /// which logs an assertion failure when UNITY_ASSERTIONS is defined.
        /// </summary>
        [Conditional("UNITY_ASSERTIONS")]
        public static void Assert(bool condition) { }

        private static void Write(System.IO.TextWriter writer, object message)
        {
            if (writer != null)
                writer.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    public static class Time
    {
        public static float time { get { return PlayerLoopHost.time; } }
        public static float deltaTime { get { return PlayerLoopHost.deltaTime; } }
        public static float unscaledTime { get { return PlayerLoopHost.unscaledTime; } }
        /// <summary>
        /// This stub returns the same value as unscaledTime, unlike Unity, where
        /// realtimeSinceStartup keeps advancing during a frame rather than holding the frame's
        /// start time.
        /// </summary>
        public static float realtimeSinceStartup { get { return PlayerLoopHost.unscaledTime; } }
        public static int frameCount { get { return PlayerLoopHost.frameCount; } }

        public static float timeScale
        {
            get { return PlayerLoopHost.timeScale; }
            set { PlayerLoopHost.timeScale = value; }
        }

        public static float fixedDeltaTime
        {
            get { return PlayerLoopHost.fixedDeltaTime; }
            set { PlayerLoopHost.fixedDeltaTime = value; }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return PlayerLoopHost.Platform; } }
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static string persistentDataPath { get { return PlayerLoopHost.PersistentDataPath; } }
        public static string temporaryCachePath { get { return PlayerLoopHost.TemporaryCachePath; } }
        public static string dataPath { get { return PlayerLoopHost.DataPath; } }
        public static string loadedLevelName { get { return PlayerLoopHost.loadedLevelName; } }
        public static int loadedLevel { get { return PlayerLoopHost.loadedLevel; } }
        public static bool isLoadingLevel { get { return PlayerLoopHost.isLoadingLevel; } }
        /// <summary>
        /// This is a fixed value in this stub, unlike Unity, which reports the device's actual
        /// network state, including NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void LoadLevel(string name) { PlayerLoopHost.RequestLoad(name, -1); }
        public static void LoadLevel(int index) { PlayerLoopHost.RequestLoad(null, index); }
        public static AsyncOperation LoadLevelAsync(string name) { return PlayerLoopHost.RequestLoad(name, -1); }
        public static AsyncOperation LoadLevelAsync(int index) { return PlayerLoopHost.RequestLoad(null, index); }

        public static void Quit()
        {
            PlayerLoopHost.quitRequested = true;
        }

        // There is no browser in the player: the address is only logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    // Kept as "key\ttype\tvalue" lines in a file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    values = new Dictionary<string, object>();
                    loadedFrom = FilePath;
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                                continue;
                            string key = Unescape(parts[0]), text = Unescape(parts[2]);
                            if (parts[1] == "i")
                                values[key] = int.Parse(text);
                            else if (parts[1] == "f")
                                values[key] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                            else
                                values[key] = text;
                        }
                }
                return values;
            }
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every Set writes the whole file at once in this stub, unlike Unity, which keeps
            // changes in memory until Save is called or the application quits.
            Save();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            if (values == null)
                return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            File.WriteAllText(loadedFrom, sb.ToString(), Encoding.UTF8);
        }
    }

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A prefab or asset the start registered for the path, else a text asset from PlayerLoopHost.ResourcesPaths.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = PlayerLoopHost.LoadAsset(path);
            for (int i = 0; (object)asset == null && PlayerLoopHost.ResourcesPaths != null && i < PlayerLoopHost.ResourcesPaths.Length; i++)
                foreach (string ext in TextExtensions)
                {
                    string file = Path.Combine(PlayerLoopHost.ResourcesPaths[i], path + ext);
                    if (File.Exists(file))
                    {
                        asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                        PlayerLoopHost.RegisterAsset(path, asset);
                        break;
                    }
                }
            if ((object)asset == null || systemTypeInstance.IsInstanceOfType(asset))
                return asset;
            GameObject go = asset as GameObject;
            if ((object)go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return go.GetComponent(systemTypeInstance);
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // In this stub the operation is already done and frees nothing, unlike Unity, which
            // unloads unreferenced assets over the following frames.
            return new AsyncOperation { isDone = true, progress = 1f };
        }

        /// <summary>
        /// The body is empty in this stub, so the asset stays loaded, unlike Unity, which frees the
        /// asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields in this stub, unlike Unity, where they are read-only
        /// properties that report the actual screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        /// <summary>
        /// Nothing reads this value in this stub, so it never changes how the device sleeps, unlike
        /// in Unity.
        /// </summary>
        public static int sleepTimeout;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Delete = 127,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Insert = 277,
        F9 = 290,
        F10 = 291,
        Q = 113
    }

    // No keyboard or touch screen: the start may set the mouse position and release keys for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();

        /// <summary>
        /// This is always 0 in this stub, unlike Unity, which reports the number of touches on the
        /// screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
