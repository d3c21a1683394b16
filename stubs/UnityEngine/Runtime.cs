// Stand-in for the Unity player's frame loop: the scene's objects, their lifecycle (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit), Invoke,
// coroutines, SendMessage, Instantiate, Destroy and level loading. Own code; the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool building;
        static int pendingLevel = -1;
        static bool quitRequested;

        /// <summary>The scene's objects, prefabs left out, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>True once Application.Quit has run its course.</summary>
        public static bool HasQuit { get; private set; }
        /// <summary>Exceptions thrown by game callbacks so far; each is printed to stderr.</summary>
        public static int ErrorCount { get; private set; }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        /// <summary>Forgets every object, timer, key and scene, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); live.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); scenes.Clear();
            pendingLevel = -1; quitRequested = false; HasQuit = false; ErrorCount = 0; building = false;
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = FixedStep;
            Input.Clear();
            PlayerPrefs.Clear();
        }

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Makes go and its children a template: out of the scene, never updated or found.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            go.pendingBuild = false;
            objects.Remove(go);
            built.Remove(go);
            foreach (Component c in go.components) live.Remove(c);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds scene index.</summary>
        public static void LoadLevelNow(int index)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            GameObject[] fresh = built.ToArray();
            built.Clear();
            foreach (GameObject g in fresh) g.pendingBuild = false;
            foreach (GameObject g in fresh)
                if (!g.destroyed && !g.isPrefab && g.activeInHierarchy) WakeOne(g);
        }

        internal static void RequestLevel(int index) => pendingLevel = index;
        internal static void RequestQuit() => quitRequested = true;

        internal static void Register(GameObject g)
        {
            objects.Add(g);
            if (building) { g.pendingBuild = true; built.Add(g); }
        }

        internal static void Added(Component c)
        {
            GameObject g = c.gameObject;
            if (g.isPrefab) return;
            live.Add(c);
            if (!g.pendingBuild && c is MonoBehaviour mb && g.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (!mb.onEnabled && mb.isActiveAndEnabled) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        }

        static void WakeOne(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && g.activeInHierarchy && !mb.destroyed) Wake(mb);
        }

        internal static void Activate(GameObject g)
        {
            WakeOne(g);
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf && g.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour mb && mb.onEnabled)
                {
                    mb.onEnabled = false;
                    routines.RemoveAll(r => r.owner == mb);
                    Call(mb, "OnDisable");
                }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo best = null;
            for (Type t = type; t != null && best == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo candidate in t.GetMethods(flags))
                {
                    if (candidate.Name != name || candidate.GetParameters().Length > 1) continue;
                    if (best == null || candidate.GetParameters().Length == argCount) best = candidate;
                }
            methods[(type, name, argCount)] = best;
            return best;
        }

        static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            ErrorCount++;
            Console.Error.WriteLine(e);
        }

        /// <summary>Calls a method of a behaviour by name, with no argument or one; errors are printed.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Find(mb.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
                return m.Invoke(mb, args);
            }
            catch (Exception e) { Report(e); return null; }
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void Send(GameObject g, string name, object arg, SendMessageOptions options)
        {
            bool received = false;
            if (g.activeInHierarchy && !g.destroyed)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && Find(mb.GetType(), name, arg == null ? 0 : 1) != null)
                    {
                        received = true;
                        Call(mb, name, arg, arg != null);
                    }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Report(new MissingMethodException($"SendMessage {name} has no receiver on {g.name}"));
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time) =>
            invokes.Add(new Invocation { owner = mb, method = method, time = time });

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb, routine = routine };
            if (routine != null && Step(co)) routines.Add(co);
            return co;
        }

        static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Report(e); return false; }
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, including a
            // nested IEnumerator or WaitForEndOfFrame, resumes it on the next frame, whereas Unity
            // waits for the nested routine or for the end of the frame.
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (Component c in live)
                if (type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy) return c;
            return null;
        }

        internal static void Destroy(Object obj, float time)
        {
            if (obj != null) doomed.Add((obj, time));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is Component comp)
            {
                if (comp.destroyed) return;
                if (comp is MonoBehaviour mb) Retire(mb);
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                live.Remove(comp);
                return;
            }
            var g = (GameObject)obj;
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour mb) Retire(mb);
                c.destroyed = true;
                live.Remove(c);
            }
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
            if (mb.awoken) Call(mb, "OnDestroy");
            invokes.RemoveAll(i => i.owner == mb);
            routines.RemoveAll(r => r.owner == mb);
        }

        static void Bind(MonoBehaviour mb)
        {
            mb.bound = true;
            Action Make(string name)
            {
                MethodInfo m = Find(mb.GetType(), name, 0);
                return m == null || m.GetParameters().Length != 0 ? null : (Action)m.CreateDelegate(typeof(Action), mb);
            }
            mb.fixedUpdate = Make("FixedUpdate");
            mb.update = Make("Update");
            mb.lateUpdate = Make("LateUpdate");
        }

        static void Run(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        static void EachBehaviour(Func<MonoBehaviour, Action> pick)
        {
            foreach (Component c in live.ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled)
                {
                    Action a = pick(mb);
                    if (a != null) Run(a);
                }
        }

        /// <summary>One frame of FixedStep seconds, scaled by Time.timeScale.</summary>
        public static void Frame()
        {
            // Each call is one step of exactly FixedStep seconds times timeScale, with FixedUpdate
            // run once. Unity instead takes deltaTime from real frame time and may run FixedUpdate
            // zero, one or several times in a frame.
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (Component c in live.ToArray())
                if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (!mb.bound) Bind(mb);
                    Call(mb, "Start");
                }
            if (Time.timeScale > 0)
            {
                EachBehaviour(mb => mb.fixedUpdate);
                // Only velocity moves a body in this stub. Unity's 2D physics also applies
                // gravity, drag and collisions, and none of them happen here.
                foreach (Component c in live.ToArray())
                    if (c is Rigidbody2D body && !body.destroyed && body.gameObject.activeInHierarchy)
                        body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            EachBehaviour(mb => mb.update);
            RunInvokes();
            RunRoutines();
            foreach (Component c in live.ToArray())
                if (c is Animator a && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
            EachBehaviour(mb => mb.lateUpdate);
            Input.EndFrame();
            EndFrame();
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                i.time -= Time.deltaTime;
                if (i.time > 0 || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
        }

        static void RunRoutines()
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (!routines.Contains(co)) continue;
                if (co.wait > 0) { co.wait -= Time.deltaTime; if (co.wait > 0) continue; }
                if (!Step(co)) routines.Remove(co);
            }
        }

        static void EndFrame()
        {
            foreach (var d in doomed.ToArray())
            {
                doomed.Remove(d);
                float left = d.time - Time.deltaTime;
                if (d.time <= 0 || left <= 0) DestroyNow(d.obj);
                else doomed.Add((d.obj, left));
            }
            if (quitRequested)
            {
                quitRequested = false;
                // Quitting here calls only OnApplicationQuit. Unity then goes on to disable and
                // destroy the scene's objects, calling OnDisable and OnDestroy, which this stub
                // never does on quit.
                foreach (Component c in live.ToArray())
                    if (c is MonoBehaviour mb) Call(mb, "OnApplicationQuit");
                HasQuit = true;
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadLevelNow(level);
            }
        }

        /// <summary>Runs frames for the given seconds of unscaled time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FixedStep);
            for (int i = 0; i < frames && !HasQuit; i++) Frame();
        }

        /// <summary>A deep copy of the original's hierarchy; references inside it point at the copies.</summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = false;
            // The copy keeps the source's name, while Unity's Instantiate adds "(Clone)" to the
            // root copy's name.
            var g = new GameObject(source.name) { layer = source.layer };
            building = wasBuilding;
            if (!source.activeSelf) g.SetActive(false);
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.rotation = source.transform.rotation;
            if (parent != null) { g.transform.parent = parent; g.transform.localPosition = source.transform.localPosition; }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType());
                g.Attach(clone);
                live.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // This copies every instance field that is not readonly or NonSerialized,
                    // including private fields without SerializeField. Unity copies only
                    // serialized fields and leaves the rest as the constructor set them.
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o is not null && map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // A List or any other non-array object is shared by the original and the copy, and the
            // objects it refers to are not remapped to their copies. Unity serializes a List<T>
            // field, so there each clone gets a list of its own.
            return value;
        }
    }
}
