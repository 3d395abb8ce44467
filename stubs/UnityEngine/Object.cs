// Stand-in for the Unity engine (Unity 3-era API): objects, components and their life, as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a)) return IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Scene.Clone(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Scene.Clone(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }

        /// <summary>
        /// Destroy acts at once in this stub, just as DestroyImmediate does, unlike Unity, where
        /// Destroy waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o) { Scene.Destroy(o); }

        public static void DestroyImmediate(Object o) { Scene.Destroy(o); }

    }

    public class GameObject : Object
    {
        internal bool activeSelf = true;
        internal bool isPrefab;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            isPrefab = Scene.buildingPrefab;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!isPrefab) Scene.objects.Add(this);
        }

        /// <summary>The object's own flag (Unity 3): a parent's flag does not reach its children.</summary>
        public bool active
        {
            get { return activeSelf && !destroyed; }
            set
            {
                if (value == activeSelf) return;
                activeSelf = value;
                if (isPrefab || destroyed) return;
                if (value) Scene.OnActivated(this);
                else Scene.OnDeactivated(this);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActiveRecursively(state);
        }

        public T GetComponent<T>() where T : class { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// <summary>
        /// includeInactive is ignored and inactive children are always gathered, unlike Unity,
        /// which leaves out inactive objects unless the flag is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = true) where T : class
        {
            List<T> list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list) where T : class
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) list.Add(c as T);
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Collect(list);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!isPrefab && active) Scene.Awaken(c);
            return c;
        }

        /// <summary>
        /// A component without the method is skipped silently here, unlike Unity, whose default
        /// logs an error when no component receives the message.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name
        {
            get { return gameObject == null ? base.name : gameObject.name; }
            set { if (gameObject == null) base.name = value; else gameObject.name = value; }
        }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = true) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if (gameObject != null && !gameObject.isPrefab && gameObject.active && awoken)
                    Scene.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool awoken;
        internal bool started;
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal Coroutine waiter;
        internal bool done;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        internal float until = -1;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Animation animation { get { return GetComponent<Animation>(); } }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            Scene.Step(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.done = true;
            coroutines.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
