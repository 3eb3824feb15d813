// Stand-in for the Unity engine: the object model, the lifecycle and the frame loop (renders nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        NotEditable = 8, HideAndDontSave = 61
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.
    public class Object
    {
        string _name;
        public virtual string name { get { return _name ?? ""; } set { _name = value; } }
        /// <summary>
        /// Only stored: no code here reads it, while Unity uses these flags to hide objects and to
        /// keep them from being saved or unloaded.
        /// </summary>
        public HideFlags hideFlags { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) EngineLoop.pendingDestroys.Add((obj, Time.timeD + t));
        }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        /// The copy is parented before any of its Awake runs (NGUITools.AddChild builds on this).
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }

        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            GameObject template = src?.transform.root.gameObject;
            // Unlike Unity, which can copy any scene object or component, only objects inside a
            // tree loaded by Resources.Load can be copied here; anything else throws
            // NotSupportedException.
            if (template == null || template.prefab == null)
                throw new NotSupportedException("Instantiate: only prefabs loaded by Resources.Load can be copied (" + original.name + ")");
            GameObject inst = template.prefab.Build(false);
            if (parent != null) inst.transform.SetParent(parent);
            else
            {
                inst.offScene = false;
                EngineLoop.Roots.Add(inst);
                if (inst.activeInHierarchy) inst.Activated();
            }
            string rel = "";
            for (Transform t = src.transform; t.parent != null; t = t.parent) rel = rel.Length == 0 ? t.name : t.name + "/" + rel;
            GameObject target = rel.Length == 0 ? inst : inst.transform.Find(rel).gameObject;
            if (original is GameObject) return target;
            int index = src.components.FindAll(c => c.GetType() == original.GetType()).IndexOf((Component)original);
            return target.components.FindAll(c => c.GetType() == original.GetType())[index];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;
        bool _activeSelf = true;
        /// Only meaningful on a root: the tree is outside the scene (a prefab template, or a copy being built).
        internal bool offScene;
        /// Set on the roots of prefab templates: the description Instantiate builds copies from.
        internal PrefabDesc prefab;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool offScene)
        {
            this.name = name;
            this.offScene = offScene;
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            if (!offScene) EngineLoop.Roots.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public bool activeSelf { get { return _activeSelf; } }
        /// activeSelf of this object and all its parents, in or out of the scene.
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parent) if (!t.gameObject._activeSelf) return false;
                return true;
            }
        }
        public bool activeInHierarchy { get { return ActiveChain && !_transform.root.gameObject.offScene; } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            // Only Awake runs on activation, and only coroutines stop on deactivation; OnEnable
            // and OnDisable, which Unity sends at these points, are never called in this stub.
            if (!was && now) Activated();
            else if (was && !now) Deactivated();
        }

        /// The object just became active in the hierarchy: Awake (once), parents first.
        internal void Activated()
        {
            if (!activeInHierarchy || destroyed) return;
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Wake();
            }
            foreach (Transform child in _transform.children.ToArray())
                if (child.gameObject._activeSelf) child.gameObject.Activated();
        }

        /// The object just went inactive in the hierarchy: coroutines stop.
        internal void Deactivated()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) mb.Sleep();
            foreach (Transform child in _transform.children.ToArray())
                if (child.gameObject._activeSelf) child.gameObject.Deactivated();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !ActiveChain) return;
            foreach (Component c in components) if (c is T t) list.Add(t);
            foreach (Transform child in _transform.children) child.gameObject.Collect(list, includeInactive);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        Quaternion _rotation = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }
        /// <summary>
        /// Write-only here, while in Unity this property can also be read back as Euler angles.
        /// </summary>
        public Vector3 localEulerAngles
        {
            set
            {
                _rotation = Quaternion.Euler(value);
            }
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        /// Re-parents keeping the local position, rotation and scale.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // worldPositionStays is ignored and the local values never change, whereas Unity,
            // given true, recomputes them so the world position, rotation and scale stay the same.
            if (ReferenceEquals(p, _parent)) return;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            bool wasOffScene = root.gameObject.offScene;
            if (_parent != null) _parent.children.Remove(this);
            else EngineLoop.Roots.Remove(go);
            _parent = p;
            if (p != null) p.children.Add(this);
            else
            {
                go.offScene = wasOffScene;
                if (!wasOffScene) EngineLoop.Roots.Add(go);
            }
            bool nowActive = go.activeInHierarchy;
            if (!wasActive && nowActive) go.Activated();
            else if (wasActive && !nowActive) go.Deactivated();
        }
        internal void Detach()
        {
            if (_parent != null) _parent.children.Remove(this);
            else EngineLoop.Roots.Remove(gameObject);
            _parent = null;
        }


        /// Finds a descendant by a path of names ("a/b/c"), inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = Matrix4x4.TRS(localPosition, _rotation, localScale);
                return _parent != null ? _parent.localToWorldMatrix * m : m;
            }
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            // Setting this only stores the flag, while Unity would also call OnEnable or OnDisable
            // on a MonoBehaviour. A disabled behaviour gets no Start or Update here, but its
            // coroutines keep running, as in Unity.
            set { _enabled = value; }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        internal enum Wait { Frame, Time, EndOfFrame }
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Wait wait;
        internal int frame;
        internal double time;
        internal bool done;

        internal Coroutine(IEnumerator routine) { stack.Push(routine); }

        internal bool Ready
        {
            get
            {
                if (done) return false;
                switch (wait)
                {
                    case Wait.Frame: return Time.frameCount >= frame;
                    case Wait.Time: return Time.frameCount >= frame && Time.timeD + 1e-5 >= time;
                    default: return false;
                }
            }
        }

        /// Runs the routine up to its next yield.
        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                frame = Time.frameCount + 1;
                if (y is WaitForSeconds w) { wait = Wait.Time; time = Time.timeD + w.seconds; return; }
                if (y is WaitForEndOfFrame) { wait = Wait.EndOfFrame; return; }
                if (y is IEnumerator e2) { stack.Push(e2); continue; }
                // Any other yielded value, including a Coroutine, waits just one frame, whereas
                // Unity would wait for a yielded Coroutine to finish.
                wait = Wait.Frame;
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// The message method of that name declared by the most derived class (private ones too).
        static MethodInfo FindMessage(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
            methods[(type, name)] = m;
            return m;
        }

        internal object Call(string message)
        {
            MethodInfo m = FindMessage(GetType(), message);
            if (m == null) return null;
            try { return m.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
        }
        internal void Sleep()
        {
            StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(routine);
            coroutines.Add(co);
            EngineLoop.coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.done = true;
            coroutines.Clear();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public static class Time
    {
        internal static double timeD;
        /// <summary>
        /// Fixed at one frame of FrameRate, for example 1/60 s by default, rather than the
        /// measured, time-scaled interval that Unity reports.
        /// </summary>
        public static float deltaTime { get { return 1f / EngineLoop.FrameRate; } }
        public static int frameCount { get; internal set; }
    }

    /// Runs frames. Not Unity API: the host and the tests drive the game through it.
    public static class EngineLoop
    {
        /// Scene root objects (no parent, not templates, not destroyed) in creation order.
        public static List<GameObject> Roots = new List<GameObject>();
        public static int FrameRate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 60; } }

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> pendingDestroys = new List<(Object, double)>();

        /// Steps round(seconds * FrameRate) frames.
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * FrameRate, MidpointRounding.AwayFromZero);
            for (int i = 0; i < n; i++) Step();
        }

        /// One frame: Start/Update, FixedUpdate, coroutines, OnGUI, end-of-frame
        /// coroutines, pending Destroys, then the mouse down/up flags reset.
        public static void Step()
        {
            Time.timeD += 1.0 / FrameRate;
            Time.frameCount++;
            List<MonoBehaviour> list = ActiveBehaviours();
            foreach (MonoBehaviour mb in list)
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    // The return value is dropped, so a Start written as an IEnumerator runs none
                    // of its body, whereas Unity would run it as a coroutine.
                    mb.Call("Start");
                }
            Send(list, "Update");
            // Unity runs FixedUpdate before Update on a fixed timestep, zero or several times a
            // frame; here it runs exactly once per frame, after Update.
            Send(list, "FixedUpdate");
            foreach (Coroutine co in coroutines.ToArray()) if (co.Ready) co.Advance();
            coroutines.RemoveAll(c => c.done);
            GUI.BeginFrame();
            // Unity sends OnGUI several times a frame, once per GUI event such as layout and
            // repaint; here it is called once.
            Send(ActiveBehaviours(), "OnGUI");
            GUI.EndFrame();
            foreach (Coroutine co in coroutines.ToArray()) if (!co.done && co.wait == Coroutine.Wait.EndOfFrame) co.Advance();
            coroutines.RemoveAll(c => c.done);
            while (true)
            {
                var due = pendingDestroys.FindAll(p => p.at <= Time.timeD + 1e-5);
                if (due.Count == 0) break;
                pendingDestroys.RemoveAll(p => p.at <= Time.timeD + 1e-5);
                foreach (var p in due) DestroyNow(p.obj);
            }
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy; }

        static void Send(List<MonoBehaviour> list, string message)
        {
            foreach (MonoBehaviour mb in list) if (mb.started && Live(mb)) mb.Call(message);
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in Roots.ToArray()) Gather(root, list);
            return list;
        }
        static void Gather(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            foreach (Transform child in go.transform.children) Gather(child.gameObject, list);
        }

        /// Scene objects and components (with templates when asked), depth first.
        internal static IEnumerable<Object> AllObjects(bool withTemplates)
        {
            var roots = new List<GameObject>(Roots);
            if (withTemplates) roots.AddRange(Resources.Templates());
            var result = new List<Object>();
            foreach (GameObject root in roots) AddTree(root, result);
            return result;
        }
        static void AddTree(GameObject go, List<Object> result)
        {
            result.Add(go);
            result.AddRange(go.components);
            foreach (Transform child in go.transform.children) AddTree(child.gameObject, result);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                foreach (GameObject g in tree) g.destroyed = true;
                go.transform.Detach();
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component comp)
            {
                comp.gameObject.components.Remove(comp);
                DestroyComponent(comp);
            }
            else obj.destroyed = true;
        }
        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.children) CollectTree(child.gameObject, tree);
        }
        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken) mb.Call("OnDestroy");
            }
            c.destroyed = true;
        }
    }
}
