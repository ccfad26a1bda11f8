// Stand-in for the Unity engine (UnityEngine): Application, PlayerPrefs, Debug, Time, Input, Screen, SystemInfo, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek,
        Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        static string persistent, temp, data;
        static string Dir(ref string field, string name)
        {
            // Paths default to folders under the system temp directory, created on every read; the
            // setters have no counterpart in Unity, where these paths are read-only and set by the
            // device.
            if (field == null) field = Path.Combine(Path.GetTempPath(), "unity-standin", name);
            Directory.CreateDirectory(field);
            return field;
        }
        public static string persistentDataPath { get { return Dir(ref persistent, "persistent"); } set { persistent = value; } }
        public static string temporaryCachePath { get { return Dir(ref temp, "cache"); } set { temp = value; } }
        public static string dataPath { get { return Dir(ref data, "data"); } set { data = value; } }
        /// <summary>
        /// These values are fixed defaults that a test may change; in Unity, version through
        /// internetReachability are read-only and come from the device.
        /// </summary>
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.game";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// Links are only recorded in openedURLs; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); }
        /// <summary>
        /// Quitting only sets quitRequested and the program keeps running, unlike a Unity player,
        /// which closes.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        public static void Quit(int exitCode) { quitRequested = true; }
        internal static void Reset() { openedURLs.Clear(); quitRequested = false; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        public static void LoadLevelAdditive(string name) { SceneManager.LoadScene(name, LoadSceneMode.Additive); }
        public static void LoadLevelAdditive(int index) { SceneManager.LoadScene(index, LoadSceneMode.Additive); }
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
    }

    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.json";
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        static Dictionary<string, object> Prefs
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, FileName);
                // Pointing Application.persistentDataPath elsewhere switches to another prefs file
                // on the next access; Unity keeps its prefs outside that folder.
                if (path != loadedFrom) Load(path);
                return prefs;
            }
        }

        public static void Reload() { loadedFrom = null; }

        static void Load(string path)
        {
            prefs = new Dictionary<string, object>();
            loadedFrom = path;
            if (!File.Exists(path)) return;
            foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
            {
                var v = kv.Value.Substring(2);
                switch (kv.Value[0])
                {
                    case 'i': prefs[kv.Key] = int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                    case 'f': prefs[kv.Key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
                    default: prefs[kv.Key] = v; break;
                }
            }
        }

        // Every change is written to the file when it is made, so there is nothing left to save.
        public static void Save() { }

        static void Write()
        {
            var d = Prefs.ToDictionary(kv => kv.Key, kv => kv.Value is int i ? "i:" + i.ToString(System.Globalization.CultureInfo.InvariantCulture)
                : kv.Value is float f ? "f:" + f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : "s:" + kv.Value);
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
        }

        static readonly object gate = new object();
        static void Set(string key, object value) { lock (gate) { Prefs[key] = value; Write(); } }
        static T Get<T>(string key, T defaultValue) { lock (gate) { object v; return Prefs.TryGetValue(key, out v) && v is T t ? t : defaultValue; } }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) if (Prefs.Remove(key)) Write(); }
        public static void DeleteAll() { lock (gate) { Prefs.Clear(); Write(); } }
    }

    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();
        public static bool echo = true;
        static void Write(LogType type, object message)
        {
            var s = (type == LogType.Log ? "" : type + ": ") + (message == null ? "Null" : message.ToString());
            lock (logs) logs.Add(s);
            if (echo) Console.WriteLine(s);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // realtimeSinceStartup moves only with simulated frames here, not with the wall clock
            // as in Unity.
            realtimeSinceStartup += dt;
        }
        internal static void LevelLoaded() { timeSinceLevelLoad = 0; }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
        public static readonly List<Touch> touchList = new List<Touch>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        internal static void EndFrame() { keysDown.Clear(); mouseDown.Clear(); mouseUp.Clear(); }
        internal static void Reset() { EndFrame(); touchList.Clear(); mousePosition = Vector3.zero; }
    }


    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;
        /// <summary>
        /// The safe area is always the whole screen here; Unity leaves out notches and system bars
        /// on devices that have them.
        /// </summary>
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed values a test may set; in Unity both are read-only and describe the real device.
        /// </summary>
        public static string deviceModel { get; set; } = "Generic Android";
        public static int systemMemorySize { get; set; } = 4096;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are filled as well as fields, and a top-level JSON array is accepted;
        /// Unity's JsonUtility fills only serializable fields and needs an object at the top.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
}
