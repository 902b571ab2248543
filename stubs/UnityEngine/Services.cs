// Stand-in for the Unity engine's services: simulated Time, Debug (lines kept for the host),
// PlayerPrefs (saved to the file UNITY_PREFS_FILE names), Input set by the host, Application,
// Screen, Cursor, Resources and SceneManager over the scenes the host registers.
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
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;
        internal static float levelLoadTime;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * timeScale;
            time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild = true;
        public static void Log(object message) => Add("[log] ", message);
        public static void Log(object message, Object context) => Add("[log] ", message);
        public static void LogWarning(object message) => Add("[warning] ", message);
        public static void LogWarning(object message, Object context) => Add("[warning] ", message);
        public static void LogError(object message) => Add("[error] ", message);
        public static void LogError(object message, Object context) => Add("[error] ", message);
        public static void LogException(Exception e) => Add("[exception] ", e);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        static void Add(string kind, object message) => Engine.Log.Add(kind + (message ?? "Null"));
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool dirty;
        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PREFS_FILE");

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
        public static void DeleteKey(string key) { values.Remove(key); dirty = true; }
        public static void DeleteAll() { values.Clear(); dirty = true; }

        /// <summary>The saved keys and values, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToArray();
    }

    public enum KeyCode { None, Escape, Return, Space, Tab, Backspace, Mouse0, Mouse1, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, LeftShift, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public int fingerId; public Vector2 position; public Vector2 deltaPosition; public TouchPhase phase; }

    /// <summary>Input the host sets: axes, buttons and keys (a key or button is "down" in the frame it is set).</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<string> Held = new HashSet<string>();
        static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>();
        public static Vector3 mousePosition;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
        public static bool multiTouchEnabled;

        public static void Press(string name) { Held.Add(name); downFrame[name] = Time.frameCount + 1; }
        public static void Release(string name) { Held.Remove(name); }
        internal static void Reset() { Axes.Clear(); Held.Clear(); downFrame.Clear(); mousePosition = default; }

        public static float GetAxis(string name) => Axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetButton(string name) => Held.Contains(name);
        public static bool GetButtonDown(string name) => downFrame.TryGetValue(name, out int f) && f == Time.frameCount;
        public static bool GetButtonUp(string name) => false;
        public static bool GetKey(KeyCode key) => Held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetKeyDown(string key) => GetButtonDown(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => Held.Contains("Mouse" + button);
        public static bool GetMouseButtonDown(int button) => GetButtonDown("Mouse" + button);
        public static bool GetMouseButtonUp(int button) => false;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, LinuxPlayer, OSXEditor }
    public enum SystemLanguage { English, Turkish, German, French, Spanish, Russian, Portuguese, Italian, Japanese, Chinese, Korean, Arabic, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>Application: identifier and version from UNITY_APP_ID and UNITY_APP_VERSION; OpenURL prints the address.</summary>
    public static class Application
    {
        public static string identifier => Environment.GetEnvironmentVariable("UNITY_APP_ID") ?? "com.example.game";
        public static string bundleIdentifier => identifier;
        public static string version => Environment.GetEnvironmentVariable("UNITY_APP_VERSION") ?? "1.0";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string persistentDataPath => Path.GetTempPath();
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Engine.Log.Add("[url] " + url);
        public static void Quit() => Engine.Log.Add("[quit]");
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => width + " x " + height;
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight, AutoRotation }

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
        public static float dpi => 160f;
        public static bool fullScreen = true;
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int width, int height, bool fullscreen) { set = new Resolution { width = width, height = height, refreshRate = 60 }; fullScreen = fullscreen; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    /// <summary>Resources.Load hands out the prefabs the host registered by name.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Engine.Prefab(path);
        public static T Load<T>(string path) where T : Object => Engine.Prefab(path) as T;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int index, string name) { buildIndex = index; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
        public bool isLoaded => buildIndex >= 0;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.ActiveScene;
        public static int sceneCountInBuildSettings => Engine.SceneCount;
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, null, 0);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(-1, sceneName, 0);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(sceneBuildIndex);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, null, 3);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestLoad(-1, sceneName, 3);
    }
}
