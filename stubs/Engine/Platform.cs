// Stand-in for the engine: input, saved settings, the application, logging, the camera and the
// screen, JSON, the social platform and the attributes the scripts use. The host presses keys and
// points the saves at a folder of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Escape, Space, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, KeypadEnter, LeftShift }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();

        internal static void Reset() { held.Clear(); }

        /// <summary>Host: the key goes down in the next frame and stays down until released.</summary>
        public static void Press(KeyCode key) { held[key] = Time.frameCount + 1; }

        public static void Release(KeyCode key) { held.Remove(key); }

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return held.TryGetValue(key, out int frame) && frame == Time.frameCount; }
        public static bool anyKey { get { return held.Count > 0; } }

        /// <summary>The arrow keys, or A/D and W/S, with no smoothing.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            throw new ArgumentException("Input Axis " + axisName + " is not set up");
        }

        static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }
    }

    /// <summary>Settings kept in a file under Application.persistentDataPath, written at the end of a frame that changed them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool changed;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; changed = false; }

        internal static void Flush()
        {
            if (!changed) return;
            changed = false;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            changed = true;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Values are stored as untyped text. So GetInt reads any stored text that parses as an
            // integer, including text saved with SetString, and GetString returns numbers saved
            // with SetInt. Unity keeps each key's type and gives the default for a key of the
            // other type.
            return Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public enum SystemLanguage { English, Portuguese, ChineseSimplified, Unknown }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallback;
        static string dataPath;
        static bool quitCancelled;

        /// <summary>The application has ended (Quit went through).</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>The addresses opened, newest last: there is no browser or store here.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static int targetFrameRate = -1;

        public static string persistentDataPath { get { return dataPath; } }

        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>From the machine's UI culture, so LANG chooses it.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                if (lang == "pt") return SystemLanguage.Portuguese;
                if (lang == "zh") return SystemLanguage.ChineseSimplified;
                return lang == "en" || lang == "iv" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        internal static void Reset(string path)
        {
            if (dataPath != null && Directory.Exists(dataPath)) PlayerPrefs.Flush();
            dataPath = path ?? Path.Combine(AppContext.BaseDirectory, "SaveData");
            PlayerPrefs.Reload();
            logCallback = null;
            hasQuit = false;
            openedURLs.Clear();
            targetFrameRate = -1;
        }

        /// <summary>Sends OnApplicationQuit; the application ends unless CancelQuit was called then.</summary>
        public static void Quit()
        {
            quitCancelled = false;
            foreach (GameObject go in GameObject.Live())
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList()) m.Message("OnApplicationQuit");
            if (!quitCancelled) hasQuit = true;
        }

        public static void CancelQuit() { quitCancelled = true; }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        internal static void Log(string message, LogType type)
        {
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + message);
            // The callback always gets an empty stack trace here; Unity passes the trace of the
            // call that logged.
            if (logCallback != null) logCallback(message, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Warning); }
        public static void LogError(object message) { Application.Log(message == null ? "Null" : message.ToString(), LogType.Error); }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    /// <summary>An orthographic camera looking along z; the view is 2 x orthographicSize high.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The live camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * HalfWidth, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    /// <summary>Reads JSON into public fields, arrays and [Serializable] classes.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // Private fields marked [SerializeField] are not filled here, though Unity's
            // JsonUtility fills them. Public properties are filled here, though Unity's
            // JsonUtility ignores them.
            return (T)System.Text.Json.JsonSerializer.Deserialize(json, typeof(T), new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>Answered by the active social platform; by default nobody is signed in and nothing is reported.</summary>
    public static class Social
    {
        class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
            public void ShowAchievementsUI() { }
            public void ShowLeaderboardUI() { }
        }

        static ISocialPlatform active;

        public static ISocialPlatform Active { get { return active ?? (active = new NoPlatform()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }

    /// <summary>The labels of the last OnGUI pass can be read by the host.</summary>
    public static class GUILayout
    {
        public static readonly List<string> labels = new List<string>();

        public static void BeginArea(Rect screenRect) { }
        public static void Label(string text) { labels.Add(text); }
        public static void EndArea() { }
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}
