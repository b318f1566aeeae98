// Stand-in for the Unity player loop, the host's part that tests and the example drive: it runs
// frames, calls the behaviours' messages, schedules Invoke, destroys at the end of a frame,
// instantiates copies and takes the host's input and prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static double time;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        internal static readonly bool[] mouse = new bool[3], mouseBefore = new bool[3];
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition, acceleration;

        class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and sets time, input, prefs and logs back to a new run.</summary>
        public static void Reset()
        {
            objects.Clear(); resources.Clear(); invocations.Clear(); doomed.Clear();
            keys.Clear(); keysBefore.Clear(); axes.Clear();
            Array.Clear(mouse); Array.Clear(mouseBefore);
            mousePosition = acceleration = Vector3.zero;
            time = 0; Time.timeScale = 1; Time.deltaTime = 0;
            Physics.contacts.Clear(); PlayerPrefs.prefs.Clear(); GUI.labels.Clear();
            Application.Reset();
            UnityEngine.EventSystems.EventSystem.current = null;
            Random.InitState(0);
        }

        // ---- the host's input and prefabs ----
        public static void Key(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
        public static void Mouse(int button, bool down) => mouse[button] = down;
        public static void Axis(string name, float value) => axes[name] = value;

        /// <summary>Takes the tree out of the scene: a prefab is only copied, never run.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }
        public static void Resource(string name, GameObject prefab) => resources[name] = Prefab(prefab);

        /// <summary>The scene's objects of that name, active or not.</summary>
        public static GameObject[] All(string name) => objects.Where(g => g.name == name && g.inScene).ToArray();

        // ---- frames ----
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Step(dt);
        }

        public static void Step(float dt = 0.02f)
        {
            // Each Step runs exactly one FixedUpdate and one physics step, with fixedDeltaTime set
            // to the unscaled dt. Unity instead runs as many fixed steps of its own fixedDeltaTime
            // as the elapsed time holds, which may be none or several in one frame.
            Time.fixedDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Wake(objects.ToArray(), null);
            StartAll();
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            if (Input.GetMouseButtonDown(0) && Camera.main != null
                && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                SendMessage(hit.collider.gameObject, "OnMouseDown", null);
            StartAll();
            Each("Update");
            AI.NavMeshAgent.MoveAll(Time.deltaTime);
            RunInvocations();
            Each("LateUpdate");
            GUI.labels.Clear();
            Each("OnGUI");
            foreach (var d in doomed.Where(d => d.due <= time + 1e-6).ToList()) { doomed.Remove(d); Kill(d.obj); }
            keysBefore.Clear(); keysBefore.UnionWith(keys);
            Array.Copy(mouse, mouseBefore, mouse.Length);
        }

        static IEnumerable<MonoBehaviour> Live(GameObject go) =>
            go.components.ToArray().OfType<MonoBehaviour>().Where(b => !b.destroyed);

        static void Each(string message)
        {
            foreach (var go in objects.ToArray())
                foreach (var b in Live(go))
                    if (b.started && b.enabled && go.inScene && go.activeInHierarchy) Call(b, message);
        }

        static void StartAll()
        {
            foreach (var go in objects.ToArray())
                foreach (var b in Live(go))
                    if (b.awoken && !b.started && b.enabled && go.inScene && go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
        }

        /// <summary>Awake (once) and OnEnable for the active objects among these; wasActive holds
        /// those that were active already, whose awoken behaviours get no second OnEnable.</summary>
        static void Wake(IEnumerable<GameObject> gos, HashSet<GameObject> wasActive)
        {
            foreach (var go in gos)
                foreach (var b in Live(go))
                {
                    if (!go.inScene || !go.activeInHierarchy) break;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                        if (b.enabled) Call(b, "OnEnable");
                    }
                    else if (wasActive != null && !wasActive.Contains(go) && b.enabled) Call(b, "OnEnable");
                }
        }

        static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (var c in go.transform.children) list.AddRange(Tree(c.gameObject));
            return list;
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeFlag == value) return;
            var tree = Tree(go);
            var wasActive = new HashSet<GameObject>(tree.Where(g => g.activeInHierarchy));
            go.activeFlag = value;
            if (!go.inScene) return;
            if (value) { Wake(tree, wasActive); return; }
            foreach (var g in wasActive)
                foreach (var b in Live(g))
                    if (b.awoken && b.enabled) Call(b, "OnDisable");
        }

        internal static Component AddComponent(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            // As scene loading leaves them, serialized strings are "" and arrays empty, not null.
            foreach (var f in Serialized(c.GetType()))
            {
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            return c;
        }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) yield return f;
        }

        // ---- messages ----
        /// <summary>Calls a message method found by name at any access level; an exception is
        /// logged and the frame goes on, as in Unity.</summary>
        internal static bool Call(Behaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void SendMessage(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return;
            // Nothing is logged when no live behaviour has the method. Unity's
            // GameObject.SendMessage, with its default RequireReceiver option, logs an error in
            // that case.
            foreach (var b in Live(go)) Call(b, name, value);
        }

        internal static void Schedule(MonoBehaviour b, string method, float delay, float rate) =>
            invocations.Add(new Invocation { target = b, method = method, due = time + delay, rate = rate });
        internal static void Cancel(MonoBehaviour b, string method) =>
            invocations.RemoveAll(i => i.target == b && i.method == method);

        static void RunInvocations()
        {
            foreach (var i in invocations.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
            {
                if (!invocations.Contains(i)) continue;
                if (i.rate < 0) invocations.Remove(i); else i.due += i.rate;
                Call(i.target, i.method);
            }
        }

        // ---- destroy and instantiate ----
        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null) doomed.Add((obj, time + delay));
        }

        /// <summary>
        /// No OnDestroy message is ever sent here, and destroying a lone behaviour sends it no
        /// OnDisable. Unity sends OnDisable to an enabled behaviour on an active object, and then
        /// OnDestroy.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = Tree(go);
                if (go.inScene)
                    foreach (var g in tree.Where(g => g.activeInHierarchy))
                        foreach (var b in Live(g))
                            if (b.awoken && b.enabled) Call(b, "OnDisable");
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            invocations.RemoveAll(i => i.target.destroyed);
        }

        /// <summary>Copies a GameObject with its children and components; references inside the
        /// copy point into the copy. A zero quaternion counts as no rotation.</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            var copy = Copy(src, map, pairs);
            copy.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs)
                if (to is MonoBehaviour)
                    foreach (var f in Serialized(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
            copy.transform.position = position ?? src.transform.position;
            copy.transform.rotation = rotation ?? src.transform.rotation;
            Wake(Tree(copy), null);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, isStatic = src.isStatic, activeFlag = src.activeFlag };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component d;
                if (c is MonoBehaviour mb)
                {
                    d = (Component)Activator.CreateInstance(c.GetType());
                    d.gameObject = dst;
                    ((Behaviour)d).enabledFlag = mb.enabledFlag;
                }
                else d = c.CloneFor(dst);
                dst.components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var child in src.transform.children)
                Copy(child.gameObject, map, pairs).transform.Attach(dst.transform);
            return dst;
        }

        /// <summary>
        /// Only UnityEngine.Object references and arrays are remapped or copied. A List or a
        /// serializable class in a field comes back as the same instance, so the original and the
        /// copy share it, whereas Unity's Instantiate gives the copy its own deserialized list or
        /// object.
        /// </summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            return value;
        }
    }
}
