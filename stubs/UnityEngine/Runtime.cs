// Stand-in for the Unity engine (not Unity's code): time, input, saved preferences, resources, the
// application, the screen, the camera and the log. No renderer: art is blank.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        // The sum of the host's frame steps.
        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool down, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only 'Fire1' is known and other names give false; Unity throws an ArgumentException for
        /// a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && down;
        public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void Clear() { down = up = false; keys.Clear(); }
    }

    // Kept in PlayerPrefs.json under Application.persistentDataPath, written by Save.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Store Data => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        internal static void Reload() => store = null;

        public static bool HasKey(string key) => Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        public static int GetInt(string key) => Data.Ints.TryGetValue(key, out var v) ? v : 0;
        public static float GetFloat(string key) => Data.Floats.TryGetValue(key, out var v) ? v : 0f;
        public static string GetString(string key) => Data.Strings.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) { Remove(key); Data.Ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); Data.Floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.Strings[key] = value; }

        static void Remove(string key) { Data.Ints.Remove(key); Data.Floats.Remove(key); Data.Strings.Remove(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public class Sprite : Object { }

    /// <summary>
    /// Load never gives null here; Unity returns null when no asset is at the path.
    /// </summary>
    public static class Resources
    {
        // No art ships: a blank asset named after the path's last part.
        public static T Load<T>(string path) where T : Object, new() => new T { name = path.Substring(path.LastIndexOf('/') + 1) };
    }

    public static class Application
    {
        // PERSISTENT_DATA_PATH points it elsewhere.
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Magi");

        /// <summary>
        /// Prints 'open' and the URL to the console where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 2400;

        /// <summary>
        /// Fullscreen and refresh rate are ignored and the size changes at once; Unity applies a
        /// new resolution only when the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class ScreenCapture
    {
        // A blank 1x1 PNG at persistentDataPath + filename.
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(Application.persistentDataPath + filename,
                Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Found by the name Main Camera, not by Unity's MainCamera tag.
        /// </summary>
        public static Camera main => GameObject.Find("Main Camera")?.GetComponent<Camera>();

        // Screen coordinates are world coordinates; z is the depth in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z + position.z);
    }
}
