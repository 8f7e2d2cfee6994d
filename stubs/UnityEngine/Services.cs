// Part of the Unity engine stand-in: clock, input, logging, application, PlayerPrefs, resources, assets, sound, attributes and ads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Every frame lasts 0.1 s of game clock.</summary>
        public static float deltaTime => (float)Engine.FrameSeconds;

        /// <summary>Seconds of game clock since the session began.</summary>
        public static float time => (float)Engine.Now;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1080 in this stub, unlike Unity, where it is the current width of the screen or
        /// window in pixels.
        /// </summary>
        public static int width => 1080;
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        /// <summary>True during the frame after the host's KeyUp(key).</summary>
        public static bool GetKeyUp(KeyCode key) => Engine.keysNow.Contains(key);
    }

    /// <summary>Log lines go to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// The context object is dropped here; Unity uses it to select that object in the editor
        /// when the log line is clicked.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>$UNITY_PERSISTENT_DATA_PATH, else PersistentData under the user's local
        /// application data folder; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(local))
                        local = Path.GetTempPath();
                    path = Path.Combine(local, "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only prints the address to standard output; Unity hands it to the platform to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);

        /// <summary>OnApplicationQuit to every behaviour, PlayerPrefs saved, then Host.HasQuit.</summary>
        public static void Quit() => Engine.Quit();
    }

    /// <summary>Settings kept in memory and in PlayerPrefs.txt under persistentDataPath: one
    /// "kind TAB key TAB value" line each, kind i or s, with \\ \t \n \r escaped.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    Reload();
                return values;
            }
        }

        internal static void Reload()
        {
            values = new Dictionary<string, object>();
            string file = FilePath;
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "i" && int.TryParse(value, out int number))
                    values[key] = number;
                else if (parts[0] == "s")
                    values[key] = value;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value ?? "";

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : "s";
                text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.ToString())).Append('\n');
            }
            File.WriteAllText(FilePath, text.ToString());
        }

        static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    result.Append(s[i]);
                    continue;
                }
                char next = s[++i];
                result.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
            }
            return result.ToString();
        }
    }

    /// <summary>Files under Resources beside the running assembly, found by path without extension.</summary>
    public static class Resources
    {
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tga", ".psd", ".tif", ".tiff", ".exr" };
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".htm", ".yaml", ".fnt" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        static Object Load(string path, Type type)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string baseName = Path.GetFileName(full);
            if (!Directory.Exists(folder))
                return null;
            string[] files = Directory.GetFiles(folder)
                .Where(f => Path.GetFileNameWithoutExtension(f) == baseName).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            string image = files.FirstOrDefault(f => imageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
            string text = files.FirstOrDefault(f => textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));

            if (type == typeof(TextAsset) && files.Length > 0)
                return new TextAsset(File.ReadAllText(text ?? files[0])) { name = baseName };
            if (image != null)
            {
                // The sprite and texture carry only a name: no image data is read, unlike Unity,
                // which loads the pixels.
                if (type == typeof(Sprite))
                    return new Sprite { name = baseName };
                if (type.IsAssignableFrom(typeof(Texture2D)))
                    return new Texture2D { name = baseName };
            }
            if (text != null && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllText(text)) { name = baseName };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>Sounds play instantly: each one-shot is only recorded in PlayedClips.</summary>
    public class AudioSource : Behaviour
    {
        public List<AudioClip> PlayedClips = new List<AudioClip>();

        /// <summary>
        /// Always false here, even right after PlayOneShot; in Unity it is true while a clip plays.
        /// </summary>
        public bool isPlaying => false;

        public void PlayOneShot(AudioClip clip) => PlayedClips.Add(clip);
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is thrown away; Unity keeps it and draws it above the field in the
        /// inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Ads are always ready and play to their end at once.</summary>
    public static class Advertisement
    {
        /// <summary>Set by a test to make ads end another way; Host.Reset clears it.</summary>
        public static ShowResult? TestResult;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = TestResult ?? ShowResult.Finished;
            options?.resultCallback?.Invoke(result);
        }
    }
}
