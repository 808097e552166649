// Stands in for Unity's player and the phone's touch screen: the settings, the boot, and one touch per input line.
// Program runs it in real time; the tests call Setup, then Engine.Step(dt) and Touch(line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Launcher
{
    public static class Start
    {
        /// <summary>
        /// The start: applies the settings (dataPath null: the GAME_DATA_PATH variable), registers the scene builders
        /// and loads Login (built at the next Engine.Step).
        /// </summary>
        public static void Setup(string dataPath = null, bool debugBuild = false)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            if (dataPath != null) Application.persistentDataPath = dataPath;
            Application.version = "1.0.0";
            Application.productName = "Base Defence";
            Application.identifier = "com.example.basedefence";
            Screen.SetResolution(1080, 1920, true);
            Debug.isDebugBuild = debugBuild;
            SceneBuilders.Register();
            SceneManager.LoadScene(Scenes.Login.ToString());
        }

        /// <summary>True when a touch reaches the game: the boot is over and no loading overlay blocks the screen.</summary>
        public static bool Ready
        {
            get
            {
                var scene = SceneManager.GetActiveScene().name;
                if (scene == "" || scene == Scenes.Login.ToString()) return false;
                var overlay = Loading.Instance != null ? Loading.Instance.GetComponent<CanvasGroup>() : null;
                return overlay == null || !overlay.blocksRaycasts;
            }
        }

        /// <summary>
        /// One touch: "Type.Method [arg]", "Type@Object.Method [arg]" or "Type@Object#n.Method [arg]" calls the handler (a button's call: at most one parameter) on the active component,
        /// "Type.Widget value" sets a Toggle, Slider or Dropdown field of it, "mouse x y", "key Escape", "screen".
        /// Returns what the line prints (the texts for screen, a handler's return value, or an error).
        /// </summary>
        public static string Touch(string line)
        {
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            try
            {
                switch (words[0])
                {
                    case "screen": return ScreenTexts();
                    case "mouse": Input.Touch(); Input.SetMousePosition(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0)); return "";
                    case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); return "";
                }
                Input.Touch();
                int dot = words[0].LastIndexOf('.');
                if (dot <= 0) return "unknown input: " + line;
                string typeName = words[0].Substring(0, dot), member = words[0].Substring(dot + 1), objectName = null;
                int at = typeName.IndexOf('@');
                if (at >= 0) { objectName = typeName.Substring(at + 1); typeName = typeName.Substring(0, at); }
                // "Type@Object#n": the n-th (from 0, in creation order) of several active objects of one name (clones of a prefab).
                int hash = objectName == null ? -1 : objectName.LastIndexOf('#'), index = hash < 0 ? -1 : int.Parse(objectName.Substring(hash + 1));
                if (hash >= 0) objectName = objectName.Substring(0, hash);
                var type = FindType(typeName);
                if (type == null) return "no type " + typeName;
                var found = Object.FindObjectsOfType(type).OfType<Component>().Where(c => objectName == null || c.gameObject.name == objectName).ToArray();
                if (index >= 0) found = found.Skip(index).Take(1).ToArray();
                if (found.Length == 0) return "no active " + typeName + (objectName != null ? "@" + objectName : "");
                if (found.Length > 1) return "several active " + typeName + ": " + string.Join(", ", found.Select(c => typeName + "@" + c.gameObject.name));
                return Call(found[0], member, words.Skip(1).ToArray());
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                Engine.Exceptions.Add(e);
                Console.Error.WriteLine(e);
                return "exception: " + e.Message;
            }
        }

        static string Call(Component target, string member, string[] args)
        {
            if (args.Length == 1 && Design.Member(target.GetType(), member) is FieldInfo widget)
            {
                switch (widget.GetValue(target))
                {
                    case Toggle toggle: toggle.isOn = bool.Parse(args[0]); return "";
                    case Slider slider: slider.value = float.Parse(args[0]); return "";
                    case Dropdown dropdown: dropdown.value = int.Parse(args[0]); return "";
                }
            }
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == member && m.GetParameters().Length <= 1 && args.Length <= m.GetParameters().Length && args.Length >= m.GetParameters().Count(p => !p.IsOptional));
            if (method == null) return "no handler " + target.GetType().Name + "." + member + " taking " + args.Length + " argument(s)";
            var parameters = method.GetParameters();
            var values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            var result = method.Invoke(target, values);
            return method.ReturnType == typeof(void) ? "" : System.Convert.ToString(result, CultureInfo.InvariantCulture);
        }

        static object Parse(string text, Type type)
        {
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(string)) return text;
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
        static Type FindType(string name)
        {
            if (!sTypes.TryGetValue(name, out var type))
                sTypes[name] = type = typeof(GameManager).Assembly.GetTypes().Concat(typeof(Object).Assembly.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type;
        }

        /// <summary>Every active, visible UI Text that shows something: "path/of/object: text", one per line.</summary>
        public static string ScreenTexts() => string.Join(Environment.NewLine, ActiveTexts().Select(t => Path(t.transform) + ": " + t.text.Replace("\n", "\\n")));

        public static IEnumerable<Text> ActiveTexts() => Object.FindObjectsOfType<Text>()
            .Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text) && !Faded(t.transform));

        static bool Faded(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0f) return true;
            }
            return false;
        }

        public static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
