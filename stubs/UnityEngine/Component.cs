// Stands in for the Unity engine (UnityEngine.dll): Component, Behaviour and MonoBehaviour, with the
// lifecycle state the player loop drives, coroutines and Invoke by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Component, Behaviour and MonoBehaviour pass lookups and messages on to the owning
    /// GameObject. They send OnEnable, OnDisable and OnDestroy according to the awoken and
    /// enabledCalled flags, and they hand coroutines and timed invokes to PlayerLoopHost, which
    /// runs them.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool enabledCalled;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }

        // Legacy shortcut properties (Unity 4).
        public Animation animation { get { return go.animation; } }
        public Collider collider { get { return go.collider; } }
        public Camera camera { get { return go.camera; } }
        public Renderer renderer { get { return go.renderer; } }
        public AudioSource audio { get { return go.audio; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (this is Transform && !go.dying)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (enabledCalled)
            {
                enabledCalled = false;
                Messages.Call(this, "OnDisable");
            }
            PlayerLoopHost.StopRoutines(this, null);
            PlayerLoopHost.Forget(this);
            if (awoken && !(go.isAsset))
                Messages.Call(this, "OnDestroy");
            go.components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (destroyed || !go.Live || !go.activeInHierarchy || !awoken)
                    return;
                if (value && !enabledCalled)
                {
                    enabledCalled = true;
                    Messages.Call(this, "OnEnable");
                }
                else if (!value && enabledCalled)
                {
                    enabledCalled = false;
                    Messages.Call(this, "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoopHost.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Messages.Invoke(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return PlayerLoopHost.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            PlayerLoopHost.StopRoutines(this, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoopHost.StopRoutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopAllCoroutines()
        {
            PlayerLoopHost.StopRoutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoopHost.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoopHost.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            PlayerLoopHost.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoopHost.CancelInvokes(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoopHost.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
