// Stand-in for Unity's runtime services: Time, Application, Screen, Input, Debug, PlayerPrefs (a real
// store in a file of the data folder), Resources, and SceneManager with its Scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => unscaledDeltaTime * timeScale;
        /// <summary>
        /// Each frame counts as exactly 1/60 s, whatever time really passes. Unity measures the
        /// real frame time.
        /// </summary>
        public static float unscaledDeltaTime => 1f / 60f;
        public static float time { get; private set; }
        internal static void Advance() { time += deltaTime; }
        internal static void Reset() { time = 0; timeScale = 1f; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Japanese = 22, English = 10, Unknown = 42 }

    public static class Application
    {
        /// <summary>This machine's platform; the host may set another (a phone) for a run.</summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage = FromLocale();
        static string dataPath;
        /// <summary>The data folder: GAME_DATA_PATH when set, else a folder under the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }
        static SystemLanguage FromLocale()
        {
            string lang = Environment.GetEnvironmentVariable("LC_ALL") ?? Environment.GetEnvironmentVariable("LANG") ?? CultureInfo.CurrentCulture.Name;
            if (lang.StartsWith("ja")) return SystemLanguage.Japanese;
            if (lang.StartsWith("en")) return SystemLanguage.English;
            return SystemLanguage.Unknown;
        }
        /// <summary>
        /// Only logs the URL; no browser or app is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width = 1136;
        /// <summary>
        /// A fixed size that nothing here changes, whereas Unity reports the real window or display
        /// size.
        /// </summary>
        public static int height = 640;
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97, D = 100, F = 102, S = 115, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10 }

    public static class Input
    {
        internal static Vector2 mouse;
        internal static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        internal static void EndFrame() { down.Clear(); up.Clear(); keysDown.Clear(); }
        internal static void Reset() { mouse = Vector2.zero; held.Clear(); EndFrame(); multiTouchEnabled = true; Host.ResetMouse(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Key-value store kept in prefs.json in the data folder; DeleteAll empties it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> store;
        static string File => Path.Combine(Application.persistentDataPath, "prefs.json");
        static Dictionary<string, JsonElement> Store
        {
            get
            {
                if (store == null)
                    store = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, JsonElement>();
                return store;
            }
        }
        internal static void Reload() => store = null;
        static void Put(string key, object v) => Store[key] = JsonSerializer.SerializeToElement(v);
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Store.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void DeleteAll() { Store.Clear(); Save(); }
        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Store));
    }

    public static class Resources
    {
        /// <summary>What the host added under the path; else art is a blank placeholder named after the path's last part; else null.</summary>
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (Host.resources.TryGetValue(path, out var o) && type.IsInstanceOfType(o)) return o;
            // Unity returns null for a path with no asset. Here a missing sprite, texture, clip,
            // render texture or material comes back as a new blank object named after the last
            // path part, so a null check will not catch a missing asset.
            string last = path.Split('/').Last();
            if (type == typeof(Sprite)) return new Sprite { name = last };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = last };
            if (type == typeof(AudioClip)) return new AudioClip { name = last };
            if (type == typeof(RenderTexture)) return new RenderTexture(1, 1, 0) { name = last };
            if (type == typeof(Material)) return new Material() { name = last };
            return null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public Scene(string name) { sceneName = name; }
        public string name => sceneName;
        /// <summary>
        /// Scenes are equal when their names match, whereas Unity compares scene handles.
        /// </summary>
        public static bool operator ==(Scene a, Scene b) => a.sceneName == b.sceneName;
        public static bool operator !=(Scene a, Scene b) => a.sceneName != b.sceneName;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => sceneName?.GetHashCode() ?? 0;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event UnityEngine.Events.UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => Host.activeScene;
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        internal static void RaiseActiveSceneChanged(Scene a, Scene b)
        {
            if (activeSceneChanged == null) return;
            foreach (UnityEngine.Events.UnityAction<Scene, Scene> h in activeSceneChanged.GetInvocationList())
                Host.Guard(() => h(a, b));
        }
        internal static void RaiseSceneLoaded(Scene s)
        {
            if (sceneLoaded == null) return;
            foreach (UnityEngine.Events.UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
                Host.Guard(() => h(s, LoadSceneMode.Single));
        }
        internal static void ClearHandlers() { activeSceneChanged = null; sceneLoaded = null; }
    }
}
