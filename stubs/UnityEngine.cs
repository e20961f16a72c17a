// Stand-in for the parts of Unity's UnityEngine namespace that Sprint Ball's scripts call.
// It is not Unity's code: it is written from the scripts' calls, small but working, so that the
// game runs without Unity. Engine, at the end, is this stand-in's own: the host registers the
// scenes with it and runs the frames, as Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        internal Vector3 min => center - extents;
        internal Vector3 max => center + extents;
        internal bool Contains(Vector3 p) => p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        internal bool Intersects(Bounds o) => min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        internal float distance;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode { Escape }

    public class Object
    {
        private string objectName = "";
        internal bool isDestroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool destroyed => isDestroyed;

        // As in Unity: "name (type)", which Balls uses for its PlayerPrefs keys.
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Only GameObjects can be copied here, since a component is cast to GameObject and fails.
        /// Unity instead copies a component's whole object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        // new GameObject(name, typeof(RectTransform)) makes a UI object, as in Unity.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            // No OnEnable or OnDisable message is sent here, unlike Unity.
            if (value)
                Engine.Wake(this);
            else
                Engine.StopCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Engine.Wake(this);
            return component;
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Searches by exact name and takes the first active object made. Unity also reads a slash
        /// as a hierarchy path, which this does not.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        // A copy of this object, its components and its children, put into the loaded scene.
        internal GameObject Clone(Transform parent)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.components = new List<Component>();
            if (parent is null)
                copy.name = name + "(Clone)";
            foreach (var component in components)
            {
                // Components are shallow copies, so a copied script's fields still point at the
                // prefab's original objects. Unity instead redirects references inside the copied
                // hierarchy to the copies.
                var c = copy.Attach(component.Copy());
                if (c is Transform t)
                {
                    copy.transform = t;
                    t.children = new List<Transform>();
                    t.parent = null;
                    t.SetParent(parent);
                }
                if (c is MonoBehaviour m)
                    m.awoken = m.started = false;
            }
            Engine.objects.Add(copy);
            foreach (var child in transform.children)
                child.gameObject.Clone(copy.transform);
            if (parent is null)
                Engine.Wake(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool destroyed => gameObject.isDestroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        private Vector3 localPosition;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }

        public Vector3 position
        {
            // Only the parent's position is added; parent rotation and scale are ignored, unlike
            // in Unity.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Only adds to eulerAngles, which positions and collider bounds here ignore. Unity
        /// actually turns the object, moving its children and colliders.
        /// </summary>
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Canvas : Behaviour { }

    public class Texture : Object
    {
        // A blank placeholder: only its name, which is what it would show.
        public Texture(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        public string trigger;
        /// <summary>
        /// Only records the last trigger name; no animation plays, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) => trigger = name;
        public bool isInitialized => gameObject.activeInHierarchy;
    }

    public class AudioClip : Object
    {
        // A blank placeholder: only its name.
        public AudioClip(string name) { this.name = name; }
    }

    // No speaker here: a sound that starts is printed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying never goes back to false, unlike Unity, where it does when the clip ends.
            isPlaying = true;
            Console.WriteLine("Sound: " + clip?.name + " plays");
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool useGravity = true;
        private bool kinematic;
        internal Vector3 force;
        internal HashSet<Collider> triggers = new HashSet<Collider>();

        // As in Unity, a body made kinematic stops.
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; if (value) velocity = Vector3.zero; }
        }

        public void AddForce(Vector3 force) => this.force += force;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// These bounds ignore rotation and scale, unlike Unity's collider bounds.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.position + center, Vector3.one * (2 * radius));
    }

    // Plain physics: bodies fall, are pushed and slowed by drag, rest on the top of solid colliders,
    // and get OnTriggerEnter/OnTriggerExit when their collider starts or stops overlapping a trigger.
    public static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Cast(origin, direction, maxDistance, out _);
        public static bool Raycast(Ray ray, out RaycastHit hit) => Cast(ray.origin, ray.direction, float.PositiveInfinity, out hit);

        // The nearest solid collider on the ray (this project's queries do not hit triggers); as in
        // Unity, one that the ray starts inside is not hit.
        private static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                Bounds b = c.bounds;
                float near = 0, far = maxDistance;
                if (!c.isTrigger && !b.Contains(origin) && Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far)
                    && Slab(origin.z, direction.z, b.min.z, b.max.z, ref near, ref far) && near < hit.distance)
                    hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        internal static void Step(float dt)
        {
            var colliders = Object.FindObjectsOfType<Collider>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                var own = body.GetComponent<Collider>();
                if (!body.isKinematic)
                {
                    Vector3 v = (body.velocity + (body.force + (body.useGravity ? gravity : Vector3.zero)) * dt) * Math.Max(0, 1 - body.drag * dt);
                    float bottom = own.bounds.min.y;
                    body.transform.position += v * dt;
                    foreach (var c in colliders)
                    {
                        Bounds b = c.bounds, mine = own.bounds;
                        Vector3 p = body.transform.position;
                        // A body lands only on the top face of a solid collider under its centre,
                        // and only if its bottom was no more than 0.01 below that face before the
                        // move. There is no side or underside collision, unlike Unity's solver.
                        if (!c.isTrigger && c != own && p.x >= b.min.x && p.x <= b.max.x && p.z >= b.min.z && p.z <= b.max.z
                            && mine.min.y < b.max.y && bottom >= b.max.y - 0.01f)
                        {
                            body.transform.position = p + new Vector3(0, b.max.y - mine.min.y, 0);
                            v.y = Math.Max(v.y, 0);
                        }
                    }
                    body.velocity = v;
                }
                body.force = Vector3.zero;
                var overlapping = colliders.Where(c => c.isTrigger && c != own && c.bounds.Intersects(own.bounds)).ToList();
                foreach (var c in body.triggers.Where(c => !overlapping.Contains(c)).ToList())
                {
                    body.triggers.Remove(c);
                    if (c.gameObject.activeInHierarchy)
                        Touched(body, c, "OnTriggerExit");
                }
                foreach (var c in overlapping.Where(c => body.triggers.Add(c)).ToList())
                    Touched(body, c, "OnTriggerEnter");
            }
        }

        private static void Touched(Rigidbody body, Collider trigger, string message)
        {
            Engine.SendToObject(body.gameObject, message, trigger);
            Engine.SendToObject(trigger.gameObject, message, body.GetComponent<Collider>());
        }
    }

    // Google Play Games stand-in behind Unity's Social API: no account or server here, so each call
    // is printed and answers that it did not succeed.
    public static class Social
    {
        private class LocalUser : ILocalUser
        {
            public bool authenticated => false;

            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("Google Play Games: sign-in asked; no account here");
                callback(false);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI() => Console.WriteLine("Google Play Games: leaderboard asked; no server here");

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Google Play Games: score " + score + " reported to leaderboard " + board + "; no server here");
            callback(false);
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected set; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long frame;
        internal double resumeAt;
        internal AsyncOperation waitFor;
        internal bool stopped;
    }

    // Kept in a file, so that the game's data lasts from one run to the next; SPRINTBALL_PREFS names it.
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static string path;
        private static Store store;

        private static Store Load()
        {
            string file = Environment.GetEnvironmentVariable("SPRINTBALL_PREFS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".sprintball-prefs.json");
            if (file != path)
            {
                path = file;
                store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
            }
            return store;
        }

        private static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(store));

        public static int GetInt(string key) => Load().ints.TryGetValue(key, out int value) ? value : 0;
        public static string GetString(string key) => Load().strings.TryGetValue(key, out string value) ? value : "";
        /// <summary>
        /// Each SetInt and SetString writes the whole file at once, unlike Unity, which writes to
        /// disk on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { Load().ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Load().strings[key] = value; Save(); }
    }

    // Set by the host: the touch held, the phone's tilt and the back key.
    public static class Input
    {
        private static Touch? touch;
        private static KeyCode? keyDown;

        public static int touchCount => touch is null ? 0 : 1;
        public static Touch GetTouch(int index) => touch.Value;
        /// <summary>
        /// Settable here, unlike Unity, where it is read-only and comes from the device.
        /// </summary>
        public static Vector3 acceleration { get; set; }
        public static bool GetKeyDown(KeyCode key) => keyDown == key;

        public static void SetTouch(Vector2? position) => touch = position is Vector2 p ? new Touch { position = p } : null;
        public static void PressKey(KeyCode key) => keyDown = key;
        internal static void EndFrame() => keyDown = null;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 that anything can set, unlike Unity, where it is the window's real width
        /// and read-only.
        /// </summary>
        public static int width { get; set; } = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }

    public static class Application
    {
        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        /// <summary>
        /// Uses System.Random, so a seed gives different numbers from Unity's generator.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    // The stand-in's player loop. Time runs in fixed frames of 0.02 s of game time, only when the host
    // calls Frame; a scene is built by the builder that the host registered under its name.
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static bool building;
        private static long frame;
        internal static double time => frame * (double)FrameTime;

        public static string loadedScene { get; private set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        internal static void LoadScene(string name) => pendingScene = name;

        // Takes an object and its children out of the scene: an asset that Instantiate copies.
        public static GameObject Prefab(GameObject asset)
        {
            objects.Remove(asset);
            for (int i = 0; i < asset.transform.childCount; i++)
                Prefab(asset.transform.GetChild(i).gameObject);
            return asset;
        }

        public static void Frame()
        {
            if (pendingScene != null)
                BuildScene();
            frame++;
            foreach (var b in Behaviours())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Runs exactly one FixedUpdate and one physics step per frame, unlike Unity, where
            // their count per frame follows the real frame time.
            SendAll("FixedUpdate");
            Physics.Step(FrameTime);
            SendAll("Update");
            foreach (var c in coroutines.ToArray())
                if (!c.stopped && c.frame < frame && (c.waitFor?.isDone ?? time + 1e-6 >= c.resumeAt))
                    Step(c);
            coroutines.RemoveAll(c => c.stopped);
            SendAll("LateUpdate");
            Input.EndFrame();
        }

        private static void BuildScene()
        {
            // Old objects are marked destroyed and dropped without an OnDestroy message, unlike in
            // Unity.
            foreach (var o in objects)
                o.isDestroyed = true;
            objects.Clear();
            coroutines.Clear();
            loadedScene = pendingScene;
            pendingScene = null;
            building = true;
            scenes[loadedScene]();
            building = false;
            foreach (var o in objects.ToArray())
                Wake(o);
        }

        private static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static void SendAll(string message)
        {
            foreach (var b in Behaviours())
                if (b.isActiveAndEnabled)
                    Send(b, message);
        }

        // Awake, once, for the behaviours that have become active in a built scene.
        internal static void Wake(GameObject go)
        {
            if (building || !objects.Contains(go) || !go.activeInHierarchy)
                return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            for (int i = 0; i < go.transform.childCount; i++)
                Wake(go.transform.GetChild(i).gameObject);
        }

        // A message by name, public or private, as Unity sends it; what it throws is logged.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, args.Select(a => a is Collider ? typeof(Collider) : a.GetType()).ToArray(), null);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void SendToObject(GameObject go, string message, Collider other)
        {
            if (go.activeInHierarchy)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                    Send(b, message, other);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            try
            {
                c.stopped = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                c.stopped = true;
            }
            c.frame = frame;
            c.waitFor = c.routine.Current as AsyncOperation;
            // A yielded Coroutine is not waited for and resumes on the next frame, unlike Unity,
            // which resumes once the inner coroutine ends.
            c.resumeAt = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        // Coroutines stop when their object is deactivated.
        internal static void StopCoroutines()
        {
            foreach (var c in coroutines)
                if (!c.owner.gameObject.activeInHierarchy)
                    c.stopped = true;
        }
    }
}
