// Stand-in for the Unity engine: the player's services (Debug, PlayerPrefs, Screen, QualitySettings,
// RenderSettings, SystemInfo, Input) on an Android phone; no rendering, the start feeds the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>Unity's log, written to the console.</summary>
    public static class Debug
    {
        /// <summary>False unless the start asks for a development build.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + Text(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);

        static string Text(object message) => message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Small saved settings, kept in the file "playerprefs.txt" under Application.persistentDataPath
    /// (one "kind key=value" line each). Read on first use (and after the data folder changes); written
    /// on every Set and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, object> sValues;
        static string sPath;

        static Dictionary<string, object> Values
        {
            get
            {
                // Read on first use, and again when the data folder has been switched.
                if (sValues == null || sPath != Path.Combine(Application.persistentDataPath, FileName)) Load();
                return sValues;
            }
        }

        /// <summary>Forgets what was read, so the next access reads the current data folder's file again.</summary>
        public static void Reload()
        {
            sValues = null;
            sPath = null;
        }

        static void Load()
        {
            sPath = Path.Combine(Application.persistentDataPath, FileName);
            sValues = new Dictionary<string, object>();
            if (!File.Exists(sPath)) return;
            foreach (var line in File.ReadAllLines(sPath))
            {
                int space = line.IndexOf(' '), eq = line.IndexOf('=');
                if (space < 0 || eq < space) continue;
                string kind = line.Substring(0, space);
                string key = Unescape(line.Substring(space + 1, eq - space - 1));
                string raw = line.Substring(eq + 1);
                if (kind == "int" && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) sValues[key] = i;
                else if (kind == "float" && float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) sValues[key] = f;
                else if (kind == "string") sValues[key] = Unescape(raw);
            }
        }

        /// <summary>Writes every key to the file.</summary>
        public static void Save()
        {
            var values = Values;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                string key = Escape(pair.Key);
                switch (pair.Value)
                {
                    case int i: lines.Add("int " + key + "=" + i.ToString(CultureInfo.InvariantCulture)); break;
                    case float f: lines.Add("float " + key + "=" + f.ToString("R", CultureInfo.InvariantCulture)); break;
                    case string s: lines.Add("string " + key + "=" + Escape(s)); break;
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.WriteAllLines(sPath, lines);
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e").Replace(" ", "\\s");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c == 's' ? ' ' : c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        /// <summary>The stored int, or defaultValue when the key is missing or holds another kind.</summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    /// <summary>The phone's screen: portrait 1080x1920 unless the start sets another size.</summary>
    public static class Screen
    {
        static int sWidth = 1080, sHeight = 1920;

        /// <summary>The size the game renders at; the start may set it, and SetResolution changes it.</summary>
        public static int width { get => sWidth; set => sWidth = value; }
        public static int height { get => sHeight; set => sHeight = value; }
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            sWidth = width;
            sHeight = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int sLevel;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => sLevel = Math.Max(0, index);
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => "Android OS 10 / API-29";
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    /// <summary>The touch screen and keys, as the start's input feeds them.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get; private set; }

        /// <summary>True during the frame in which the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => sDown.Contains(key);

        // Hooks for the start and the tests.
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        /// <summary>Presses the key: GetKeyDown answers true until the end of the current frame.</summary>
        public static void PressKey(KeyCode key) => sDown.Add(key);
        /// <summary>Called by the engine loop at the end of each frame: keys pressed in it are no longer "down".</summary>
        public static void EndFrame() => sDown.Clear();
    }
}
