// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// live objects in a scene the host drives, with Unity's Awake/Start, message and destroy rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
        }

        static bool Dead(Object o) { return o is null || o.destroyed; }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Spawn(original, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Spawn(original, t => { t.position = position; t.rotation = rotation; });
        }

        static Object Spawn(Object original, Action<Transform> place)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject prefab = original as GameObject;
            // Only prefabs registered with the host can be cloned here; Unity's Instantiate copies
            // any object, including scene objects and components.
            if (prefab?.build == null) throw new NotSupportedException("Only prefabs are instantiated here.");
            Host.building++;
            GameObject copy;
            try
            {
                copy = new GameObject(prefab.name + "(Clone)");
                prefab.build(copy);
                place?.Invoke(copy.transform);
            }
            finally { Host.building--; }
            Host.Print("[prefab] " + prefab.path);
            Host.WakePending();
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Host.destroys.Add((obj, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Marks the root of the hierarchy, even for a child object; Unity applies
            // DontDestroyOnLoad only to root objects and warns for others.
            go.transform.Root.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, persistent;
        internal Action<GameObject> build;
        internal string path;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Host.live.Add(this);
            foreach (Type type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        // A prefab asset: not in the scene; Instantiate runs build on a fresh root.
        internal GameObject(string path, Action<GameObject> build)
        {
            name = path.Substring(path.LastIndexOf('/') + 1);
            this.path = path;
            this.build = build;
            Attach(new Transform());
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.WakePending();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                Host.behaviours.Add(mb);
                // Only Awake is sent here; OnEnable, and OnDisable on SetActive(false), are never
                // called, unlike Unity.
                if (Host.building == 0 && path == null && !destroyed && activeInHierarchy) Host.Awaken(mb);
            }
            return c;
        }

        Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Matches the object's own name only; in Unity a name containing '/' is followed as a
            // path through the hierarchy.
            return Host.live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Receive(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName)
        {
            bool received = false;
            for (Transform t = transform; !(t is null); t = t.parent)
                received |= t.gameObject.Receive(methodName, null);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        bool Receive(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Host.Call(mb, methodName, value, true);
            return received;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Timer(this, methodName, time)); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(t => t.owner == this && t.method == methodName); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, null).Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.Timer step = new Host.Timer(this, routine);
            if (step.Advance()) Host.coroutines.Add(step);
            return new Coroutine();
        }
    }

    public sealed class Coroutine { }
}
