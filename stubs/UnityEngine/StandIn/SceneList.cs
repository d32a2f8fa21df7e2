// Part of the stand-in for the Unity engine: reads the scene list (Resources/Scenes.txt, format in its header) and builds its objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class SceneList
    {
        internal sealed class Node
        {
            public string Name, Tag;
            public bool Inactive;
            public readonly List<string> Components = new List<string>();
            public readonly List<(string field, string value)> Values = new List<(string, string)>();
            public readonly List<Node> Children = new List<Node>();
        }

        static Dictionary<string, List<Node>> s_Scenes;
        static Dictionary<string, Node> s_Prefabs;
        static string s_First = "";
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static bool s_GameLoaded;

        internal static void Clear() { s_Scenes = null; s_Prefabs = null; }

        internal static string FirstScene { get { Read(); return s_First; } }

        internal static List<Node> Scene(string name) { Read(); return s_Scenes.TryGetValue(name, out var n) ? n : null; }
        internal static Node Prefab(string path) { Read(); return s_Prefabs.TryGetValue(path, out var n) ? n : null; }

        static void Read()
        {
            if (s_Scenes != null) return;
            s_Scenes = new Dictionary<string, List<Node>>();
            s_Prefabs = new Dictionary<string, Node>();
            s_First = "";
            string file = Path.Combine(Resources.Folder, "Scenes.txt");
            if (!File.Exists(file)) { Debug.LogError("No scene list at " + file); return; }
            List<Node> roots = null;
            var stack = new List<(int indent, Node node)>();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.TrimEnd();
                string trimmed = line.TrimStart();
                if (trimmed.Length == 0 || trimmed.StartsWith("#")) continue;
                int indent = line.Length - trimmed.Length;
                if (indent == 0)
                {
                    stack.Clear();
                    if (trimmed.StartsWith("scene "))
                    {
                        string name = trimmed.Substring(6).Trim();
                        s_Scenes[name] = roots = new List<Node>();
                        if (s_First == "") s_First = name;
                    }
                    else if (trimmed.StartsWith("prefab "))
                    {
                        Node n = ParseObject(trimmed.Substring(7));
                        s_Prefabs[n.Name] = n;
                        n.Name = Path.GetFileName(n.Name);
                        roots = null;
                        stack.Add((0, n));
                    }
                    else Debug.LogError("Scenes.txt: not understood: " + trimmed);
                    continue;
                }
                Node node = ParseObject(trimmed);
                while (stack.Count > 0 && stack[stack.Count - 1].indent >= indent) stack.RemoveAt(stack.Count - 1);
                if (stack.Count > 0) stack[stack.Count - 1].node.Children.Add(node);
                else roots?.Add(node);
                stack.Add((indent, node));
            }
        }

        // NAME [tag=TAG] [inactive] [FIELD=VALUE ...] [: Component, Component]
        static Node ParseObject(string text)
        {
            var n = new Node();
            int colon = text.IndexOf(':');
            string head = colon < 0 ? text : text.Substring(0, colon);
            if (colon >= 0)
                foreach (string c in text.Substring(colon + 1).Split(','))
                    if (c.Trim().Length > 0) n.Components.Add(c.Trim());
            var words = new List<string>(head.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            while (words.Count > 1)
            {
                string last = words[words.Count - 1];
                if (last == "inactive") n.Inactive = true;
                else if (last.StartsWith("tag=")) n.Tag = last.Substring(4);
                else if (last.IndexOf('=') is int eq && eq > 0) n.Values.Add((last.Substring(0, eq), last.Substring(eq + 1)));
                else break;
                words.RemoveAt(words.Count - 1);
            }
            n.Name = string.Join(" ", words);
            return n;
        }

        // The hierarchy first, then the components, then their fields (so fields find listed children and ancestors).
        internal static List<GameObject> Build(List<Node> nodes, bool asset)
        {
            var made = new List<(Node, GameObject)>();
            var roots = new List<GameObject>();
            foreach (Node n in nodes) roots.Add(BuildTree(n, null, asset, made));
            var added = new List<Component>();
            Runtime.Begin();
            try
            {
                foreach (var (node, go) in made)
                {
                    foreach (string name in node.Components)
                    {
                        Type t = FindType(name);
                        if (t == null) Console.Error.WriteLine("Scenes.txt: component type " + name + " not found (object " + node.Name + "), skipped");
                        else if (Runtime.AddComponent(go, t, false) is Component c) added.Add(c);
                    }
                    foreach (var (field, value) in node.Values) SetValue(go, field, value);
                }
                foreach (Component c in added) Runtime.Fill(c);
            }
            finally { Runtime.End(); }
            return roots;
        }

        // FIELD=VALUE: a value field of a script of the object (e.g. a tab's id), as the scene file holds it; FIELD=. a component
        // field that is a component of the object itself; FIELD=null an object field the scene leaves unset (not filled);
        // FIELD=A|B the items of a list field, each made from its text (a dropdown's options)
        static void SetValue(GameObject go, string field, string value)
        {
            foreach (Component c in go.m_Components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f)
                    {
                        if (value == "null") Runtime.Unset.Add((c, field));
                        else if (f.FieldType.IsGenericType && f.GetValue(c) is System.Collections.IList list)
                            foreach (string item in value.Split('|')) list.Add(Activator.CreateInstance(f.FieldType.GetGenericArguments()[0], item));
                        else f.SetValue(c, value == "." && typeof(Component).IsAssignableFrom(f.FieldType) ? go.m_Components.Find(k => f.FieldType.IsInstanceOfType(k))
                            : f.FieldType.IsEnum ? Enum.Parse(f.FieldType, value)
                            : Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                        return;
                    }
            Console.Error.WriteLine("Scenes.txt: no field " + field + " on " + go.m_Name);
        }

        static GameObject BuildTree(Node n, Transform parent, bool asset, List<(Node, GameObject)> made)
        {
            GameObject go = Runtime.NewPlaceholder(n.Name, parent, asset);
            if (n.Tag != null) go.tag = n.Tag;
            go.m_ActiveSelf = !n.Inactive;
            go.m_Listed = !asset;
            go.m_FromList = true;
            made.Add((n, go));
            foreach (Node c in n.Children) BuildTree(c, go.m_Transform, asset, made);
            return go;
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type t)) return t;
            if (!s_GameLoaded)
            {
                s_GameLoaded = true;
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                    if (x != null && (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract)
                        return s_Types[name] = x;
            }
            return null;
        }
    }
}
