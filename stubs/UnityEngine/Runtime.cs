// Stand-in for Unity's runtime (UnityEngine): Time, Debug, Input, PlayerPrefs (kept in memory),
// Application, Resources and ScreenCapture. Not Unity's code; what the host feeds or reads goes
// through Host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.s_time; } }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log.WriteLine(message); }
        public static void LogError(object message) { Host.Log.WriteLine("Error: " + message); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Touch[] touches { get { return (Touch[])Engine.s_touches.Clone(); } }
        public static int touchCount { get { return Engine.s_touches.Length; } }
        public static Touch GetTouch(int index) { return Engine.s_touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return Engine.s_keysUp.Contains(key); }
    }

    /// <summary>Kept in memory for the life of the process; Host.Reset clears it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void DeleteAll() { s_values.Clear(); }
        public static void Save() { }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isPlaying { get { return Host.IsPlaying; } }
        public static NetworkReachability internetReachability { get { return Host.Reachability; } }
        /// <summary>Recorded in Host.OpenedUrls; nothing is opened.</summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
    }

    public static class ScreenCapture
    {
        /// <summary>Recorded in Host.Screenshots; there is no screen to capture.</summary>
        public static void CaptureScreenshot(string filename) { Host.Screenshots.Add(filename); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly string[] s_extensions = { ".txt", ".xml" };

        /// <summary>A prefab the host registered under that path, or a text asset from the
        /// Resources folder beside the build; null when there is neither.</summary>
        public static Object Load(string path)
        {
            if (Engine.s_prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            foreach (string ext in s_extensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }
}
