// Stand-in for the Unity engine: Debug, Time, Input (state set by the host), Screen,
// QualitySettings, Cursor, PlayerPrefs (a file under persistentDataPath), Application and
// Resources (text assets from the Resources folder, prefabs the host registers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception e)
        {
            Engine.Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
        /// <summary>
        /// Both draw nothing in this stub, while Unity shows the line in the Scene view for the
        /// given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0) { }
    }

    public static class Time
    {
        /// <summary>
        /// This is a plain field that starts at 0.1 and that the host may set, whereas Unity's
        /// deltaTime is read-only and measured from each frame.
        /// </summary>
        public static float deltaTime = 0.1f;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, LeftArrow, RightArrow, KeypadPlus, KeypadMinus, Print, Escape, Space, Return
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>(), _keysDown = new HashSet<KeyCode>();
        private static readonly bool[] _buttons = new bool[3], _buttonsDown = new bool[3];
        private static float _scroll;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return _keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return _buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return _buttonsDown[button]; }
        /// <summary>
        /// Only the scroll wheel axis is fed here and every other name gives 0, while Unity reads
        /// the axes set up in its Input Manager and throws for a name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? _scroll : 0f; }

        /// <summary>The host's side: a key held (down this frame when newly held) or let go.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held && _keys.Add(key)) _keysDown.Add(key);
            if (!held) _keys.Remove(key);
        }
        public static void SetMouseButton(int button, bool held)
        {
            if (held && !_buttons[button]) _buttonsDown[button] = true;
            _buttons[button] = held;
        }
        public static void SetScroll(float value) { _scroll = value; }

        internal static void EndFrame()
        {
            _keysDown.Clear();
            for (int i = 0; i < 3; i++) _buttonsDown[i] = false;
            _scroll = 0;
        }
        internal static void Reset()
        {
            _keys.Clear();
            for (int i = 0; i < 3; i++) _buttons[i] = false;
            EndFrame();
            mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;
        internal static void Reset() { SetResolution(1280, 720, false, 60); }
        /// <summary>
        /// A fixed pair of modes, where Unity lists the modes the display reports.
        /// </summary>
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = _refresh }; } }
        private static int _refresh = 60;
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate = 0)
        {
            width = w; height = h; fullScreen = full;
            if (preferredRefreshRate > 0) _refresh = preferredRefreshRate;
        }
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        public static int vSyncCount, antiAliasing;
        public static AnisotropicFiltering anisotropicFiltering;
        private static int _level;
        internal static void Reset() { vSyncCount = antiAliasing = _level = 0; anisotropicFiltering = AnisotropicFiltering.Disable; }
        /// <summary>
        /// Only the index is stored and applyExpensiveChanges is ignored, while Unity also applies
        /// that level's settings, such as vSyncCount and antiAliasing.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { _level = index; }
        public static int GetQualityLevel() { return _level; }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D Current;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Current = texture; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var tab = line.IndexOf('\t');
                            if (tab > 0) _values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return _values;
            }
        }

        internal static void Reload() { _values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public static class Application
    {
        /// <summary>The environment variable that points persistentDataPath elsewhere.</summary>
        public const string DataPathVariable = "PERSISTENT_DATA_PATH";

        public static string loadedLevelName { get; internal set; }
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable(DataPathVariable);
                return string.IsNullOrEmpty(p)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin")
                    : p;
            }
        }
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static void Quit() { Engine.QuitRequested = true; }
        public static void CaptureScreenshot(string filename)
        {
            // Writes an empty file under persistentDataPath, where Unity saves a PNG of the
            // rendered game view.
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Func<Object>> _recipes = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static string Folder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); } }

        /// <summary>The host's side: a prefab or asset at a path, built by its recipe on first load.</summary>
        public static void Register(string path, Func<Object> recipe) { _recipes[path] = recipe; _assets.Remove(path); }
        internal static void Clear() { _recipes.Clear(); _assets.Clear(); }

        public static Object Load(string path)
        {
            // As in Unity, a behaviour's constructor may not load resources.
            if (new System.Diagnostics.StackTrace().GetFrames().Any(f => f.GetMethod().IsConstructor && typeof(MonoBehaviour).IsAssignableFrom(f.GetMethod().DeclaringType)))
                throw new InvalidOperationException("Load is not allowed to be called from a MonoBehaviour constructor");
            Object asset;
            if (_assets.TryGetValue(path, out asset)) return asset;
            Func<Object> recipe;
            if (_recipes.TryGetValue(path, out recipe))
            {
                var was = Engine.BuildingAsset;
                Engine.BuildingAsset = true;
                try { asset = recipe(); }
                finally { Engine.BuildingAsset = was; }
                if (asset != null) asset.name = asset.name ?? Path.GetFileName(path);
                return _assets[path] = asset;
            }
            var dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Only registered assets under the path come back here, never files in the Resources
            // folder, while Unity loads every asset in that folder.
            var prefix = path.TrimEnd('/') + "/";
            return _recipes.Keys.Where(k => k.StartsWith(prefix)).OrderBy(k => k, StringComparer.Ordinal)
                .Select(Load).OfType<T>().ToArray();
        }
    }

    public class TextAsset : Object
    {
        private readonly string _text;
        public TextAsset(string text) { _text = text; }
        public string text { get { return _text; } }
        public override string ToString() { return _text; }
    }
}
