// Stand-in for the Unity engine's runtime (not the engine itself): the object model, the
// Awake/Start/Update/LateUpdate lifecycle, Invoke by name, coroutines, scaled time, scene
// switching and keys, as the game's scripts rely on them. Nothing is rendered or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }
        /// <summary>
        /// This marks whatever root the target sits under as kept. Unity keeps only root objects
        /// and only warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }
        /// <summary>
        /// This returns the bare name, while Unity adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var rect = components.Contains(typeof(RectTransform));
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.Register(this);
            foreach (var t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the active flag changes here, and no OnEnable or OnDisable message is sent, unlike
        /// Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Activated(this); else Engine.Deactivated();
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        /// <summary>
        /// A method that no component has is silently skipped. Unity by default requires a receiver
        /// and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        /// <summary>
        /// This is a plain field and is not combined with the parent's position or rotation, unlike
        /// Unity's world-space position.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        public void SetParent(Transform p)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>What the engine's player loop does; the host and tests drive it.</summary>
    public static class Engine
    {
        class Invocation { public MonoBehaviour target; public string method; public float due; }
        class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public float due; public bool endOfFrame; }

        public static float frameLength = 0.02f;
        public static bool quitRequested;
        public static string currentScene;
        public static int exceptions;
        public static Action<string> sceneLoaded, sceneUnloading;

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Component> comps = new List<Component>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<Routine> routines = new List<Routine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        static bool building;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static IEnumerable<GameObject> objects { get { return all; } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void Reset()
        {
            foreach (var g in all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            all.Clear(); comps.Clear(); scenes.Clear(); invokes.Clear(); routines.Clear(); toDestroy.Clear();
            pendingScene = null; pendingOp = null; currentScene = null; quitRequested = false; exceptions = 0;
            keysDown.Clear(); keysUp.Clear(); pressed.Clear();
            Time.Reset();
        }

        public static void PressKey(KeyCode key) { pressed.Add(key); }

        internal static void LoadScene(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            pendingScene = op == null ? name : null;
            pendingOp = op;
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !quitRequested; t += frameLength) Frame();
        }

        public static void Frame()
        {
            keysUp = keysDown; keysDown = pressed; pressed = new HashSet<KeyCode>();
            if (pendingOp != null)
            {
                // Progress here rises by a fixed 0.1 per frame up to 0.9, whatever the scene.
                // Unity's progress follows the real load.
                if (pendingOp.allowSceneActivation && pendingOp.progress >= 0.9f) { pendingScene = pendingOp.scene; pendingOp.progress = 1f; pendingOp.isDone = true; pendingOp = null; }
                else pendingOp.progress = Math.Min(0.9f, pendingOp.progress + 0.1f);
            }
            if (pendingScene != null) SwitchScene();
            Time.Advance(frameLength);

            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in Behaviours())
                    if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; again = true; Call(b, "Start"); }
            }
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");

            var due = invokes.Where(i => i.due <= Time.time).ToList();
            invokes = invokes.Except(due).ToList();
            foreach (var i in due) if (!i.target.destroyed) Call(i.target, i.method);

            foreach (var r in routines.Where(r => !r.endOfFrame && r.frame < Time.frameCount && r.due <= Time.time).ToList()) Step(r);
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "LateUpdate");
            foreach (var r in routines.Where(r => r.endOfFrame).ToList()) Step(r);

            if (toDestroy.Count > 0) DestroyNow(toDestroy.ToList());
            toDestroy.Clear();
            PlayerPrefs.Flush();
        }

        static List<MonoBehaviour> Behaviours() { return comps.OfType<MonoBehaviour>().ToList(); }

        static void SwitchScene()
        {
            var name = pendingScene;
            pendingScene = null;
            if (sceneUnloading != null && currentScene != null) sceneUnloading(currentScene);
            DestroyNow(all.Where(g => !g.transform.root.gameObject.kept).Cast<Object>().ToList());
            currentScene = name;
            building = true;
            int first = comps.Count;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var b in comps.Skip(first).OfType<MonoBehaviour>().ToList()) AwakeIfActive(b);
            if (sceneLoaded != null) sceneLoaded(name);
        }

        internal static void Register(GameObject g) { all.Add(g); }

        internal static void Added(Component c)
        {
            comps.Add(c);
            var b = c as MonoBehaviour;
            if (b != null && !building) AwakeIfActive(b);
        }

        static void AwakeIfActive(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Activated(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var b in comps.OfType<MonoBehaviour>().Where(b => !b.awoken && IsUnder(b.transform, g.transform)).ToList()) AwakeIfActive(b);
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == root) return true;
            return false;
        }

        internal static void Deactivated()
        {
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static void Keep(Object o)
        {
            var g = o as GameObject ?? ((Component)o).gameObject;
            g.transform.root.gameObject.kept = true;
        }

        internal static void Destroy(Object o)
        {
            if (o) toDestroy.Add(o);
        }

        static void DestroyNow(List<Object> list)
        {
            var gone = new HashSet<Object>();
            foreach (var o in list)
            {
                var g = o as GameObject;
                if (g == null) { gone.Add(o); ((Component)o).gameObject.components.Remove((Component)o); continue; }
                foreach (var c in all.Where(x => IsUnder(x.transform, g.transform)))
                {
                    gone.Add(c);
                    foreach (var k in c.components) gone.Add(k);
                }
                g.transform.SetParent(null);
            }
            foreach (var o in gone) o.destroyed = true;
            all.RemoveAll(g => g.destroyed);
            comps.RemoveAll(c => c.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time });
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (!routines.Contains(r)) return;
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Report(r.owner, "coroutine", e); more = false; }
            if (!more || r.owner.destroyed) { routines.Remove(r); return; }
            var y = r.it.Current;
            r.frame = Time.frameCount;
            r.endOfFrame = y is WaitForEndOfFrame;
            r.due = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Calls a method by name on a script, as the engine's messages and Invoke do.</summary>
        public static void Call(Component target, string method, object arg = null)
        {
            var key = (target.GetType(), method);
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                var list = new List<MethodInfo>();
                for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == method && m.GetParameters().Length <= 1));
                methods[key] = found = list.ToArray();
            }
            var mi = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found.FirstOrDefault();
            // An unknown method name, for instance from Invoke, is ignored without any log, unlike
            // Unity, which reports it.
            if (mi == null) return;
            try { mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : new[] { arg }, null); }
            catch (Exception e) { Report(target, method, e); }
        }

        static void Report(Component target, string method, Exception e)
        {
            exceptions++;
            var at = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(".cs:")) ?? "";
            Console.WriteLine("Exception in " + target.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }
    }
}
