// Part of the stand-in for the Unity engine: Debug, Time, Input, Screen, Application, SystemInfo, PlayerPrefs, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.StandIn;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Debug
    {
        static readonly object s_Lock = new object();
        static void Write(string prefix, object message)
        {
            lock (s_Lock) Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
    }

    public class Time
    {
        internal static float s_DeltaTime = 0.02f, s_Time;
        internal static int s_FrameCount;
        internal static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime => s_DeltaTime;
        public static float time => s_Time;
        public static float unscaledTime => s_Time;
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;
        public static int frameCount => s_FrameCount;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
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

        static void Set(string key, object value) { Data[key] = JsonSerializer.SerializeToElement(value); Save(); }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue) =>
            Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static float GetFloat(string key, float defaultValue) =>
            Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static string GetString(string key, string defaultValue) =>
            Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        public static string GetString(string key) => GetString(key, "");
    }

    // Hands on to System.Text.Json with Unity's rules: public fields (and [SerializeField] ones), no properties.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityRules } },
        };

        static void UnityRules(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (!(info.Properties[i].AttributeProvider is FieldInfo f) || f.IsNotSerialized) info.Properties.RemoveAt(i);
            foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (f.GetCustomAttribute<SerializeField>() == null) continue;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
            if (info.Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is ConstructorInfo c)
                info.CreateObject = () => c.Invoke(null);
            else if (!info.Type.IsValueType)
            {
                Type t = info.Type;
                info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(t);
            }
        }

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, s_Options);
        public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, s_Options);
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
    }
}
