// Stand-in for the Unity engine's services: simulated Time, Debug (lines kept for the host),
// PlayerPrefs (saved to the file UNITY_PREFS_FILE names), Input set by the host, Application,
// Screen, Cursor and SceneManager over the scenes the host registers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            // Any timeScale is used as set, including negative values, which make time run
            // backwards here; Unity rejects negative values.
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Add("[log] ", message);
        public static void LogWarning(object message) => Add("[warning] ", message);
        public static void LogError(object message) => Add("[error] ", message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        static void Add(string kind, object message) => Engine.Log.Add(kind + (message ?? "Null"));
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;
        internal static string FilePath => Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");

        static PlayerPrefs() { Reload(); }

        /// <summary>Reads the saved file again (or starts empty when no file is set).</summary>
        internal static void Reload()
        {
            values.Clear();
            dirty = false;
            string path = FilePath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                switch (p[0])
                {
                    case "i": values[key] = int.Parse(v, CultureInfo.InvariantCulture); break;
                    case "f": values[key] = float.Parse(v, CultureInfo.InvariantCulture); break;
                    default: values[key] = v; break;
                }
            }
        }

        public static void Save()
        {
            string path = FilePath;
            dirty = false;
            if (string.IsNullOrEmpty(path)) return;
            File.WriteAllLines(path, values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        internal static void Flush() { if (dirty) Save(); }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");

        public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
        public static void SetFloat(string key, float value) { values[key] = value; dirty = true; }
        public static void SetString(string key, string value) { values[key] = value; dirty = true; }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); dirty = true; }

        /// <summary>The saved keys and values, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToArray();
    }

    public enum KeyCode { L }

    /// <summary>Input the host sets: axes (no key or mouse button is ever down).</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        internal static void Reset() { Axes.Clear(); mousePosition = default; }

        /// <summary>
        /// The host's value is returned exactly as set, with none of the smoothing Unity applies to
        /// GetAxis.
        /// </summary>
        public static float GetAxis(string name) => Axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        /// <summary>
        /// Always false here, unlike Unity, which reports whether the key went down this frame;
        /// GetMouseButtonDown below is likewise always false.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButtonDown(int button) => false;
    }

    public enum SystemLanguage { English, Turkish, Spanish, Portuguese }

    /// <summary>Application: identifier and version from UNITY_APP_ID and UNITY_APP_VERSION; OpenURL prints the address.</summary>
    public static class Application
    {
        public static string identifier => Environment.GetEnvironmentVariable("UNITY_APP_ID") ?? "com.example.game";
        public static string version => Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0";
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
        public static void OpenURL(string url) => Engine.Log.Add("[url] " + url);
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height;
    }

    /// <summary>Screen: the size comes from UNITY_SCREEN ("1920x1080" by default).</summary>
    public static class Screen
    {
        static Resolution? set;
        static Resolution Native
        {
            get
            {
                string[] p = (Environment.GetEnvironmentVariable("UNITY_SCREEN") ?? "1920x1080").Split('x');
                return new Resolution { width = int.Parse(p[0]), height = int.Parse(p[1]), refreshRate = 60 };
            }
        }
        public static Resolution currentResolution => Native;
        public static int width => (set ?? Native).width;
        public static int height => (set ?? Native).height;
        public static bool fullScreen = true;
        public static void SetResolution(int width, int height, bool fullscreen) { set = new Resolution { width = width, height = height, refreshRate = 60 }; fullScreen = fullscreen; }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int index, string name) { buildIndex = index; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.ActiveScene;
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, null, 0);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, null, 3);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(-1, sceneName, 3);
    }
}
