// Stand-in of UnityEngine's static services: Time, Debug, Application, Screen, Input/KeyCode, PlayerPrefs (a file in the data folder), LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = realtimeSinceStartup = 0;
            frameCount = 0; timeScale = 1f;
        }
        internal static void Advance(float dt)
        {
            frameCount++;
            // Here realtimeSinceStartup grows only by the frame's dt, so it is a simulated clock.
            // Unity reads the real wall clock.
            unscaledTime += dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public enum SystemLanguage { English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        public static string dataPath { get; internal set; } = "";
        /// <summary>
        /// The stub always reports English, unlike Unity, which gives the operating system's
        /// language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static bool isEditor => false;
        /// <summary>Nothing is opened headless.</summary>
        public static void OpenURL(string url) { }
        public static void Quit() => Engine.ApplicationQuit();
    }

    public enum FullScreenMode { FullScreenWindow = 1, Windowed = 3 }

    /// <summary>The window's mode and size, kept across runs in PlayerPrefs as the player keeps them.</summary>
    public static class Screen
    {
        const string Width = "Screenmanager Resolution Width", Height = "Screenmanager Resolution Height", Mode = "Screenmanager Fullscreen mode";
        public static int width => PlayerPrefs.GetInt(Width, 1920);
        public static int height => PlayerPrefs.GetInt(Height, 1080);
        public static bool fullScreen { get => PlayerPrefs.GetInt(Mode, (int)FullScreenMode.FullScreenWindow) != (int)FullScreenMode.Windowed; set => PlayerPrefs.SetInt(Mode, (int)(value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed)); }
        public static void SetResolution(int w, int h, bool fullscreen) { PlayerPrefs.SetInt(Width, w); PlayerPrefs.SetInt(Height, h); fullScreen = fullscreen; }
    }

    public enum KeyCode { Escape = 27, A = 97, Q = 113, RightControl = 305, LeftControl = 306, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    /// <summary>Nothing is pressed unless a caller sets it through the stand-in-only SetKey / SetAxis.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// The stub never sets mousePosition, so it stays the zero vector. Unity reports the
        /// pointer's screen position.
        /// </summary>
        public static Vector3 mousePosition { get; }
        internal static void ResetState() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }

        /// <summary>Stand-in only: presses (down this frame, held after) or releases a key; mouse buttons are Mouse0..Mouse2.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed) { if (held.Add(key)) down.Add(key); }
            else if (held.Remove(key)) up.Add(key);
        }
        /// <summary>Stand-in only: the value GetAxis answers for the axis.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Names are parsed as KeyCode enum names, ignoring case, and an unknown name gives false.
        /// Unity expects its own key names and throws for an unknown one.
        /// </summary>
        public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis never given to SetAxis reads 0 here. Unity throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    /// <summary>Keys kept in a file (PlayerPrefs.txt: type, key, value per line) in Application.dataPath; written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            values.Clear();
            file = path;
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Unescape(parts[1]); var raw = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i": values[key] = int.Parse(raw, CultureInfo.InvariantCulture); break;
                    case "f": values[key] = float.Parse(raw, CultureInfo.InvariantCulture); break;
                    default: values[key] = raw; break;
                }
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            if (file == null) return;
            var lines = values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, lines, Encoding.UTF8);
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) => names.IndexOf(layerName);
    }
}
