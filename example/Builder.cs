using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds objects from a script's class the way an inspector would have wired them: a child named after
/// each field that holds a widget, GameObject, Transform or sub-window, recursively.
/// </summary>
public static class Builder
{
    /// <summary>Sizes of the lists the code indexes, by "Type.field".</summary>
    public static readonly Dictionary<string, int> ListSizes = new Dictionary<string, int>();

    /// <summary>Values an inspector would hold that a child can't give, by "Type.field".</summary>
    public static readonly Dictionary<string, Func<object>> Values = new Dictionary<string, Func<object>>();

    /// <summary>Wiring done once an object is built, by its type.</summary>
    public static readonly Dictionary<Type, Action<Component>> Wiring = new Dictionary<Type, Action<Component>>();

    public static Assembly Game { get { return typeof(UIBase).Assembly; } }

    public static Type FindType(string name)
    {
        foreach (Assembly a in new[] { Game, typeof(GameObject).Assembly })
            foreach (Type t in a.GetTypes())
                if (t.Name == name && !t.IsNested) return t;
        return null;
    }

    /// <summary>A prefab (outside the scene, no messages) holding a component of the type.</summary>
    public static GameObject Prefab(Type type, string name)
    {
        bool was = Scene.BuildingPrefab;
        Scene.BuildingPrefab = true;
        try { return Build(type, name, null, new List<Component>()).gameObject; }
        finally { Scene.BuildingPrefab = was; }
    }

    /// <summary>Puts a copy of a prefab into the scene under its own name; Awake runs once it is wired.</summary>
    public static GameObject Spawn(GameObject prefab, Transform parent = null)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    public static Component Build(Type type, string name, Transform parent, List<Component> ancestors)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        Component c = go.AddComponent(type);
        if (type.Assembly != Game) return c;
        ancestors.Add(c);
        for (Type t = type; t != null && t.Assembly == Game; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetCustomAttribute<HideInInspector>() != null || f.IsInitOnly) continue;
                Func<object> value;
                if (Values.TryGetValue(t.Name + "." + f.Name, out value)) { f.SetValue(c, value()); continue; }
                Type ft = f.FieldType;
                if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    int n;
                    if (!ListSizes.TryGetValue(t.Name + "." + f.Name, out n)) continue;
                    Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                    IList list = ft.IsArray ? (IList)Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < n; i++)
                    {
                        object item = Child(et, f.Name + i, go.transform, ancestors);
                        if (ft.IsArray) list[i] = item; else list.Add(item);
                    }
                    f.SetValue(c, list);
                    continue;
                }
                object child = Child(ft, f.Name, go.transform, ancestors);
                if (child != null) f.SetValue(c, child);
            }
        }
        ancestors.Remove(c);
        foreach (KeyValuePair<Type, Action<Component>> w in Wiring)
            if (w.Key.IsAssignableFrom(type)) w.Value(c);
        return c;
    }

    static object Child(Type ft, string name, Transform parent, List<Component> ancestors)
    {
        if (ft == typeof(GameObject)) { GameObject g = new GameObject(name); g.transform.parent = parent; return g; }
        if (ft == typeof(Transform)) { GameObject g = new GameObject(name); g.transform.parent = parent; return g.transform; }
        if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract) return null;
        Component up = ancestors.LastOrDefault(a => ft.IsInstanceOfType(a));
        if (up != null) return up;
        if (ancestors.Count > 8) return null;
        return Build(ft, name, parent, ancestors);
    }
}
