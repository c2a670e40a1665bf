// Stands in for the Unity engine's static services: Debug, Screen, Input, PlayerPrefs, Random,
// Resources, and the attributes the scripts carry. Input is set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Writes the message to standard output with Console.WriteLine, unlike Unity, which sends
        /// it to the editor console and the player log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum KeyCode { None, UpArrow, DownArrow, RightArrow, LeftArrow, Space, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        // Keys that went down since the last frame ended.
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        // The host holds and releases keys.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) { if (held.Add(key)) pressed.Add(key); } else held.Remove(key);
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

        internal static void EndFrame() { pressed.Clear(); }

        public static float GetAxisRaw(string axisName)
        {
            // Only the arrow keys drive the two axes here, and any other axis name gives 0;
            // Unity's default input settings also map A/D and W/S to these axes, and Unity throws
            // an ArgumentException for an axis name that is not set up.
            if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
            return 0f;
        }
    }

    // In memory for the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // The int maximum is exclusive.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        // The float maximum is inclusive.
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    // Reads Resources/<path>.* beside the assemblies: a .prefab lists component types (one a line,
    // '#' starts a comment) for a prefab asset named after the file; .xml and .txt become a TextAsset.
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object cached)) return cached;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            Object asset;
            if (file.EndsWith(".prefab"))
            {
                var go = new GameObject(Path.GetFileName(path), true);
                foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")))
                    go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line)).First(t => t != null));
                asset = go;
            }
            else asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return loaded[path] = asset;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
        public Type type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}
