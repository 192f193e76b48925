// Stands in for the Unity engine (UnityEngine.dll): the built-in components (camera, animation, audio,
// renderers, colliders, physics) as state holders; nothing is drawn, played or simulated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The built-in components mostly just hold their fields. Animation and AudioSource work out
    /// whether they are playing by comparing Time.time with when Play was called. Camera projects
    /// points from its transform and the screen size, and Physics tests rays against the world
    /// boxes of colliders.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public int cullingMask = -1;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in PlayerLoopHost.FindAll(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.CompareTag("MainCamera"))
                        return c;
                }
                return null;
            }
        }

        public bool isOrthoGraphic
        {
            get { return orthographic; }
            set { orthographic = value; }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        private float Aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

        // Half the view's height at distance 1 (perspective) or the world half-height (orthographic).
        private float HalfHeight(float distance)
        {
            return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = local.z;
            float half = HalfHeight(orthographic ? 1f : Math.Max(Math.Abs(depth), 1e-6f));
            return new Vector3(0.5f + local.x / (half * Aspect) * 0.5f, 0.5f + local.y / half * 0.5f, depth);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float depth = position.z;
            float half = HalfHeight(orthographic ? 1f : depth);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * half * Aspect, (position.y - 0.5f) * 2f * half, depth);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect r = pixelRect;
            return ViewportPointToRay(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
                return new Ray(near, transform.forward);
            return new Ray(transform.position, near - transform.position);
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public sealed class AnimationState
    {
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode;
        internal bool playing;

        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    // Legacy animation: clips by name, with play state advanced by the player loop's time.
    public sealed class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        private readonly List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states)
                    if (s.clip.name == name)
                        return s;
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            states.Add(new AnimationState { clip = clip, wrapMode = clip.wrapMode });
            if ((object)this.clip == null)
                this.clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s == null ? null : s.clip;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states)
                    if (IsPlaying(s))
                        return true;
                return false;
            }
        }

        private bool IsPlaying(AnimationState s)
        {
            if (!s.playing)
                return false;
            WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever)
                return true;
            return (Time.time - startTime) * s.speed < s.length;
        }

        private float startTime;

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && IsPlaying(s);
        }

        public bool Play()
        {
            return (object)clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
                return false;
            foreach (AnimationState other in states)
                other.playing = false;
            s.playing = true;
            s.time = 0f;
            startTime = Time.time;
            return true;
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation, PlayMode mode)
        {
            return Play(animation);
        }

        /// <summary>
        /// CrossFade starts the clip at once with no blend and ignores fadeLength, while Unity
        /// fades between the clips.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        /// <summary>
        /// This plays the clip right away and returns its existing state, while Unity waits for the
        /// current clip to finish first.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation) { Play(animation); return this[animation]; }

        public void Stop()
        {
            foreach (AnimationState s in states)
                s.playing = false;
        }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null)
                s.playing = false;
        }

        public void Rewind()
        {
            foreach (AnimationState s in states)
                s.time = 0f;
            startTime = Time.time;
        }

        /// <summary>
        /// Every state is rewound here, not only the named one as in Unity.
        /// </summary>
        public void Rewind(string name)
        {
            Rewind();
        }

        /// <summary>
        /// This does nothing here, while Unity applies the current animation state to the object.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToArray().GetEnumerator();
        }
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public float normalizedTime;
    }

    public sealed class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private string current;

        public void Play(string stateName)
        {
            current = stateName;
        }

        public void Play(string stateName, int layer)
        {
            current = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            current = stateName;
        }

        // States are known here by name only; a hash leaves the current state as it is.
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // normalizedTime is always 0, layerIndex is ignored, and the hash is
            // string.GetHashCode of the last name passed to Play, while Unity hashes state names
            // with Animator.StringToHash.
            return new AnimatorStateInfo { nameHash = current == null ? 0 : current.GetHashCode() };
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        private float playedAt = -1f;

        public bool isPlaying { get { return playedAt >= 0f && (loop || ((object)clip != null && Time.time - playedAt < clip.length)); } }

        public void Play() { playedAt = Time.time; }
        public void Stop() { playedAt = -1f; }
        /// <summary>
        /// No sound is played and isPlaying does not change, while Unity plays the clip once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material[] mats = new Material[0];
        private bool instanced;

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { mats = new Material[] { value }; instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); instanced = false; }
        }

        // The renderer's own copies of its materials, made on first use.
        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { mats = new Material[] { value }; instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    for (int i = 0; i < mats.Length; i++)
                        if (mats[i])
                            mats[i] = new Material(mats[i]);
                    instanced = true;
                }
                return (Material[])mats.Clone();
            }
            set { mats = (Material[])value.Clone(); instanced = true; }
        }

        /// <summary>
        /// The box always has zero size at the transform's position, while Unity gives the world
        /// bounds of what is rendered.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position)
        {
            // An index past the end grows the array here, while Unity reports the index as out of
            // bounds and does not grow it.
            if (index >= positions.Length)
                Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get
            {
                // The shared mesh itself is returned (a new one only when none is set), while
                // Unity gives the filter its own copy on first access.
                if ((object)sharedMesh == null)
                    sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Bounds bounds;

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = vertices[0], max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
                for (int k = 0; k < 3; k++)
                    n[triangles[i + k]] += face;
            }
            for (int i = 0; i < n.Length; i++)
                n[i] = n[i].normalized;
            normals = n;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World-space box this collider covers.
        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Bounds bounds { get { return WorldBounds; } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Physics.Hit(this, ray, distance, out hitInfo);
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, Abs(transform.lossyScale))); }
        }

        private static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        /// <summary>
        /// The sphere is handled as its bounding cube, so a ray passing near a corner hits here
        /// where Unity's sphere test would miss.
        /// </summary>
        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    // Rays against the enabled colliders' world boxes (no rotation of boxes, no simulation).
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        internal static bool Hit(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = c.WorldBounds;
            Vector3 min = b.min, max = b.max, o = ray.origin, d = ray.direction;
            // Because tMin starts at 0, a ray that starts inside a box hits at distance 0, while
            // Unity raycasts skip colliders that contain the ray's origin.
            float tMin = 0f, tMax = maxDistance;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-8f)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis])
                        return false;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tMin = Math.Max(tMin, t1);
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax)
                    return false;
            }
            hit.point = ray.GetPoint(tMin);
            hit.distance = tMin;
            hit.collider = c;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Object o in PlayerLoopHost.FindAll(typeof(Collider)))
            {
                Collider c = (Collider)o;
                RaycastHit hit;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Hit(c, ray, distance, out hit))
                    hits.Add(hit);
            }
            // Hits come back sorted nearest first, while Unity leaves the order of RaycastAll
            // results undefined.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance) { RaycastHit h; return Raycast(ray, out h, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return Raycast(new Ray(origin, direction), distance, layerMask); }
    }
}
