// Stands in for the Unity engine (UnityEngine.dll): GameObject, the holder of a Transform and components,
// with the active state that follows the hierarchy and name-based messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool keepOnLoad;
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool dying;
        [NonSerialized] private bool active = true;
        [NonSerialized] private Transform trans;
        /// <summary>
        /// Any int is stored in this stub, whereas Unity accepts only layers 0 to 31 and logs an
        /// error for any other value.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string can be stored in this stub. In Unity, setting a tag that is not defined in
        /// the tag settings throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = PlayerLoopHost.assetMode > 0;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            PlayerLoopHost.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = trans; (object)t != null; t = t.parentTransform)
                    if (!t.go.active)
                        return false;
                return !destroyed;
            }
        }

        // Scene objects get their lifecycle messages; prefabs (assets) and objects built while a scene is
        // loading wait until they are instantiated / the scene is complete.
        internal bool Live { get { return !isAsset && PlayerLoopHost.suspend == 0; } }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (!Live)
                return;
            if (!wasActive && activeInHierarchy)
                PlayerLoopHost.Activate(this);
            else if (wasActive && !activeInHierarchy)
                PlayerLoopHost.Deactivate(this);
        }

        internal void SetActiveFlag(bool value)
        {
            active = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.FillSerialized(c, 0);
            c.go = this;
            components.Add(c);
            foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                RequireComponentAttribute r = (RequireComponentAttribute)a;
                foreach (Type need in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null)
                        AddComponent(need);
            }
            if (Live && activeInHierarchy)
                PlayerLoopHost.Activate(c);
            return c;
        }

        // Unity 4 form: the component's class by name.
        public Component AddComponent(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(className);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                    return AddComponent(t);
            }
            Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed)
                    return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T && !c.destroyed)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(trans, includeInactive, list);
            return list.ToArray();
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.go.activeInHierarchy)
                return;
            foreach (Component c in t.go.components)
                if (c is T && !c.destroyed)
                    list.Add((T)(object)c);
            foreach (Transform child in t.children.ToArray())
                CollectInChildren(child, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; (object)t != null; t = t.parentTransform)
            {
                if (!t.go.activeInHierarchy)
                    continue;
                T c = t.go.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                    received |= Messages.Send(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>())
                received |= Messages.Send(m, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in PlayerLoopHost.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (name.IndexOf('/') < 0)
                {
                    if (go.name == name)
                        return go;
                }
                else if ((object)go.transform.parentTransform == null)
                {
                    string path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if (path.Substring(0, slash) == go.name)
                    {
                        Transform t = go.transform.Find(path.Substring(slash + 1));
                        if ((object)t != null && t.gameObject.activeInHierarchy)
                            return t.gameObject;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined finds no match and gives null in this stub, and
        /// FindGameObjectsWithTag gives an empty array. Unity throws for such a tag in both
        /// methods.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoopHost.SceneObjects())
                if (go.activeInHierarchy && go.tag == tag)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in PlayerLoopHost.SceneObjects())
                if (go.activeInHierarchy && go.tag == tag)
                    list.Add(go);
            return list.ToArray();
        }

        // Legacy shortcut properties (Unity 4).
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        internal override void DestroyNow()
        {
            if (destroyed || dying)
                return;
            dying = true;
            foreach (Transform child in trans.children.ToArray())
                child.go.DestroyNow();
            if (Live && activeInHierarchy)
                PlayerLoopHost.Deactivate(this);
            foreach (Component c in components.ToArray())
                c.DestroyNow();
            if ((object)trans.parentTransform != null)
                trans.parentTransform.children.Remove(trans);
            trans.parentTransform = null;
            base.DestroyNow();
            PlayerLoopHost.Unregister(this);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
