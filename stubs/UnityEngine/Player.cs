// Stand-in for UnityEngine's Time, Input, Debug, PlayerPrefs, Application and Screen: own code.
// PlayerPrefs live in memory, and in a file when the host names one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = Runtime.FixedStep;
        public static float timeScale = 1;
        public static float time;
    }

    public enum KeyCode { None, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host's key: a press counts as GetKeyDown on the next frame only.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) pressed.Add(key);
            if (!isDown) held.Remove(key);
        }

        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); pressed.Clear(); down.Clear(); }
        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Keeps the prefs in path: loads it now and rewrites it on each change.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : (object)float.Parse(p[2], CultureInfo.InvariantCulture);
            }
        }

        internal static void Clear() { values.Clear(); file = null; }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" +
                ((IFormattable)p.Value).ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool isEditor => false;
        /// <summary>Loads the scene that the host registered under index, at the end of the frame.</summary>
        public static void LoadLevel(int index) => Runtime.RequestLevel(index);
        public static void Quit() => Runtime.RequestQuit();
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }
}
