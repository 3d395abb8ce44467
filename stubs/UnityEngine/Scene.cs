// Stand-in for the Unity engine's player loop: the scene's objects, their messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines, Instantiate and Destroy.
// The host drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool buildingPrefab;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>While set, new objects are prefabs: outside the scene, given no messages.</summary>
        public static bool BuildingPrefab { get { return buildingPrefab; } set { buildingPrefab = value; } }

        public static IList<GameObject> Objects { get { return objects.AsReadOnly(); } }

        /// <summary>Destroys every object of the scene, with their OnDestroy.</summary>
        public static void Unload()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Destroy(go);
            objects.Clear();
        }

        /// <summary>A new run: no objects, time and input from zero, no saved keys.</summary>
        public static void Reset()
        {
            Unload();
            Time.Reset();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            GUILayout.Clear();
            SystemInfo.Reset();
        }

        public static void Frame()
        {
            Time.Advance();
            GameObject[] all = objects.ToArray();
            foreach (GameObject go in all)
                ForEachRunning(go, b => { if (!b.started) { b.started = true; Send(b, "Start"); } });
            foreach (GameObject go in all) ForEachRunning(go, b => Send(b, "Update"));
            foreach (GameObject go in all) ForEachRunning(go, b => Send(b, "LateUpdate"));
            GUILayout.BeginFrame();
            // OnGUI is sent once a frame in this stub, while Unity calls it for several events
            // each frame, layout and repaint among them.
            foreach (GameObject go in all) ForEachRunning(go, b => Send(b, "OnGUI"));
            // Coroutines resume after OnGUI in this stub, whereas Unity resumes yield null and
            // WaitForSeconds after Update and before LateUpdate.
            foreach (GameObject go in all)
                ForEachRunning(go, b =>
                {
                    MonoBehaviour mb = b as MonoBehaviour;
                    if (mb == null) return;
                    foreach (Coroutine co in mb.coroutines.ToArray())
                        if (go.active && mb.enabled) Step(co);
                    mb.coroutines.RemoveAll(c => c.done);
                });
            Input.Clear();
            GUILayout.Clear();
        }

        static void ForEachRunning(GameObject go, Action<Behaviour> action)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken && !b.destroyed && b.enabled && go.active) action(b);
            }
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                WaitForSeconds wait = co.waiting as WaitForSeconds;
                if (wait != null && Time.time < wait.until - 0.0001f) return;
                Coroutine inner = co.waiting as Coroutine;
                if (inner != null && !inner.done) return;
                co.waiting = null;
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    // the coroutine waiting on this one goes on in the same frame
                    if (co.done && co.waiter != null) Step(co.waiter);
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds)
                {
                    wait = (WaitForSeconds)y;
                    wait.until = Time.time + wait.seconds;
                    co.waiting = wait;
                    return;
                }
                if (y is Coroutine) { co.waiting = y; ((Coroutine)y).waiter = co; continue; }
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                return;
            }
        }

        internal static void Send(Component c, string method)
        {
            Type type = c.GetType();
            string key = type.FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && t != typeof(Component) && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, null);
                if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Awaken(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.active && !b.destroyed) Send(b, "OnEnable");
        }

        internal static void OnActivated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                if (!b.awoken) Awaken(b);
                else if (b.enabled) Send(b, "OnEnable");
            }
        }

        internal static void OnDeactivated(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken && b.enabled) Send(b, "OnDisable");
            }
        }

        internal static void Destroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                Behaviour b = c as Behaviour;
                // Only OnDestroy is sent, here and for whole objects below, unlike Unity, which
                // first calls OnDisable on an enabled behaviour of an active object it destroys.
                if (b != null && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken)
                {
                    if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }

        /// <summary>Clones a tree with its components and their field values; references inside the tree point at the clone.</summary>
        internal static Object Clone(Object original)
        {
            GameObject root = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            List<GameObject> made = new List<GameObject>();
            bool wasBuilding = buildingPrefab;
            buildingPrefab = false;
            CloneObjects(root, null, map, made);
            buildingPrefab = wasBuilding;
            foreach (GameObject go in made)
                foreach (Component c in go.components) Remap(c, map);
            GameObject copy = (GameObject)map[root];
            copy.name = root.name + "(Clone)";
            foreach (GameObject go in made)
                if (go.active)
                    foreach (Component c in go.components.ToArray()) Awaken(c);
            return map[original];
        }

        static void CloneObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            GameObject go = new GameObject(src.name);
            go.activeSelf = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            go.transform.parent = parent;
            made.Add(go);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones too, and
                // leaves other reference objects shared with the original, unlike Unity's
                // Instantiate, which copies serialized fields only and gives each serialized class
                // its own copy.
                Component copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.gameObject = go;
                Behaviour b = copy as Behaviour;
                if (b != null) { b.awoken = false; b.started = false; }
                MonoBehaviour mb = copy as MonoBehaviour;
                if (mb != null) typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Coroutine>());
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children) CloneObjects(child.gameObject, go.transform, map, made);
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = f.GetValue(c);
                    if (v is Object)
                    {
                        Object mapped;
                        if (map.TryGetValue((Object)v, out mapped)) f.SetValue(c, mapped);
                    }
                    else if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                        {
                            Object item = a.GetValue(i) as Object, mapped;
                            if (item != null && map.TryGetValue(item, out mapped)) a.SetValue(mapped, i);
                        }
                        f.SetValue(c, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType)
                    {
                        IList list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object item in (IList)v)
                        {
                            Object mapped;
                            list.Add(item is Object && map.TryGetValue((Object)item, out mapped) ? mapped : item);
                        }
                        f.SetValue(c, list);
                    }
                }
            }
            if (c is ICloneHook) ((ICloneHook)c).OnCloned(map);
        }
    }

    /// <summary>Stand-in hook: a component with inner state of its own copies it when cloned.</summary>
    public interface ICloneHook
    {
        void OnCloned(Dictionary<Object, Object> map);
    }

    class ReferenceComparer : IEqualityComparer<Object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();

        public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }

        public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
    }
}
