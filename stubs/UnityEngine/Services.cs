// Stand-in for the Unity engine: the player's services (Debug, PlayerPrefs, Screen, QualitySettings,
// RenderSettings, SystemInfo, Input) on an Android phone; no rendering, the start feeds the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Unity's log, written to the console.</summary>
    public static class Debug
    {
        /// <summary>False unless the start asks for a development build.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + Text(message));

        static string Text(object message) => message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Small saved settings (ints and floats), kept in the file "playerprefs.txt" under
    /// Application.persistentDataPath, one "kind key=value" line each. Read on first use; written on
    /// every Set and on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> sValues;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, object> Values => sValues ??= Load();

        static Dictionary<string, object> Load()
        {
            var values = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    string[] part = line.Split(' ', '=');
                    values[part[1]] = part[0] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture) : (object)float.Parse(part[2], CultureInfo.InvariantCulture);
                }
            return values;
        }

        /// <summary>Writes every key to the file.</summary>
        public static void Save() => File.WriteAllLines(FilePath,
            Values.Select(p => (p.Value is int ? "int " : "float ") + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        /// <summary>The stored int, or defaultValue when the key is missing or holds another kind.</summary>
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    }

    /// <summary>The phone's screen: portrait 1080x1920 unless SetResolution changes it.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>Nothing is rendered, so a quality level changes nothing.</summary>
    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) { }
    }

    public enum FogMode { ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => "Android OS 10 / API-29";
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>The touch screen and keys, as the start's input feeds them: the pointer moves, a typed touch puts a finger on the screen for its frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        /// <summary>The fingers on the screen: one during the frame of a touch the start feeds, none otherwise.</summary>
        public static int touchCount { get; private set; }

        /// <summary>True during the frame in which the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => sDown.Contains(key);

        // Hooks for the start and the tests.
        public static void SetMousePosition(Vector3 position) => mousePosition = position;
        /// <summary>A finger touches the screen until the end of the current frame.</summary>
        public static void Touch() => touchCount = 1;
        /// <summary>Presses the key: GetKeyDown answers true until the end of the current frame.</summary>
        public static void PressKey(KeyCode key) => sDown.Add(key);
        /// <summary>Called by the engine loop at the end of each frame: keys pressed and touches made in it are over.</summary>
        public static void EndFrame() { sDown.Clear(); touchCount = 0; }
    }
}
