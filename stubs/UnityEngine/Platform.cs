// Stand-in for the Unity engine's platform services: Time, Input, Screen, Application, Debug,
// PlayerPrefs (kept in a JSON file), JsonUtility (on Newtonsoft.Json with Unity's field rules),
// Resources (from the Resources folder copied beside the program) and WWW (plain HTTP). What a
// device would report (platform, network, pointer, keys, touches) is set by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Host-set statics give what a device would measure or report. Input compares the pointer's
    /// held state with the one EndFrame saved at the end of the last frame to give button down and
    /// up, and clears released keys there; Reset returns all input to its start. Logs, opened URLs
    /// and quits only go to Engine.Record and flags, where Unity would write to its console, open a
    /// browser or exit.
    /// </summary>
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None = 0, Escape = 27, Space = 32 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 1/30 s that the host may set; Unity measures deltaTime each frame and
        /// offers no setter.
        /// </summary>
        public static float deltaTime { get; set; } = 1f / 30f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        /// <summary>The touches of this frame, set by the host.</summary>
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is tracked, so the right and middle buttons always read as up, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        /// <summary>Host: presses or releases the pointer's button from the next frame on.</summary>
        public static void SetMouseButton(bool down) { held = down; }
        /// <summary>Host: a key released during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }
        internal static void EndFrame() { wasHeld = held; keysUp.Clear(); }
        internal static void Reset() { held = wasHeld = false; keysUp.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; multiTouchEnabled = false; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        internal static bool quit;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        public static string version { get; set; } = "1.0";
        public static bool isEditor { get; set; }
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        /// <summary>Every URL opened, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool HasQuit { get { return quit; } }
        public static void OpenURL(string url) { OpenedUrls.Add(url); Engine.Record("URL opened: " + url); }
        /// <summary>
        /// Only sets the flag HasQuit reads; a Unity player would close.
        /// </summary>
        public static void Quit() { quit = true; Engine.Record("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Record("Log: " + message); }
        public static void LogWarning(object message) { Engine.Record("Warning: " + message); }
        public static void LogError(object message) { Engine.Record("Error: " + message); }
        public static void LogException(Exception e) { Engine.Record("Exception: " + e); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        /// <summary>The file the values are kept in; the UNITY_PLAYERPREFS environment variable sets it.</summary>
        public static string FilePath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
            ?? Path.Combine(Path.GetTempPath(), "game-playerprefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            string dir = Path.GetDirectoryName(FilePath);
            if (dir != string.Empty) Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>Unity serialises public fields (and [SerializeField] ones), not properties.</summary>
        class Fields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized
                        && f.FieldType != typeof(object) && f.FieldType != typeof(DateTime))
                    .Cast<MemberInfo>().ToList();
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Fields(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            // Only strict JSON is read: a trailing comma, for one, is a parse error.
            try { System.Text.Json.JsonDocument.Parse(json).Dispose(); }
            catch (System.Text.Json.JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>
        /// The Resources folder; the program's own folder holds the copy the build makes. Paths take
        /// forward slashes, as on a device.
        /// </summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static Object Load(string path)
        {
            string p = Path.Combine(Folder, path);
            string file = Directory.Exists(Path.GetDirectoryName(p))
                ? Directory.GetFiles(Path.GetDirectoryName(p), Path.GetFileName(p) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            if (file.EndsWith(".png") || file.EndsWith(".jpg"))
            {
                var t = new Texture2D(2, 2);
                t.LoadImage(File.ReadAllBytes(file));
                return t;
            }
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }
    }

    /// <summary>An HTTP GET started at once; a coroutine waiting on it resumes when it is done.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> task;
        Texture2D _texture;
        public WWW(string url)
        {
            this.url = url;
            Engine.Record("WWW: " + url);
            task = Task.Run(async () => await client.GetByteArrayAsync(url));
        }
        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public byte[] bytes { get { return Finish() ?? new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture
        {
            get
            {
                if (_texture == null) { _texture = new Texture2D(8, 8); LoadImageIntoTexture(_texture); }
                return _texture;
            }
        }
        internal byte[] Finish()
        {
            try { return task.Result; } catch { return null; }
        }
        /// <summary>On a failed download or an unreadable image the texture stays as it was.</summary>
        public void LoadImageIntoTexture(Texture2D tex) { byte[] b = Finish(); if (b != null) tex.LoadImage(b); }
        public void Dispose() { }
    }
}
