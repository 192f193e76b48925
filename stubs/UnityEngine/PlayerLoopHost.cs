// Stands in for the Unity engine (UnityEngine.dll): the player loop. The start program's hook into the
// engine: it registers scenes and prefabs, sets the platform and paths, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoopHost
    {
        // ---- settings the start passes ----
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-player", "persistent");
        public static string TemporaryCachePath = Path.Combine(Path.GetTempPath(), "game-player", "cache");
        public static string DataPath = Path.Combine(Path.GetTempPath(), "game-player", "data");
        // Folders read by Resources.Load for text assets (path + .txt/.bytes/...), the first holding
        // the path winning; null for none.
        public static string[] ResourcesPaths;
        public static bool IsDebugBuild;
        // Seconds of game time per frame, and whether frames wait for the wall clock to keep pace.
        public static float FrameStep = 1f / 30f;
        public static bool RealTime;
        // Where Debug.Log writes (null: nowhere); errors and exceptions also go to Errors.
        public static TextWriter Log = Console.Out;
        public static TextWriter Errors = Console.Error;

        // ---- scenes and prefabs ----
        private sealed class Scene
        {
            public string name;
            public int index;
            public Action build;
        }

        private static readonly List<Scene> scenes = new List<Scene>();
        private static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // A scene: the callback creates its objects (new GameObject / AddComponent); Awake and OnEnable run once it returns.
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.name == name || s.index == buildIndex);
            scenes.Add(new Scene { name = name, index = buildIndex, build = build });
        }

        // A scene holding one object per component type, named after the type.
        public static void RegisterScene(string name, int buildIndex, params Type[] componentTypes)
        {
            RegisterScene(name, buildIndex, delegate
            {
                foreach (Type t in componentTypes)
                    new GameObject(t.Name).AddComponent(t);
            });
        }

        // A prefab for Resources.Load(path): the callback fills the prefab's root object (children, components, fields).
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            prefabBuilders[path] = build;
            assets.Remove(path);
        }

        public static void RegisterPrefab(string path, params Type[] componentTypes)
        {
            RegisterPrefab(path, delegate (GameObject root)
            {
                foreach (Type t in componentTypes)
                    root.AddComponent(t);
            });
        }

        // Any other asset (TextAsset, Texture2D, AudioClip, ...) for Resources.Load(path).
        public static void RegisterAsset(string path, Object asset)
        {
            assets[path] = asset;
        }

        internal static int assetMode;
        internal static int suspend;

        internal static Object LoadAsset(string path)
        {
            Object found;
            if (assets.TryGetValue(path, out found) && found)
                return found;
            Action<GameObject> build;
            if (prefabBuilders.TryGetValue(path, out build))
            {
                assetMode++;
                try
                {
                    GameObject root = new GameObject(Path.GetFileName(path));
                    build(root);
                    assets[path] = root;
                    return root;
                }
                finally
                {
                    assetMode--;
                }
            }
            return null;
        }

        // ---- time ----
        internal static int frameCount;
        internal static float time, unscaledTime, fixedTime, deltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        private static DateTime wallStart = DateTime.UtcNow;

        // ---- the scene's objects ----
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        private sealed class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due;
            public float repeat;
        }

        private static readonly List<Timer> timers = new List<Timer>();

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
                objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            objects.Remove(go);
        }

        internal static GameObject[] SceneObjects()
        {
            return objects.ToArray();
        }

        internal static List<Object> FindAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        found.Add(c);
            }
            return found;
        }

        // ---- lifecycle ----
        internal static void Activate(GameObject go)
        {
            if (!go.Live || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                Activate(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            if (c.destroyed)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour)
                    behaviours.Add((MonoBehaviour)c);
                Messages.Call(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && !b.destroyed && b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Messages.Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.activeInHierarchy && !go.dying)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.enabledCalled)
                {
                    c.enabledCalled = false;
                    Messages.Call(c, "OnDisable");
                }
                if (c is MonoBehaviour)
                    StopRoutines(c, null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        internal static void Forget(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null)
            {
                behaviours.Remove(m);
                timers.RemoveAll(t => t.owner == (object)m);
            }
        }

        private static bool Running(MonoBehaviour m)
        {
            return !m.destroyed && m.enabled && m.awoken && m.gameObject.activeInHierarchy && !m.gameObject.isAsset;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            routines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopRoutines(Component owner, string methodName)
        {
            foreach (Coroutine c in routines)
                if (c.owner == (object)owner && (methodName == null || c.methodName == methodName))
                    c.Stop();
        }

        internal static void StopRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in routines)
                if (c.owner == (object)owner && (c.root == routine || c.stack.Contains(routine)))
                    c.Stop();
        }

        private static void ResumeRoutines(Coroutine.Phase phase)
        {
            foreach (Coroutine c in routines.ToArray())
                if (c.Ready(phase))
                    c.Advance();
            routines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, due = PlayerLoopHost.time + time, repeat = repeat });
        }

        internal static void Schedule(float delay, Action action)
        {
            timers.Add(new Timer { action = action, due = time + delay, repeat = -1f });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return timers.Exists(t => t.owner == (object)owner && t.method == method);
        }

        private static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.due > time || !timers.Contains(t))
                    continue;
                if (t.repeat > 0f)
                    t.due += t.repeat;
                else
                    timers.Remove(t);
                if (t.action != null)
                    t.action();
                else if (!t.owner.destroyed)
                {
                    if (!Messages.Has(t.owner, t.method))
                        Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                    else
                        Messages.Send(t.owner, t.method, null);
                }
            }
        }

        // ---- scenes ----
        internal static string loadedLevelName = "";
        internal static int loadedLevel = -1;
        internal static bool isLoadingLevel;
        private static Scene pendingScene;
        private static AsyncOperation pendingOperation;

        private static Scene FindScene(string name, int index)
        {
            foreach (Scene s in scenes)
                if (name != null ? s.name == name : s.index == index)
                    return s;
            Debug.LogError("Level '" + (name ?? "") + "' (" + index + ") couldn't be loaded because it has not been added to the build settings.");
            return null;
        }

        // Application.LoadLevel / LoadLevelAsync: the load happens at the end of the current frame.
        internal static AsyncOperation RequestLoad(string name, int index)
        {
            Scene s = FindScene(name, index);
            AsyncOperation op = new AsyncOperation();
            if (s == null)
            {
                op.isDone = true;
                op.progress = 1f;
                return op;
            }
            if (pendingOperation != null)
            {
                pendingOperation.isDone = true;
                pendingOperation.progress = 1f;
            }
            pendingScene = s;
            pendingOperation = op;
            isLoadingLevel = true;
            return op;
        }

        // Loads a scene at once (the start boots with it).
        public static void LoadScene(string name)
        {
            Scene s = FindScene(name, -1);
            if (s != null)
                DoLoad(s, false);
        }

        public static void LoadScene(int buildIndex)
        {
            Scene s = FindScene(null, buildIndex);
            if (s != null)
                DoLoad(s, false);
        }

        // OnLevelWasLoaded goes out after loads the game asked for, not after the first scene.
        private static void DoLoad(Scene s, bool notify)
        {
            isLoadingLevel = true;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.transform.parent == null && !go.keepOnLoad)
                    go.DestroyNow();
            loadedLevelName = s.name;
            loadedLevel = s.index;
            suspend++;
            try
            {
                s.build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                suspend--;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.transform.parent == null)
                    Activate(go);
            isLoadingLevel = false;
            if (!notify)
                return;
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (!m.destroyed && m.gameObject.activeInHierarchy)
                    Messages.Send(m, "OnLevelWasLoaded", s.index);
        }

        // ---- the frame ----
        private static bool stopRequested;
        internal static bool quitRequested;

        public static bool Stopped { get { return stopRequested || quitRequested; } }

        public static void Stop()
        {
            stopRequested = true;
        }

        // Runs one frame: Start, FixedUpdate, Update, Invoke timers and coroutines, LateUpdate, end of frame, Destroy, level load.
        public static void Step()
        {
            frameCount++;
            float step = FrameStep;
            if (RealTime)
            {
                double behind = unscaledTime + step - (DateTime.UtcNow - wallStart).TotalSeconds;
                if (behind > 0)
                    Thread.Sleep(TimeSpan.FromSeconds(behind));
            }
            unscaledTime += step;
            // Each frame advances by the fixed FrameStep scaled by timeScale, whatever the wall
            // clock did. Unity measures deltaTime from real time and caps it at
            // Time.maximumDeltaTime, which also limits the FixedUpdate catch-up loop below. Here,
            // a large FrameStep runs every owed fixed step.
            deltaTime = step * timeScale;
            time += deltaTime;

            // A script destroyed before its first frame (e.g. in an Awake of the scene's load) never starts.
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (!m.started && Running(m) && !m.destroyPending && !m.gameObject.destroyPending)
                {
                    m.started = true;
                    Messages.Call(m, "Start");
                }

            while (fixedTime + fixedDeltaTime <= time && fixedDeltaTime > 0f)
            {
                fixedTime += fixedDeltaTime;
                CallAll("FixedUpdate");
                ResumeRoutines(Coroutine.Phase.Fixed);
            }

            CallAll("Update");
            RunTimers();
            ResumeRoutines(Coroutine.Phase.Update);
            CallAll("LateUpdate");
            // Nothing is rendered in this stub, so WaitForEndOfFrame resumes right after
            // LateUpdate. In Unity it resumes only after the frame has been rendered.
            ResumeRoutines(Coroutine.Phase.EndOfFrame);
            DestroyPending();
            Input.keysUp.Clear();

            if (pendingScene != null)
            {
                Scene s = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                DoLoad(s, true);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (m.started && Messages.Has(m, message) && Running(m))
                    Messages.Call(m, message);
        }

        private static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    o.destroyPending = false;
                    if (!o.destroyed)
                        o.DestroyNow();
                }
            }
        }

        // Input from the next frame on: the button is held (Input.GetButton) until released.
        public static void HoldButton(string buttonName, bool held)
        {
            if (held)
                Input.buttons.Add(buttonName);
            else
                Input.buttons.Remove(buttonName);
        }

        // The player is closing: OnApplicationQuit to every script.
        public static void Quit()
        {
            // Only OnApplicationQuit is sent, and every object stays alive. Unity's quit also
            // disables and destroys all objects, which sends OnDisable and OnDestroy.
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (!m.destroyed)
                    Messages.Send(m, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        // The app goes to / comes back from the background: OnApplicationPause(bool).
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour m in behaviours.ToArray())
                if (!m.destroyed && m.gameObject.activeInHierarchy)
                    Messages.Send(m, "OnApplicationPause", paused);
        }

        // Drops every object, routine, timer, scene and prefab and sets the clock back (between test runs).
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && (object)go.transform.parent == null)
                    go.DestroyNow();
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            scenes.Clear();
            prefabBuilders.Clear();
            assets.Clear();
            pendingScene = null;
            pendingOperation = null;
            stopRequested = quitRequested = false;
            frameCount = 0;
            time = unscaledTime = fixedTime = deltaTime = 0f;
            timeScale = 1f;
            loadedLevelName = "";
            loadedLevel = -1;
            wallStart = DateTime.UtcNow;
        }
    }
}
