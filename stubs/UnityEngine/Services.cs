// Stand-in for Unity's device services: Debug, PlayerPrefs, Resources, Input, Screen, SystemInfo, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild
        {
            // Always true in this stub, unlike Unity, where release builds give false.
            get { return true; }
        }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        // A line in the scene view, recorded with the gizmos.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
            Gizmos.drawn.Add("debug line " + start + " " + end + " " + Color.white);
        }
    }

    // Kept in a JSON file; the Player (or a test) names it with Open.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string path;

        public static string FilePath
        {
            get { return path; }
        }

        public static void Open(string file)
        {
            path = Path.GetFullPath(file);
            values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            // Nothing is written until Open has named a file; Unity's PlayerPrefs needs no file
            // name and also saves on quit.
            if (path != null)
            {
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            }
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    // Objects the Player registers under a path; else the text files shipped in the game's Resources folder.
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static void Register(string path, Object obj)
        {
            registered[path] = obj;
        }

        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object obj))
            {
                return obj;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only registered objects and text files are found here, as a TextAsset named after
            // the last path part; Unity loads assets of any type.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        // Every loaded object of the type: inactive ones and prefabs too.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.FindAll(typeof(T), true).Cast<T>().ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and is finished at once, unlike Unity's, which runs asynchronously.
            return new AsyncOperation { isDone = true, progress = 1f };
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Menu = 319
    }

    // Touches and keys are queued a frame at a time by the Player.
    public static class Input
    {
        static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
        static readonly Queue<KeyCode> keyFrames = new Queue<KeyCode>();
        static Touch[] current = new Touch[0];
        static KeyCode key;

        internal static void Reset()
        {
            touchFrames.Clear();
            keyFrames.Clear();
            current = new Touch[0];
            key = KeyCode.None;
        }

        public static void QueueTouch(Touch touch)
        {
            touchFrames.Enqueue(new[] { touch });
        }

        public static void QueueKey(KeyCode code)
        {
            keyFrames.Enqueue(code);
        }

        internal static void BeginFrame()
        {
            current = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
            key = keyFrames.Count > 0 ? keyFrames.Dequeue() : KeyCode.None;
        }

        public static Touch[] touches
        {
            get { return current.ToArray(); }
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is answered, and only from the current touches; Unity reads the real
            // mouse.
            return button == 0 && current.Any(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
        }

        public static bool GetKeyDown(KeyCode code)
        {
            return key == code;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, whereas Unity gives the real screen or window size.
        /// </summary>
        public static int width
        {
            get { return 480; }
        }

        public static int height
        {
            get { return 800; }
        }
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }

    public static class SystemInfo
    {
        public static string operatingSystem
        {
            // A fixed string, whereas Unity describes the running system.
            get { return "Android OS 4.4.2 / API-19"; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Handheld; }
        }
    }

    // Only hosts whose stand-ins register an answer here are reached; nothing leaves the machine.
    public class WWW : IDisposable
    {
        public static readonly Dictionary<string, Func<string, string>> hosts = new Dictionary<string, Func<string, string>>();

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !hosts.ContainsKey(uri.Host))
            {
                error = "Could not resolve host: " + (uri == null ? url : uri.Host);
            }
            else
            {
                try
                {
                    // The answer comes at once inside the constructor, so isDone is true on
                    // return; Unity's WWW downloads in the background.
                    text = hosts[uri.Host](url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
            }
            isDone = true;
        }

        public string url { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; } = "";

        public void Dispose()
        {
        }
    }
}
