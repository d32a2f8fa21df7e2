// Part of the stand-in for the Unity engine: the player's control (frames, scenes) and the console standing for screen and touch.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        const string Usage = "usage: call OBJECT METHOD [ARG] | set OBJECT TEXT | wait SECONDS | key KEYCODE | show | quit";

        // Destroys every object (kept ones too), empties the scene and clears the engine's statics; the prefs file stays.
        public static void Reset()
        {
            Runtime.Clear();
            SceneManager.s_Active = "";
            Application.s_Quit = false;
            Application.targetFrameRate = -1;
            Input.s_KeyFrame = -1;
            Time.s_Time = 0; Time.s_FrameCount = 0; Time.s_DeltaTime = 0.02f;
            Resources.Clear();
            Caching.s_Cached.Clear();
            PlayerPrefs.Drop();
            SceneList.Clear();
        }

        public static void LoadScene(string name)
        {
            Runtime.LoadScene(name);
            Runtime.EndOfStep();
        }

        public static void Frame() => Runtime.Frame();

        static void Pace(double start)
        {
            double period = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            double left = start + period - Time.s_Clock.Elapsed.TotalSeconds;
            if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
        }

        public static void Wait(float seconds)
        {
            double end = Time.s_Clock.Elapsed.TotalSeconds + seconds;
            do
            {
                double start = Time.s_Clock.Elapsed.TotalSeconds;
                Runtime.Frame();
                Pace(start);
            } while (Time.s_Clock.Elapsed.TotalSeconds < end && !Application.s_Quit);
        }

        public static bool WaitUntil(Func<bool> cond, float timeoutSeconds)
        {
            double end = Time.s_Clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (!cond())
            {
                if (Time.s_Clock.Elapsed.TotalSeconds >= end) return false;
                double start = Time.s_Clock.Elapsed.TotalSeconds;
                Runtime.Frame();
                Pace(start);
            }
            return true;
        }

        public static string Execute(string consoleLine)
        {
            var w = new StringWriter();
            string[] p = (consoleLine ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string rest = p.Length > 1 ? p[1].Trim() : "";
            try
            {
                switch (p.Length == 0 ? "" : p[0])
                {
                    case "": break;
                    case "call":
                    {
                        string[] a = rest.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                        if (a.Length < 2) { w.WriteLine(Usage); break; }
                        Call(w, a[0], a[1], a.Length > 2 ? a[2] : null);
                        break;
                    }
                    case "set":
                    {
                        string[] a = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                        if (a.Length < 1) { w.WriteLine(Usage); break; }
                        Set(w, a[0], a.Length > 1 ? a[1] : "");
                        break;
                    }
                    case "wait":
                        if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Wait(s);
                        else w.WriteLine(Usage);
                        break;
                    case "key":
                        if (Enum.TryParse(rest, true, out KeyCode k))
                        {
                            Input.s_Key = k;
                            Input.s_KeyFrame = Time.s_FrameCount + 1;
                            Runtime.Frame();
                        }
                        else w.WriteLine("no key " + rest);
                        break;
                    case "show": w.Write(Show()); break;
                    case "quit": Application.Quit(); break;
                    default: w.WriteLine(Usage); break;
                }
            }
            catch (Exception e) { Runtime.LogException(e); }
            return w.ToString();
        }

        // What a scene button does: the message to any component of the object, private methods too
        // (of the objects of that name or path, the first that takes it).
        static void Call(TextWriter w, string obj, string method, string arg)
        {
            GameObject first = null;
            foreach (GameObject go in Runtime.FindAllActive(obj))
            {
                first ??= go;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour)) continue;
                    for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.Name != method) continue;
                            ParameterInfo[] ps = m.GetParameters();
                            object[] args = null;
                            if (arg == null ? ps.Length != 0 : ps.Length != 1 || !TryConvert(arg, ps[0].ParameterType, out args)) continue;
                            w.WriteLine("called " + t.Name + "." + method + " on " + PathOf(go));
                            Runtime.Invoke(c, m, args);
                            Runtime.Frame();
                            return;
                        }
                }
            }
            if (first == null) w.WriteLine("no active object " + obj);
            else w.WriteLine("nothing took " + method + (arg == null ? "" : "(" + arg + ")") + " on " + PathOf(first));
        }

        static bool TryConvert(string arg, Type type, out object[] args)
        {
            args = null;
            try
            {
                object v = type == typeof(string) ? arg
                    : type == typeof(bool) ? bool.Parse(arg)
                    : type.IsEnum ? Enum.Parse(type, arg, true)
                    : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
                args = new[] { v };
                return true;
            }
            catch (Exception) { return false; }
        }

        static void Set(TextWriter w, string obj, string text)
        {
            GameObject first = null;
            foreach (GameObject go in Runtime.FindAllActive(obj))
            {
                first ??= go;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is InputField f) f.EnterText(text);
                    else if (c is Toggle t && bool.TryParse(text, out bool on)) t.isOn = on;
                    else if (c is Dropdown d && int.TryParse(text, out int v)) d.value = v;
                    else continue;
                    w.WriteLine("set " + PathOf(go));
                    Runtime.Frame();
                    return;
                }
            }
            w.WriteLine(first == null ? "no active object " + obj : "nothing to set on " + PathOf(first));
        }

        static string PathOf(GameObject go)
        {
            string path = go.m_Name;
            for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent) path = t.m_GameObject.m_Name + "/" + path;
            return path;
        }

        // Every active object that shows something: Text and InputField text, Image sprite, Toggle state.
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in Runtime.Objects.ToArray())
                if (go.m_Transform.m_Parent == null) Show(go, go.m_Name, sb);
            return sb.ToString();
        }

        static void Show(GameObject go, string path, StringBuilder sb)
        {
            if (go.m_Destroyed || !go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components)
            {
                if (c is InputField f) sb.Append(path).Append(" [input]: ").AppendLine(OneLine(f.text));
                else if (c is Text t && !string.IsNullOrEmpty(t.text)) sb.Append(path).Append(": ").AppendLine(OneLine(t.text));
                else if (c is Image i && i.sprite) sb.Append(path).Append(" [image]: ").AppendLine(i.sprite.name);
                else if (c is Toggle g) sb.Append(path).Append(" [toggle]: ").AppendLine(g.isOn ? "on" : "off");
            }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray()) Show(ch.m_GameObject, path + "/" + ch.m_GameObject.m_Name, sb);
        }

        static string OneLine(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");

        // The console loop: frames run while no line is waiting; at the end of input (or quit) it stops.
        public static void Run(TextReader input, TextWriter output)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                try { for (string l; (l = input.ReadLine()) != null;) lines.Add(l); }
                finally { lines.CompleteAdding(); }
            }) { IsBackground = true }.Start();
            while (!Application.s_Quit)
            {
                double start = Time.s_Clock.Elapsed.TotalSeconds;
                if (lines.TryTake(out string line))
                {
                    output.Write(Execute(line));
                    output.Flush();
                    continue;
                }
                if (lines.IsCompleted) break;
                Runtime.Frame();
                Pace(start);
            }
            Runtime.QuitMessages();
            output.Flush();
        }
    }
}
