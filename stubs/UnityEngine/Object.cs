// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): own code, written from what the game and the host call. The frame loop is in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objName;
        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Runtime.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Runtime.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) => Runtime.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Runtime.Destroy(obj, t);
        public static Object FindObjectOfType(Type type) => Runtime.FindObjectOfType(type);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isPrefab, keepOnLoad, pendingBuild;
        [NonSerialized] Transform trans;
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            Attach(trans);
            Runtime.Register(this);
        }

        public Transform transform => trans;
        public bool activeInHierarchy => activeSelf && (trans.parent == null || trans.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Runtime.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : class
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            foreach (Transform child in trans.children) child.gameObject.Collect(found);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            bool now = activeInHierarchy;
            if (isPrefab || pendingBuild || was == now) return;
            if (now) Runtime.Activate(this); else Runtime.Deactivate(this);
        }

        public void SendMessage(string methodName) => Runtime.Send(this, methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => Runtime.Send(this, methodName, null, options);
        public void SendMessage(string methodName, object value) => Runtime.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Runtime.Send(this, methodName, value, options);

        /// <summary>
        /// Matches the name alone, whereas Unity's Find also reads a name containing slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Runtime.objects)
                if (g.name == name && g.activeInHierarchy && !g.destroyed) return g;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        /// <summary>
        /// The options argument is ignored and DontRequireReceiver is always used, so a missing
        /// receiver is never reported, unlike Unity with RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            for (Transform t = transform; t != null; t = t.parent)
                Runtime.Send(t.gameObject, methodName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;
        [NonSerialized] internal Action fixedUpdate, update, lateUpdate;
        [NonSerialized] internal bool bound;

        public void Invoke(string methodName, float time) => Runtime.AddInvoke(this, methodName, time);
        public void CancelInvoke() => Runtime.invokes.RemoveAll(i => i.owner == this);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Runtime.Call(this, methodName));
        public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartRoutine(this, routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Positions are world positions; a child's is its parent's plus its localPosition
    /// (parents' rotation and scale are ignored, as the game's 2D use allows).</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Holds this transform's own rotation and is never combined with its parents' rotations,
        /// whereas Unity's rotation is the world rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        [NonSerialized] Transform parentTrans;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTrans == null ? localPosition : parentTrans.position + localPosition;
            set => localPosition = parentTrans == null ? value : value - parentTrans.position;
        }

        public Transform parent
        {
            get => parentTrans;
            set
            {
                Vector3 world = position;
                parentTrans?.children.Remove(this);
                parentTrans = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Transform root => parentTrans == null ? this : parentTrans.root;
        public Transform GetChild(int index) => children[index];

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }
    }
}
