// Stand-in for the Unity engine's services: frame-driven time, input set by the host, Debug to standard
// output, PlayerPrefs in memory, Random, Resources, Application, SystemInfo, Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Real seconds that one frame lasts.</summary>
        public const float Step = 0.02f;

        static float _timeScale = 1;

        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        /// <summary>
        /// Each frame adds the fixed Step to realtimeSinceStartup, so real time follows frames
        /// rather than the wall clock as in Unity. Time.time adds the same Step scaled by
        /// timeScale.
        /// </summary>
        internal static void Advance()
        {
            realtimeSinceStartup += Step;
            time += Step * _timeScale;
        }

        internal static void Reset()
        {
            time = realtimeSinceStartup = 0;
            _timeScale = 1;
        }
    }

    public enum KeyCode { None, Escape, Return, Space, Home, Menu, Backspace }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The host sets a key or the mouse button for the next frame; there are no touches.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouseDown;
        /// <summary>
        /// This array is always empty, so touchCount is always 0, unlike Unity on a touch device.
        /// </summary>
        static readonly Touch[] touches = new Touch[0];

        public static void SetKeyDown(KeyCode key) { keys.Add(key); }

        public static void SetMouseDown() { mouseDown = true; }

        internal static void Clear()
        {
            keys.Clear();
            mouseDown = false;
        }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Debug
    {
        public static TextWriter output = Console.Out;

        public static void Log(object message) { output.WriteLine(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Errors and warnings are written to the same output as Log, with no level, and the
        /// warning's context is ignored.
        /// </summary>
        public static void LogError(object message) { Log(message); }
        public static void LogWarning(object message, Object context) { Log(message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> keys = new Dictionary<string, object>();

        public static int GetInt(string key, int def = 0) { object v; return keys.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static void SetInt(string key, int value) { keys[key] = value; }
        public static void DeleteAll() { keys.Clear(); }
    }

    public static class Random
    {
        /// <summary>
        /// Every run starts from seed 0 and so gives the same sequence until seed is set.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int mSeed;

        public static int seed { get { return mSeed; } set { mSeed = value; rng = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Prefabs the host registered, or on demand from its resolver; else a text file from the output's Resources folder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Func<string, Object> resolver;

        public static Object Load(string path)
        {
            Object o;
            if (registered.TryGetValue(path, out o)) return o;
            if (resolver != null && (o = resolver(path)) != null)
            {
                registered[path] = o;
                return o;
            }
            foreach (string ext in new[] { ".csv", ".txt", ".bytes", "" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    public static class Application
    {
        /// <summary>
        /// This only logs the name, and no scene loads, unlike Unity.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel(" + name + ")");
        }

    }

    public static class SystemInfo
    {
        static int memory;

        /// <summary>This machine's memory, in megabytes, unless the host set another device's (a weak phone).</summary>
        public static int systemMemorySize
        {
            get { return memory > 0 ? memory : (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
            set { memory = value; }
        }

        internal static void Reset() { memory = 0; }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }
}
