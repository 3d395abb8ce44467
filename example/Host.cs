/*
 * Runs the game's scripts from text commands. The constructor clears the scene, invokes every
 * public static parameterless Wire method in this assembly so the Builder tables and
 * Scenes.GameParts are filled, then every public static parameterless Reset in the game assembly,
 * and routes "UIPrefab/" loads to window prefabs built from their class. Run parses one line,
 * dispatches it, and turns any exception into a printed message. It then advances the scene by one
 * or more frames. Objects are addressed by a path suffix, and call, set and get reach members
 * through reflection, with Convert turning words into typed values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts: loads a scene, runs the player loop one frame after each
/// command, feeds input from commands and prints what the screen shows.
/// </summary>
public class Host
{
    /// <summary>A new run: empty scene, time from zero, no saved data.</summary>
    public Host()
    {
        Scene.Reset();
        AndroidUnityInteract.Reset();
        // A fixed seed makes random sequences repeat from run to run.
        UnityEngine.Random.seed = 0;
        foreach (Type t in typeof(Host).Assembly.GetTypes())
        {
            // Wire methods register sizes, values and wiring with Builder, so they must all run
            // before any scene or prefab is built. If two Wire methods register the same type, the
            // one that runs later replaces the earlier entry.
            MethodInfo wire = t.GetMethod("Wire", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (wire != null) wire.Invoke(null, null);
        }
        foreach (Type t in Builder.Game.GetTypes())
        {
            MethodInfo reset = t.GetMethod("Reset", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (reset != null) reset.Invoke(null, null);
        }
        // "UIPrefab/" is nine characters, so "UIPrefab/UI_VipWindow" builds
        // Prefabs.Window("UI_VipWindow"). Any other path resolves to null.
        Resources.resolver = path => path.StartsWith("UIPrefab/") ? Prefabs.Window(path.Substring(9)) : null;
    }

    /// <summary>Runs one command, then one frame (frames N runs N).</summary>
    public void Run(string line)
    {
        string text = line.Trim();
        int hash = text.IndexOf('#');
        // Anything after '#' is a comment. A line that is blank or only a comment returns before
        // any frame runs.
        if (hash >= 0) text = text.Substring(0, hash).Trim();
        if (text.Length == 0) return;
        Say("> " + text);
        // A null separator array splits on whitespace, and runs of spaces give no empty words.
        string[] w = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Every command runs one frame afterwards. "frames N" only changes this count, so it runs
        // N frames and does nothing else.
        int frames = 1;
        try
        {
            // A command missing a word throws IndexOutOfRangeException here, which the catch below
            // prints as an error.
            switch (w[0])
            {
                case "scene": Scenes.Load(w[1]); break;
                case "frames": frames = int.Parse(w[1]); break;
                case "call": Call(w); break;
                // The remaining words are joined again so values spanning several words, such as
                // "1 2 3" for a Vector3, reach Convert intact.
                case "set": Set(w[1], string.Join(" ", w.Skip(2))); break;
                case "get": Say(Show(Member(w[1], null))); break;
                case "click": Deliver(w[1], go => UIEventListener.Click(go)); break;
                case "press": Deliver(w[1], go => UIEventListener.Press(go, bool.Parse(w[2]))); break;
                case "drag": Drag(w[1], Parse(w[2])); break;
                case "key": Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "mouse": Input.SetMouseDown(); break;
                case "slider": GUILayout.SetSlider(int.Parse(w[1]), Parse(w[2])); break;
                case "show": ShowTree(w.Length > 1 ? w[1] : null); break;
                default: Say("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // Methods invoked through reflection wrap whatever they throw. Unwrapping reports the
            // game's own message.
            if (e is TargetInvocationException) e = e.InnerException;
            // A Refusal prints its message as it is. Every other exception gets an "error: "
            // prefix.
            Say(e is Refusal ? e.Message : "error: " + e.Message);
        }
        // Frames still run after an error or an unknown command, so each non-blank line advances
        // the game.
        for (int i = 0; i < frames; i++) Scene.Frame();
    }

    static void Say(string s) { Debug.Log(s); }

    static float Parse(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // ---- objects by path ----

    public static string PathOf(GameObject go)
    {
        string p = go.name;
        // Joins names from the root down, for example "UI Root/HUD/uiScrollPanel".
        for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    /// <summary>The objects whose path ends with PATH, active ones first.</summary>
    public static List<GameObject> Find(string path)
    {
        // A match must cover whole path segments: "HUD/x" matches "UI Root/HUD/x" but not "UI
        // Root/MyHUD/x". OrderBy is stable, so matches keep scene order within the active group
        // and the inactive group.
        return Scene.Objects.Where(g => { string p = PathOf(g); return p == path || p.EndsWith("/" + path); })
            .OrderBy(g => g.active ? 0 : 1).ToList();
    }

    static void Deliver(string path, Func<GameObject, bool> send)
    {
        List<GameObject> found = Find(path);
        if (found.Count == 0) { Say("no object " + path); return; }
        // send reports false when the event did not reach the object. The reason given depends on
        // whether the object is active.
        if (!send(found[0])) Say("dropped: " + path + (found[0].active ? " is not enabled" : " is not active"));
    }

    static void Drag(string path, float value)
    {
        List<GameObject> found = Find(path);
        // The first matching object that carries a UIScrollBar is the one driven.
        Component bar = found.Select(g => g.GetComponent(Builder.FindType("UIScrollBar"))).FirstOrDefault(c => c != null);
        if (bar == null) { Say("no scroll bar " + path); return; }
        bar.GetType().GetProperty("value").SetValue(bar, value);
    }

    void ShowTree(string path)
    {
        // Without a path, every root object is printed. With a path, only the first match is
        // printed, and active matches come first.
        IEnumerable<GameObject> roots = path == null
            ? Scene.Objects.Where(g => g.transform.parent == null)
            : Find(path).Take(1);
        foreach (GameObject go in roots) ShowTree(go, 0);
    }

    static void ShowTree(GameObject go, int depth)
    {
        // An inactive object hides its whole subtree from the listing.
        if (!go.active) return;
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2) + go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled) sb.Append(" \"" + label.text + "\"");
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled) sb.Append(" [" + sprite.spriteName + "]");
        UIButton button = go.GetComponent<UIButton>();
        if (button != null) sb.Append(button.isEnabled ? " (on)" : " (off)");
        UIWidget widget = go.GetComponent<UIWidget>();
        // Alpha and x-scale print only when they differ from 1. "0.##" gives at most two decimals,
        // so 0.5 prints "0.5".
        if (widget != null && widget.alpha < 1f) sb.Append(" alpha " + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        if (go.transform.localScale.x != 1f) sb.Append(" scale " + go.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
        Say(sb.ToString());
        for (int i = 0; i < go.transform.childCount; i++) ShowTree(go.transform.GetChild(i).gameObject, depth + 1);
    }

    // ---- call, set, get ----

    /// <summary>The first component of the type in the scene, or null.</summary>
    public static Component First(Type type)
    {
        // For a non-component type this returns null, which leaves Call with static methods only.
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        return Scene.Objects.Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
    }

    /// <summary>VIP points, the VIP gift and the VIP bonuses come only from purchases, which the billing
    /// stand-in never makes: call and set refuse these types (the window opens through its creator).</summary>
    static readonly string[] Guarded = { "VipDailyBonusLoader", "UI_Shop_VipGet", "UI_VipWindow", "PropertyAdd" };

    static void Guard(Type type)
    {
        if (Guarded.Contains(type.Name)) throw new Refusal();
    }

    void Call(string[] w)
    {
        Type type = Builder.FindType(w[1]);
        if (type == null) throw new Exception("no type " + w[1]);
        Guard(type);
        // With no component in the scene, target is null and the flags below leave out instance
        // methods.
        Component target = First(type);
        List<string> args = w.Skip(3).ToList();
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | (target != null ? BindingFlags.Instance : 0);
        List<MethodInfo> methods = type.GetMethods(flags).Where(m => m.Name == w[2]).ToList();
        if (methods.Count == 0) throw new Exception("no method " + w[1] + "." + w[2]);
        Exception last = null;
        // Overloads are tried by how close their parameter count is to the word count: with two
        // words, a two-parameter overload comes before one- or three-parameter ones. Only argument
        // conversion failures move on to the next overload. Exceptions thrown by the invoked
        // method propagate.
        foreach (MethodInfo m in methods.OrderBy(m => Math.Abs(m.GetParameters().Length - args.Count)))
        {
            object[] values;
            try { values = Arguments(m.GetParameters(), args); }
            catch (Exception e) { last = e; continue; }
            object r = m.Invoke(m.IsStatic ? null : target, values);
            if (m.ReturnType != typeof(void)) Say(Show(r));
            return;
        }
        // No overload accepted the words, so the last conversion error is reported.
        throw last;
    }

    static object[] Arguments(ParameterInfo[] ps, List<string> args)
    {
        object[] values = new object[ps.Length];
        int at = 0;
        for (int i = 0; i < ps.Length; i++)
        {
            // Once the words run out, later parameters take their defaults. Object-typed
            // parameters with no default get null.
            if (at >= args.Count)
            {
                if (!ps[i].HasDefaultValue && ps[i].ParameterType != typeof(object)) throw new Exception("missing argument " + ps[i].Name);
                values[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
                continue;
            }
            // Convert can consume several words (vectors, constructor arguments), so at advances
            // by what it actually used.
            values[i] = Convert(ps[i].ParameterType, args, ref at);
        }
        // Leftover words reject this overload, so Call tries the next one.
        if (at < args.Count) throw new Exception("too many arguments");
        return values;
    }

    /// <summary>Reads one value of the type from args, from index at on.</summary>
    public static object Convert(Type type, List<string> args, ref int at)
    {
        // Reads one word. Multi-word types read more below through at.
        string s = args[at++];
        if (type == typeof(string)) return s;
        // For an object parameter the word is tried in this order: as "EnumType.Member", as a
        // class name built from the words that follow, as an int, as a float, as "null", and
        // finally as a plain string.
        if (type == typeof(object))
        {
            int dot = s.IndexOf('.');
            Type et = dot > 0 ? Builder.FindType(s.Substring(0, dot)) : null;
            if (et != null && et.IsEnum) return Enum.Parse(et, s.Substring(dot + 1));
            Type ct = Builder.FindType(s);
            if (ct != null && ct.IsClass)
            {
                int start = at;
                // Constructors with the most parameters are tried first. Each attempt reads from
                // start into pos, so a failed attempt consumes nothing, and at moves only on
                // success. Constructors needing more words than remain are skipped.
                foreach (ConstructorInfo c in ct.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
                {
                    try
                    {
                        int pos = start;
                        ParameterInfo[] ps = c.GetParameters();
                        if (ps.Length > args.Count - start) continue;
                        object[] vals = new object[ps.Length];
                        for (int i = 0; i < ps.Length; i++) vals[i] = Convert(ps[i].ParameterType, args, ref pos);
                        at = pos;
                        return c.Invoke(vals);
                    }
                    catch (Exception) { }
                }
                throw new Exception("can't construct " + s);
            }
            int n;
            if (int.TryParse(s, out n)) return n;
            float f;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            if (s == "null") return null;
            return s;
        }
        // "null" is accepted for reference types only.
        if (s == "null" && !type.IsValueType) return null;
        if (type.IsEnum)
        {
            // Both "Member" and "EnumType.Member" work, because the part after the last dot is
            // what gets parsed.
            int dot = s.LastIndexOf('.');
            return Enum.Parse(type, dot >= 0 ? s.Substring(dot + 1) : s);
        }
        if (type == typeof(bool)) return bool.Parse(s);
        if (type == typeof(int)) return int.Parse(s);
        if (type == typeof(float)) return Parse(s);
        if (type == typeof(Vector2)) return new Vector2(Parse(s), Parse(args[at++]));
        if (type == typeof(Vector3)) return new Vector3(Parse(s), Parse(args[at++]), Parse(args[at++]));
        // Three words are read as Euler angles in degrees, so "0 90 0" is a quarter turn about y.
        if (type == typeof(Quaternion)) return Quaternion.Euler(Parse(s), Parse(args[at++]), Parse(args[at++]));
        if (typeof(Texture).IsAssignableFrom(type))
        {
            // The texture is created empty and only named by the word.
            Texture texture = (Texture)Activator.CreateInstance(type);
            texture.name = s;
            return texture;
        }
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            // The word is an object path, and active matches win. For component types,
            // GetComponent on that object decides the result.
            GameObject go = Find(s).FirstOrDefault();
            if (go == null) throw new Exception("no object " + s);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            return go.GetComponent(type);
        }
        // For non-Unity types, a word naming a compatible class is stepped back with at-- and
        // reread as an object, which constructs it from the words that follow.
        Type named = typeof(UnityEngine.Object).IsAssignableFrom(type) ? null : Builder.FindType(s);
        if (named != null && named.IsClass && type.IsAssignableFrom(named)) { at--; return Convert(typeof(object), args, ref at); }
        throw new Exception("can't read " + type.Name);
    }

    /// <summary>
    /// Floats print culture-invariant, and lists print their items recursively, for example "[1,
    /// 2.5, null]".
    /// </summary>
    static string Show(object v)
    {
        if (v == null) return "null";
        if (v is float) return ((float)v).ToString(CultureInfo.InvariantCulture);
        if (v is System.Collections.IList)
        {
            List<string> items = new List<string>();
            foreach (object o in (System.Collections.IList)v) items.Add(Show(o));
            return "[" + string.Join(", ", items) + "]";
        }
        return v.ToString();
    }

    /// <summary>The static member, or the member of the first component of the type, then members of
    /// that (TYPE.MEMBER.MEMBER…); the last one set when a value is given.</summary>
    static object Member(string name, string value)
    {
        // Walks a dotted path: each name after the type is looked up on the declared type of the
        // previous member, so "GameCtrl.a.b" reads a, then b of a's value.
        string[] parts = name.Split('.');
        Type type = Builder.FindType(parts[0]);
        if (type == null) throw new Exception("no type " + parts[0]);
        object target = null;
        bool first = true;
        for (int i = 1; i < parts.Length; i++)
        {
            // Only set is guarded. The check covers every type along the path, so a set reaching
            // through a guarded type is refused.
            if (value != null) Guard(type);
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            FieldInfo f = type.GetField(parts[i], flags);
            PropertyInfo p = f == null ? type.GetProperty(parts[i], flags) : null;
            if (f == null && p == null) throw new Exception("no member " + parts[i] + " in " + type.Name);
            // A property counts as static when its getter, or its setter if it has no getter, is
            // static. Non-public accessors are included.
            bool isStatic = f != null ? f.IsStatic : (p.GetGetMethod(true) ?? p.GetSetMethod(true)).IsStatic;
            // A null value partway along the path ends the walk with null instead of throwing.
            if (!isStatic && target == null && !first) return null;
            if (first && !isStatic)
            {
                // Only the first member can take its instance from the scene, as the first
                // component of the type.
                target = First(type);
                if (target == null) throw new Exception("no " + type.Name + " in the scene");
            }
            first = false;
            if (isStatic) target = null;
            Type mt = f != null ? f.FieldType : p.PropertyType;
            // Only the last member is assigned. The value is split on single spaces and converted
            // to that member's declared type.
            if (value != null && i == parts.Length - 1)
            {
                List<string> args = value.Split(' ').ToList();
                int at = 0;
                object v = Convert(mt, args, ref at);
                if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
            }
            // The member is read back after any assignment, so set prints the stored value.
            target = f != null ? f.GetValue(target) : p.GetValue(target);
            // The next lookup uses the declared type, not the runtime type of the value.
            type = mt;
        }
        return target;
    }

    static void Set(string name, string value)
    {
        Say(Show(Member(name, value)));
    }
}

/// <summary>A command the host refuses: VIP points, gifts and bonuses come only from purchases.</summary>
public class Refusal : Exception
{
    /// <summary>
    /// Printed by Run without the "error: " prefix.
    /// </summary>
    public Refusal() : base("refused: VIP points, gifts and bonuses come only from purchases") { }
}
