// Part of the stand-in for the Unity engine: Debug, Time, Input, Screen, Application, SystemInfo, PlayerPrefs, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + (message ?? "Null"));
    }

    public class Time
    {
        internal static float s_DeltaTime = 0.02f, s_Time;
        internal static int s_FrameCount;
        internal static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime => s_DeltaTime;
        public static float time => s_Time;
        /// <summary>
        /// This is the same as time here, while in Unity it ignores Time.timeScale.
        /// </summary>
        public static float unscaledTime => s_Time;
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
    }

    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32, Q = 113, R = 114, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    // Nothing is pressed unless the console presses a key (command "key NAME"), for one frame.
    public class Input
    {
        internal static KeyCode s_Key;
        internal static int s_KeyFrame = -1;

        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyDown(KeyCode key) => key == s_Key && s_KeyFrame == Time.s_FrameCount;
        public static bool GetKey(KeyCode key) => GetKeyDown(key);
    }

    public sealed class Screen
    {
        /// <summary>
        /// The screen sizes are fixed here, while Unity reports the real screen or window.
        /// </summary>
        public static int width => 1136;
        public static int height => 640;
    }

    public class Application
    {
        internal static bool s_Quit;
        public static string loadedLevelName => SceneManager.s_Active;
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) => Console.Error.WriteLine("OpenURL: " + url);
        public static void Quit() => s_Quit = true;
    }

    public sealed class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
        public static string deviceModel => "StandIn";
    }

    // Kept in a file: env UNITY_PREFS, default prefs.txt in the working folder; loaded lazily, saved on each Set.
    public class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Data;

        internal static void Drop() => s_Data = null;
        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PREFS") is string p && p != "" ? p : "prefs.txt";

        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (s_Data == null)
                {
                    s_Data = new Dictionary<string, JsonElement>();
                    try
                    {
                        if (File.Exists(FilePath))
                            s_Data = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? s_Data;
                    }
                    catch (Exception e) { Debug.LogError("PlayerPrefs: " + e.Message); }
                }
                return s_Data;
            }
        }

        static void Set(string key, object value)
        {
            Data[key] = JsonSerializer.SerializeToElement(value);
            // Unity keeps set values in memory and writes them only on PlayerPrefs.Save or on
            // quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue) =>
            Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue) =>
            Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
    }

    // Hands on to System.Text.Json with Unity's rules for the classes read here: public fields.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public settable properties are filled here too, while Unity's JsonUtility fills only
        /// serialized fields.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
    }
}
