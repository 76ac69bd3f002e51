// Stand-in for the Unity engine (not Unity's code): objects, components, lifecycle messages,
// coroutines, frames and scenes, driven by a host program through Engine instead of the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed object reads as null, as in Unity.
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object o) { if (o) Engine.destroyQueue.Add(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy) Engine.Activate(new[] { copy });
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        // Active objects only; the array has the asked element type, so `as Block[]` works.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Component> found = Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public int layer;
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Engine.building) return;
            if (value && activeInHierarchy) Engine.Activate(new[] { this });
            // Deactivating sends no OnDisable here, unlike Unity; only the coroutines on objects
            // that are now inactive stop, as they do in Unity.
            if (!value) Engine.StopInactiveCoroutines();
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredType) == null) AddComponent(r.requiredType);
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            // A scene's builder sets fields first; its objects wake once it is done.
            if (!Engine.building && activeInHierarchy) Engine.Wake(new List<Component> { c });
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is skipped silently, whereas Unity's SendMessage
            // logs an error by default when there is no receiver.
            foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
        }

        // Active objects only; "a/b" finds child b of a.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                Transform t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends neither OnEnable nor OnDisable, unlike
        /// Unity's property; a disabled behaviour only misses Start and Update.
        /// </summary>
        public bool enabled = true;
    }

    // Positions are world positions: a child does not follow its parent.
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 point)
        {
            if (point != position) rotation = Quaternion.LookRotation(point - position);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done, atEndOfFrame;
        internal double resumeAt;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        public void StopCoroutine(Coroutine routine) { routine.done = true; }

        // Stops only the coroutines started by this method name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
                if (c.owner == this && c.methodName == methodName) c.done = true;
        }
    }

    /// <summary>
    /// The host's side of the engine: scenes (the build settings), frames, and what the player sees
    /// and hears, printed one line each.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        internal static string activeScene = string.Empty, pendingScene;
        internal static double now;

        /// <summary>Every line printed since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();

        /// <summary>What the microphone hears: the amplitude of a tone, 0 for silence.</summary>
        public static float MicLevel;

        public static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

        /// <summary>Destroys everything and clears time, input, prefs and printed lines.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Kill(g);
            destroyQueue.Clear();
            coroutines.Clear();
            loads.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Microphone.End(null);
            MicLevel = 0;
            Random.InitState(1);
            Lines.Clear();
        }

        /// <summary>Opens a scene at once: all but the kept objects go, the builder runs, then
        /// every active object wakes.</summary>
        public static void LoadScene(string name)
        {
            if (!HasScene(name))
            {
                Debug.LogError("Scene '" + name + "' is not in the build");
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keep) Kill(g);
            activeScene = name;
            Print("scene " + name);
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            Activate(objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray());
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            // deltaTime is a fixed 1/60 s scaled by timeScale, unlike Unity, where it is the
            // measured frame time; at timeScale 0.5 a frame adds 1/120 s.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;

            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !Live(b)) continue;
                b.started = true;
                Send(b, "Start");
            }

            Physics.Step();
            foreach (UnityEngine.AI.NavMeshAgent agent in Object.FindObjectsOfType(typeof(UnityEngine.AI.NavMeshAgent))) agent.Step();
            Microphone.Step();

            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, "Update");

            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !c.atEndOfFrame && c.frame < Time.frameCount && now >= c.resumeAt - 1e-6) Step(c);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.atEndOfFrame) Step(c);

            foreach (Object o in destroyQueue.ToArray())
            {
                if (o is GameObject) Kill((GameObject)o);
                else if (o is Component)
                {
                    Component c = (Component)o;
                    // Only OnDestroy is sent, here and when a whole object goes; Unity sends
                    // OnDisable first to an enabled behaviour.
                    if (c.awoken) Send(c, "OnDestroy");
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
            destroyQueue.Clear();

            foreach (AsyncOperation op in loads.ToArray())
            {
                // Loads advance 0.1 a frame up to 0.9 and wait there until allowSceneActivation is
                // set, as Unity's do; the scene then opens at the end of that same frame.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.1f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    op.progress = 1;
                    op.isDone = true;
                    pendingScene = op.sceneName;
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            Input.Clear();
        }

        static bool Live(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform) Kill(child.gameObject);
            foreach (Component c in g.components.ToArray())
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }

        // Awake on every component not yet awake, then OnEnable, through the active children too.
        internal static void Activate(GameObject[] roots)
        {
            List<Component> list = new List<Component>();
            foreach (GameObject g in roots) Collect(g, list);
            Wake(list);
        }

        internal static void Wake(List<Component> list)
        {
            foreach (Component c in list)
            {
                if (c.awoken || c.destroyed) continue;
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Component c in list)
                if (c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        static void Collect(GameObject g, List<Component> list)
        {
            if (!g.activeSelf) return;
            list.AddRange(g.components);
            foreach (Transform child in g.transform) Collect(child.gameObject, list);
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.SetActive(source.activeSelf);
            copy.layer = source.layer;
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                // Every field, private ones included, is copied as it stands. Unity copies only
                // serialized fields and points references inside the copied hierarchy at the copy,
                // while here they still point at the source's objects.
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        f.SetValue(n, f.GetValue(c));
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                copy.Attach(n);
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, copy.transform);
            return copy;
        }

        // Messages are found by name, private ones and those of base classes too.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return methods[(type, name)] = found;
        }

        internal static void Send(Component c, string name, object value = null)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); }
            if (!more)
            {
                c.done = true;
                return;
            }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.resumeAt = wait != null ? now + wait.seconds : 0;
            c.frame = Time.frameCount;
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines)
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
        }
    }
}
