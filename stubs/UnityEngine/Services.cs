// Stand-in for Unity's static services: Time, Input, Screen, SystemInfo, Application, PlayerPrefs
// (kept in a file under the persistent data path), Resources (files beside the program), Debug,
// WaitForSeconds and WWW (real file and HTTP reads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public enum KeyCode { Escape }

    /// <summary>Holds what the host set for the current frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>();
        static bool buttonDown, buttonUp;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldLastFrame.Contains(key); }
        /// <summary>
        /// This stub only ever reports button 0; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }

        /// <summary>For the host: the key and mouse button state of the next frame.</summary>
        public static void Set(KeyCode? key, bool mouseButtonDown, bool mouseButtonUp)
        {
            held.Clear();
            if (key.HasValue) held.Add(key.Value);
            buttonDown = mouseButtonDown;
            buttonUp = mouseButtonUp;
        }

        internal static void EndFrame() { heldLastFrame.Clear(); heldLastFrame.UnionWith(held); }

        internal static void Clear() { Set(null, false, false); heldLastFrame.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>
        /// The fullscreen argument is ignored here and the size changes at once; Unity applies a
        /// new resolution when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed value in this stub; Unity reports the model of the device it runs on.
        /// </summary>
        public static string deviceModel { get { return "Desktop"; } }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>UNITY_PERSISTENT_DATA_PATH, or a folder of the user's own.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in") : path;
            }
        }

        /// <summary>UNITY_PLATFORM names a RuntimePlatform; a desktop player otherwise.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform platform;
                // This stub reads the platform from an environment variable; Unity reports the
                // platform the player runs on.
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out platform) ? platform : RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// Only sets a flag here; Unity closes the running player.
        /// </summary>
        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                        values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : 0; }
        public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) && v is string s ? s : ""; }
        /// <summary>
        /// Every set writes the file at once in this stub; Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.json (or .txt) beside the program as a TextAsset; null when missing.</summary>
        public static Object Load(string path)
        {
            // Only .json and .txt files become assets here, read from disk on each call; Unity
            // loads any asset type from the built Resources folders.
            foreach (string ending in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ending);
                if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>Reads a file:// URL, or GETs (POSTs a form to) an http(s) one; error is null on success.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<(string error, byte[] bytes)> request;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("file://"))
            {
                string path = url.Substring("file://".Length);
                request = Task.FromResult(File.Exists(path) ? ((string)null, File.ReadAllBytes(path)) : ("Couldn't open file " + path, new byte[0]));
            }
            else
                request = Send(url, form);
        }

        static async Task<(string, byte[])> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                byte[] body = await response.Content.ReadAsByteArrayAsync();
                return (response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase, body);
            }
            catch (Exception e)
            {
                return (e.Message, new byte[0]);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get { return request.Result.error; } }
        public byte[] bytes { get { return request.Result.bytes; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}

namespace UnityEngine.Networking
{
    // ConnectApi imports this namespace and uses nothing from it; a namespace needs a type to exist.
    internal static class NamespaceMarker { }
}
