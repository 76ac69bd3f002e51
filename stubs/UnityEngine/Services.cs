// Stand-in for the Unity engine (not Unity's code): time, input, screen, logs, saved prefs, scene
// loading and the inspector attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, GetKeyDown(string) returns false for an unknown key name, where Unity throws
    /// an ArgumentException.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.now; } }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape }

    /// <summary>What the host sets holds for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(string name) { return keys.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }

        internal static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            mouseDown = true;
        }

        internal static void Key(string name) { keys.Add(name.ToLowerInvariant()); }

        internal static void Clear()
        {
            keys.Clear();
            mouseDown = false;
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

    public static class Screen
    {
        static ScreenOrientation _orientation = ScreenOrientation.AutoRotation;

        /// <summary>
        /// These are fixed, writable fields here, while Unity's Screen.width and height are
        /// read-only and report the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;

        public static ScreenOrientation orientation
        {
            get { return _orientation; }
            set
            {
                _orientation = value;
                Engine.Print("orientation " + value);
            }
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        /// <summary>
        /// The body is empty, so nothing is drawn, whereas Unity draws the ray as a line in the
        /// Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
    }

    /// <summary>
    /// Held in memory; with a file set, read at start and written by Save, one "key\ti|s\tvalue" a line.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> p in values)
                lines.Add(p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }

        internal static void Load(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length == 3) values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type requiredType;
        public RequireComponent(Type type) { requiredType = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here, while Unity's HeaderAttribute keeps it in its header
        /// field for the inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame; an unknown name changes nothing.
        public static void LoadScene(string sceneName)
        {
            if (Engine.HasScene(sceneName)) Engine.pendingScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' is not in the build");
        }

        // Progress climbs over frames and holds at 0.9 until activation is allowed.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}

namespace UnityEngine.UI
{
    // Unity's uGUI namespace; the scripts import it but use nothing of it.
    internal static class Placeholder { }
}
