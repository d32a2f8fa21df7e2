// Part of the stand-in for the Unity engine: Resources and the asset types (files under Resources, blank placeholders otherwise).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string m_Text = "";
        public string text => m_Text;
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// Keeps only the texture's name and drops rect and pivot, where Unity's sprite keeps them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { m_Name = texture != null ? texture.name : "" };
    }

    public sealed class Texture2D : Object
    {
        /// <summary>
        /// Always 8 here; Unity gives the texture's real size.
        /// </summary>
        public int width => 8;
        public int height => 8;
    }

    public class Material : Object { }

    public sealed class AudioClip : Object { }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Always null here; Unity returns the named asset from the bundle.
        /// </summary>
        public Object LoadAsset(string name) => null;
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public sealed class Caching
    {
        internal static readonly HashSet<string> s_Cached = new HashSet<string>();
        public static bool ready => true;
        public static bool IsVersionCached(string url, int version) => s_Cached.Contains(version + " " + url);
    }

    // Load(path) without extension: a file under the Resources folder is a TextAsset; otherwise a blank placeholder
    // named after the path: Sprite (Images/, Pack/, Effect/), Material (*_Material), AudioClip (a path naming
    // Sound, Audio or Music), nothing for Spine data (*_SkeletonData), else a prefab (placeholder GameObject,
    // always for Prefabs/ and for the prefabs of the scene list).
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        internal static void Clear() => s_Cache.Clear();

        internal static string Folder =>
            Environment.GetEnvironmentVariable("UNITY_RESOURCES") is string p && p != "" ? p : Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static string FindFile(string path)
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? ""), name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            if (File.Exists(Path.Combine(dir, name))) return Path.Combine(dir, name);
            string[] found = Directory.GetFiles(dir, name + ".*");
            return found.Length > 0 ? found[0] : null;
        }

        static Type Guess(string path)
        {
            string lower = path.ToLowerInvariant();
            if (FindFile(path) != null) return typeof(TextAsset);
            if (path.StartsWith("Prefabs/") || SceneList.Prefab(path) != null) return typeof(GameObject);
            if (path.EndsWith("_Material")) return typeof(Material);
            if (path.EndsWith("_SkeletonData")) return null;
            if (lower.Contains("sound") || lower.Contains("audio") || lower.Contains("music")) return typeof(AudioClip);
            if (path.StartsWith("Images/") || path.StartsWith("Pack/") || path.StartsWith("Effect/")) return typeof(Sprite);
            return typeof(GameObject);
        }

        static Object Load(string path, Type type)
        {
            if (path == null) return null;
            if (type == null || type == typeof(Object)) type = Guess(path);
            if (type == null) return null;
            string key = type.Name + ":" + path;
            if (s_Cache.TryGetValue(key, out Object o)) return o;
            string name = Path.GetFileName(path);
            if (type == typeof(TextAsset))
            {
                string file = FindFile(path);
                if (file == null) return null;
                o = new TextAsset { m_Text = File.ReadAllText(file), m_Name = name };
            }
            else if (type == typeof(GameObject)) o = Runtime.LoadPrefab(path);
            else if (type == typeof(Sprite)) o = new Sprite { m_Name = name };
            else if (type == typeof(Material)) o = new Material { m_Name = name };
            else if (type == typeof(AudioClip)) o = new AudioClip { m_Name = name };
            else return null;
            s_Cache[key] = o;
            return o;
        }

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Always an empty array here; Unity returns every asset of type T under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
    }
}
