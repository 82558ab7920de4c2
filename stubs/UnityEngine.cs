// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members the plug-in
// uses, plus the host's part (Engine.Frame, Input.Press, SceneManager.LoadScene) that the example and the
// tests play. It renders nothing; see Imgui.cs for the GUI side.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public class Object
    {
        internal bool destroyed;
        public string name;
        public HideFlags hideFlags;

        // A destroyed object compares equal to null and is false as a bool, as in the engine.
        static bool Gone(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Gone(a) || Gone(b)) return Gone(a) && Gone(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destroys the object at once in this stub, running OnDestroy and marking it destroyed,
        /// unlike Unity, which delays destruction until after the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object o) { Engine.Destroy(o); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf = true;
        public Transform transform { get; }

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Creates the component on this object; a MonoBehaviour joins the frame and its Awake runs.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Start(mb);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component { public Vector3 position; }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    /// <summary>The host's loop: advances time, runs Update on every live MonoBehaviour, then the GUI pass.</summary>
    public static class Engine
    {
        static readonly List<MonoBehaviour> _live = new List<MonoBehaviour>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Start(MonoBehaviour mb)
        {
            _live.Add(mb);
            Call(mb, "Awake");
        }

        static void Call(MonoBehaviour mb, string method)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(mb, null); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(method + " of " + mb.name + ": " + e.InnerException); }
                return;
            }
        }

        /// <summary>One frame of dt seconds: game time moves by dt x timeScale.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            // Start is never called in this stub, unlike Unity, which calls it once on a behaviour
            // before its first Update.
            foreach (MonoBehaviour mb in _live.ToArray()) if (mb) Call(mb, "Update");
            GUI.BeginPass();
            foreach (MonoBehaviour mb in _live.ToArray()) if (mb) Call(mb, "OnGUI");
            GUI.EndPass();
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Component c in go.components.ToArray()) Destroy(c);
            }
            else if (o is MonoBehaviour mb)
            {
                Call(mb, "OnDestroy");
                _live.Remove(mb);
            }
            o.destroyed = true;
        }

        /// <summary>Destroys every live object and starts input and the GUI afresh; time runs on, as in one process.</summary>
        public static void Reset()
        {
            foreach (MonoBehaviour mb in _live.ToArray()) Destroy(mb.gameObject);
            _live.Clear();
            Time.Reset();
            Input.BeginFrame();
            GUI.BeginPass();
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledDeltaTime = dt;
            frameCount++;
        }

        internal static void Reset() { timeScale = 1f; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        /// <summary>The key goes down in the next frame only.</summary>
        public static void Press(KeyCode key) { _pressed.Add(key); }

        internal static void BeginFrame()
        {
            _down.Clear();
            _down.UnionWith(_pressed);
            _pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1920 by 1080 in this stub, unlike Unity, where they report the actual
        /// screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
        public static int Clamp(int v, int min, int max) { return v < min ? min : (v > max ? max : v); }
        public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Abs(float v) { return Math.Abs(v); }
        public static float Sqrt(float v) { return (float)Math.Sqrt(v); }
        public static float Sin(float v) { return (float)Math.Sin(v); }
        public static float Cos(float v) { return (float)Math.Cos(v); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Exp(float v) { return (float)Math.Exp(v); }
        public static float Pow(float v, float p) { return (float)Math.Pow(v, p); }
        public static float Round(float v) { return (float)Math.Round(v, MidpointRounding.ToEven); }
        public static int RoundToInt(float v) { return (int)Math.Round(v, MidpointRounding.ToEven); }
        public static int FloorToInt(float v) { return (int)Math.Floor(v); }

        /// <summary>The shortest signed turn from current to target, in degrees.</summary>
        public static float DeltaAngle(float current, float target)
        {
            float d = (target - current) % 360f;
            if (d > 180f) d -= 360f;
            if (d <= -180f) d += 360f;
            return d;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
        public static Vector2 operator /(Vector2 a, float s) { return new Vector2(a.x / s, a.y / s); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        /// <summary>The unsigned angle between two directions, in degrees.</summary>
        public static float Angle(Vector2 a, Vector2 b)
        {
            float m = a.magnitude * b.magnitude;
            if (m < 1e-15f) return 0f;
            return (float)Math.Acos(Mathf.Clamp((a.x * b.x + a.y * b.y) / m, -1f, 1f)) * Mathf.Rad2Deg;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        /// <summary>
        /// This is an exact float comparison in this stub, unlike Unity, whose Vector3 equality
        /// treats vectors within a tiny tolerance of each other as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
        /// <summary>
        /// Prints only x and y in this stub, unlike Unity, which also prints z.
        /// </summary>
        public override string ToString() { return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ")"; }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Matrix4x4
    {
        public Vector3 scale;
        /// <summary>
        /// Keeps only the scale in this stub and ignores position and rotation, unlike Unity, which
        /// builds the full transform matrix.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { scale = s }; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The host's level load: raises sceneLoaded for the new scene.</summary>
        public static void LoadScene(string sceneName)
        {
            // Raises sceneLoaded at once and destroys no objects in this stub, unlike Unity, where
            // a Single load replaces the current scene's objects and finishes on a later frame.
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}
