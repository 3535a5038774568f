// Stand-in for the Unity engine's value types, static services, components and attributes that
// the game's scripts call. Components keep state only: nothing is rendered, played or simulated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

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
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        /// <summary>
        /// Prints each component with default float formatting in the current culture, whereas
        /// Unity rounds to fixed decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Axis(float degrees, int axis)
        {
            var h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h), c = (float)Math.Cos(h);
            return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, c);
        }

        /// <summary>Rotates about z, then x, then y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) { return Axis(y, 1) * Axis(x, 0) * Axis(z, 2); }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

        public Vector3 eulerAngles
        {
            get
            {
                double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
                double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
                double ex, ey, ez;
                if (Math.Abs(m12) > 0.99999)
                {
                    ex = -Math.Sign(m12) * Math.PI / 2;
                    ey = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                    ez = 0;
                }
                else { ex = Math.Asin(-m12); ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
                return new Vector3(Deg(ex), Deg(ey), Deg(ez));
            }
        }

        static float Deg(double r)
        {
            var d = (float)(r * 180.0 / Math.PI) % 360f;
            return d < 0 ? d + 360f : d;
        }

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            var n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color magenta { get { return new Color(1, 0, 1, 1); } }
        public override string ToString()
        {
            // Drops trailing zeros, so white prints RGBA(1, 1, 1, 1); Unity prints three fixed
            // decimals, RGBA(1.000, 1.000, 1.000, 1.000).
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random
    {
        /// <summary>
        /// Backed by System.Random, so a seed gives a different sequence from Unity's generator for
        /// the same InitState value.
        /// </summary>
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        internal static void Reset() { deltaTime = 0; time = 0; frameCount = 0; timeScale = 1f; }
        internal static void Advance(float frame)
        {
            frameCount++;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        static string dataPath;
        public static int targetFrameRate;
        /// <summary>
        /// Always Android here, whereas Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string identifier { get { return "com.example.driftracing"; } }

        /// <summary>Where PlayerPrefs are kept: outside the repository; tests point it at a temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                return dataPath ?? (dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "drift-racing-game"));
            }
            // Settable here, unlike Unity, where it is read-only. Setting it also drops the cached
            // prefs, so the next read loads from the new folder.
            set { dataPath = value; PlayerPrefs.Unload(); }
        }

        /// <summary>
        /// Only logs and sets Engine.quitRequested, so the host stops after the current command
        /// instead of the process ending as in Unity.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quitRequested = true; }
        /// <summary>
        /// Only logs; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
    }

    /// <summary>Typed values kept in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    var key = Uri.UnescapeDataString(p[1]);
                    if (p[0] == "i") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
                    else if (p[0] == "f") values[key] = float.Parse(p[2], CultureInfo.InvariantCulture);
                    else values[key] = Uri.UnescapeDataString(p[2]);
                }
                return values;
            }
        }

        static T Get<T>(string key, T fallback)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        static void Set(string key, object value) { Values[key] = value; dirty = true; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); dirty = true; Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                (kv.Value is string ? Uri.EscapeDataString((string)kv.Value) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
            dirty = false;
        }

        internal static void Flush() { if (dirty) Save(); }
        internal static void Unload() { values = null; dirty = false; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object { public Color color = Color.white; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public string lastState;
        public void Play(string stateName) { lastState = stateName; }
    }

    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag, angularDrag;
        public Vector3 force, torque;
        public void AddRelativeForce(Vector3 f) { force = force + f; }
        /// <summary>
        /// The mode is ignored and the torque is only summed, unlike Unity, which applies it to the
        /// body.
        /// </summary>
        public void AddRelativeTorque(Vector3 t, ForceMode mode) { torque = torque + t; }
    }

    public class Collider : Component { }

    public class Collision
    {
        /// <summary>
        /// Unity offers no public way to build a Collision from an object; this one carries only
        /// gameObject, with no contacts or velocity.
        /// </summary>
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { scene = sceneName };
            Engine.LoadScene(sceneName, op);
            return op;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; }
    public class RawImage : Graphic { public Texture texture; }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { }
    public class Slider : Selectable { public float value; }
    public class Scrollbar : Selectable { public float value; }
}
