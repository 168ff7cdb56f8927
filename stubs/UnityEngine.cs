// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// runs only inside the engine. It holds the members that src/ and the example call and the engine's
// part that makes the scripts run: frames, computed trigger contacts, scenes built by the host, key
// presses and ints kept in memory. Nothing is drawn, played or physically simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        /// <summary>
        /// Compares exactly, unlike Unity, whose Vector2 == also counts two vectors a tiny distance
        /// apart as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
        }
        /// <summary>
        /// Prints only x and y, to at most two decimals, unlike Unity, which prints all three
        /// components.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
        /// <summary>The rotation that turns the z axis to forward and the y axis toward upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            if (forward.magnitude == 0) return identity;
            Vector3 f = forward * (1 / forward.magnitude), r = Vector3.Cross(upwards, f);
            if (r.magnitude < 1e-6f) r = Vector3.Cross(Math.Abs(f.x) < .9f ? new Vector3(1, 0, 0) : new Vector3(0, 0, 1), f);
            r = r * (1 / r.magnitude);
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0)
            {
                s = Mathf.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = Mathf.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                s = Mathf.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            s = Mathf.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The max is never returned here, unlike Unity's float Range, which can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// Every frame takes the fixed time the host sets, unlike Unity, which measures each frame.
    /// </summary>
    public static class Time
    {
        /// <summary>Set by the host.</summary>
        public static float deltaTime = 0.02f;
    }

    public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        /// <summary>The keys that the host pressed for this frame.</summary>
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are gone when the process ends, unlike Unity, which saves
        /// PlayerPrefs on the device.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends its loop.</summary>
        public static bool quit;
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        public static void Quit()
        {
            quit = true;
            Console.WriteLine("Quit");
        }
    }

    /// <summary>Stands for a Java object: calls go by name to the .NET object that it wraps.</summary>
    public class AndroidJavaObject
    {
        readonly object wrapped;
        public AndroidJavaObject(object wrapped) { this.wrapped = wrapped; }
        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
        /// <summary>
        /// Calls the .NET method of that exact name, found by name alone, on the wrapped object,
        /// unlike Unity, which calls the Java method through JNI.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) =>
            (T)wrapped.GetType().GetMethod(methodName).Invoke(wrapped, args);
    }

    public class Object
    {
        /// <summary>Clones an object, or a component's object, with its components into the scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            // The copy is shallow and takes no child objects, unlike Unity's Instantiate, which
            // copies the object's whole hierarchy.
            var clone = (GameObject)source.MemberwiseClone();
            clone.kept = false;
            clone.components = source.components.Select(c =>
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                return copy;
            }).ToList();
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.scene.Add(clone);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }
        public static void Destroy(Object obj)
        {
            // An object leaves the scene at once, and a component passed here stays in place,
            // unlike Unity, which destroys either one at the end of the frame.
            if (obj is GameObject g) Engine.scene.Remove(g);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject g) g.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();
        /// <summary>A prefab is kept out of the scene until it is cloned.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab) Engine.scene.Add(this);
        }
        public Transform transform => GetComponent<Transform>();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>"A/B" finds B whose parent is named A.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Active().FirstOrDefault(o => o.name == path[^1] &&
                (path.Length == 1 || o.transform.parent?.gameObject.name == path[0]));
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(o => o.tag == tag).ToArray();
        static IEnumerable<GameObject> Active() => Engine.scene.Where(o => o.activeSelf);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        Quaternion turn = Quaternion.identity;
        /// <summary>A rotation set from a non-unit quaternion acts as its normalised form.</summary>
        public Quaternion rotation
        {
            get => turn;
            set
            {
                float m = Mathf.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
                turn = new Quaternion(value.x / m, value.y / m, value.z / m, value.w / m);
            }
        }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        public void LookAt(Transform target) => LookAt(target.position);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class AudioSource : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class Collider2D : Component { }
    public class CircleCollider2D : Collider2D { public float radius = .5f; }
    /// <summary>Turns and stretches with its transform.</summary>
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    /// <summary>The host's side of the engine: the scene's objects and one frame.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Start for behaviours not yet started, trigger contacts, Update, then a scene load
        /// asked for during the frame.</summary>
        public static void Frame()
        {
            // Only Start, Update and the trigger messages are ever sent; Awake, OnEnable,
            // FixedUpdate and LateUpdate are not called, unlike in Unity.
            foreach (var b in Behaviours(scene).Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start", null);
            }
            Contacts();
            foreach (var b in Behaviours(scene)) Send(b, "Update", null);
            Input.pressed.Clear();
            SceneManagement.SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(MonoBehaviour b, string message, Collider2D other)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { other }, null);
        }

        /// <summary>Enter when a pair begins to overlap, Stay every frame while it does, Exit when it
        /// stops; both objects' behaviours get the other's collider.</summary>
        static void Contacts()
        {
            var colliders = scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Any overlapping pair gets trigger messages, without a Rigidbody2D or a trigger flag,
            // unlike Unity, which needs a rigidbody on one side and a trigger collider.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
            {
                if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter2D");
                Tell(pair, "OnTriggerStay2D");
            }
            foreach (var pair in touching)
                if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Tell(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var b in Behaviours(new[] { pair.a.gameObject })) Send(b, message, pair.b);
            foreach (var b in Behaviours(new[] { pair.b.gameObject })) Send(b, message, pair.a);
        }

        /// <summary>Circle with circle and box with circle.</summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D) (a, b) = (b, a);
            // Two boxes never overlap here, unlike in Unity.
            if (a is not CircleCollider2D circle) return false;
            Transform t = b.transform;
            float dx = a.transform.position.x - t.position.x, dy = a.transform.position.y - t.position.y;
            if (b is CircleCollider2D other)
                return dx * dx + dy * dy < (circle.radius + other.radius) * (circle.radius + other.radius);
            var box = (BoxCollider2D)b;
            Vector3 axis = t.rotation * new Vector3(1, 0, 0);
            float length = Mathf.Sqrt(axis.x * axis.x + axis.y * axis.y), ux = axis.x / length, uy = axis.y / length;
            float lx = dx * ux + dy * uy, ly = dy * ux - dx * uy;
            float hx = box.size.x * Math.Abs(t.localScale.x) / 2, hy = box.size.y * Math.Abs(t.localScale.y) / 2;
            float ex = lx - Math.Clamp(lx, -hx, hx), ey = ly - Math.Clamp(ly, -hy, hy);
            return ex * ex + ey * ey < circle.radius * circle.radius;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        /// <summary>The name of the scene built last.</summary>
        public static string current;
        /// <summary>The host registers the code that builds a scene, as its scene file would.</summary>
        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;
        public static void LoadScene(string sceneName) => pending = sceneName;

        /// <summary>Objects not kept go and the scene asked for is built.</summary>
        internal static void LoadPending()
        {
            string name = pending;
            pending = null;
            if (name == null) return;
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.WriteLine($"Scene '{name}' is not registered; the scene stays.");
                return;
            }
            Engine.scene.RemoveAll(o => !o.kept);
            current = name;
            build();
        }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component { public bool isOn = true; }
    public class Text : Component { public string text = ""; }
    public class Button : Component { public bool interactable = true; }
}
