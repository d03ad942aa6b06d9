// Stand-in for the engine's platform services: application, screen, input, logging, saved preferences,
// JSON, the Java bridge to the device's plug-ins, web requests, audio and the plain assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
    public enum KeyCode { None, Escape }

    public static class Application
    {
        /// <summary>
        /// The platform is fixed at Android here, whereas the engine reports the platform the
        /// program actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string productName => "BallBlocks";
        /// <summary>GAME_DATA_DIR sets the folder, so that runs and tests keep apart.</summary>
        public static string persistentDataPath
        {
            get
            {
                // The folder comes from GAME_DATA_DIR or from the local application data folder,
                // unlike the engine, whose path is fixed for each platform.
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static event Action quitting;
        /// <summary>
        /// Only a line is printed, whereas the engine opens the address in the device's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            // Unlike the engine, Quit does not end the program; it only sends OnApplicationQuit to
            // every live object and raises quitting.
            foreach (var g in Player.Objects.ToList()) g.SendMessage("OnApplicationQuit");
            quitting?.Invoke();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 720 by 1280, unlike the engine, which reports the real display
        /// size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "stand-in-device-0001";
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseButton;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }

    /// <summary>Kept in one JSON file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string file;
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (values == null || f != file)
                {
                    file = f;
                    values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)) : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every change is written to the file at once, whereas the engine keeps changes in
            // memory until PlayerPrefs.Save or quitting.
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
        public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out var v) ? v.GetInt32() : def;
        public static string GetString(string key, string def = "") => Values.TryGetValue(key, out var v) ? v.GetString() : def;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); File.WriteAllText(file, JsonSerializer.Serialize(values)); }
        public static void DeleteAll() { Values.Clear(); File.WriteAllText(file, "{}"); }
    }

    /// <summary>Public fields only, as the engine's serializer.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Public fields are kept; unlike the engine, private fields marked SerializeField are left
        /// out.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { ti => { foreach (var p in ti.Properties.Where(p => !(p.AttributeProvider is System.Reflection.FieldInfo)).ToList()) ti.Properties.Remove(p); } }
            }
        };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>The device's Java plug-ins: each call is printed as one line and does nothing else.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        static string Args(object[] args) => string.Join(", ", args.Select(a => a ?? "null"));
        /// <summary>
        /// The call is only printed and the Java method never runs, unlike the engine, which
        /// invokes it on the device.
        /// </summary>
        public void Call(string method, params object[] args) => Debug.Log($"[bridge] {className}.{method}({Args(args)})");
        public void CallStatic(string method, params object[] args) => Debug.Log($"[bridge] {className}.{method}({Args(args)})");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>A web request made with HttpClient; without a network it ends with an error.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        readonly Task<string> request;
        public WWW(string url, byte[] postData = null)
        {
            this.url = url;
            request = postData == null ? http.GetStringAsync(url) : Post(url, postData);
        }
        static async Task<string> Post(string url, byte[] data) => await (await http.PostAsync(url, new ByteArrayContent(data))).EnsureSuccessStatusCode().Content.ReadAsStringAsync();
        public bool isDone => request.IsCompleted;
        public string error => request.IsFaulted ? request.Exception.GetBaseException().Message : request.IsCanceled ? "timed out" : null;
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
        public override string ToString() => url + (isDone && error != null ? " (" + error + ")" : "");
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// An empty array is returned, unlike the engine, which encodes the texture's pixels as PNG
        /// bytes.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
    }

    /// <summary>Blank art, named by its path.</summary>
    public class Sprite : Object { }

    /// <summary>Silent sound, named by its path.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        /// <summary>
        /// Nothing is heard, since the stub only prints a line where the engine plays the clip.
        /// </summary>
        public void Play() => Debug.Log($"[audio] play {clip?.name} volume {volume:0.##}{(loop ? " loop" : "")}");
        public void PlayOneShot(AudioClip c) => Debug.Log($"[audio] {c?.name} volume {volume:0.##}");
    }
}
