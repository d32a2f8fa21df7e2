// Part of the stand-in for the Unity engine: the player's control (frames, scenes) and the console standing for screen and touch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
        const string Usage = "usage: call OBJECT METHOD [ARG] | set OBJECT TEXT | wait SECONDS | key KEYCODE | load SCENE | show | quit";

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
                    case "load":
                        // what starting the player at that scene of the build does (for scenes no code opens)
                        if (SceneList.Scene(rest) == null) w.WriteLine("no scene " + rest);
                        else LoadScene(rest);
                        break;
                    case "show": w.Write(Show()); break;
                    case "quit": Application.Quit(); break;
                    default: w.WriteLine(Usage); break;
                }
            }
            catch (Exception e) { Runtime.LogException(e); }
            return w.ToString();
        }

        // What a scene button does: the message to a script of the object, private methods too, else a public method of the
        // GameObject itself (e.g. SetActive false), with no argument or the one given.
        static void Call(TextWriter w, string obj, string method, string arg)
        {
            Func<ParameterInfo[], object[]> args = ps => arg == null ? (ps.Length == 0 ? new object[0] : null) : ps.Length == 1 ? Argument(arg, ps[0].ParameterType) : null;
            First(w, obj, c => (c is Component k ? Runtime.Send(k, method, args) : Public(c, method, args))
                ? "called " + c.GetType().Name + "." + method + " on" : null,
                "nothing took " + method + (arg == null ? "" : "(" + arg + ")") + " on");
        }

        static bool Public(Object o, string method, Func<ParameterInfo[], object[]> args)
        {
            foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
                if (m.Name == method && !m.IsGenericMethodDefinition && args(m.GetParameters()) is object[] values)
                {
                    m.Invoke(o, values);
                    return true;
                }
            return false;
        }

        // the argument as the parameter's type, or null when it is not one
        static object[] Argument(string arg, Type type)
        {
            try
            {
                return new[] { type == typeof(string) ? arg
                    : type.IsEnum ? Enum.Parse(type, arg, true)
                    : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
            }
            catch (Exception) { return null; }
        }

        // What typing or tapping does: the text into an InputField, true/false into a Toggle, an option's index into a Dropdown.
        static void Set(TextWriter w, string obj, string text) =>
            First(w, obj, c =>
            {
                if (c is InputField f) f.text = text;
                else if (c is Toggle t && bool.TryParse(text, out bool on)) t.isOn = on;
                else if (c is Dropdown d && int.TryParse(text, out int v)) d.value = v;
                else return null;
                return "set";
            }, "nothing to set on");

        // Of the active objects of that name or path, the first with a component (or else the object itself) that act takes
        // (act answers what it did, else null); then a frame runs.
        static void First(TextWriter w, string obj, Func<Object, string> act, string nothing)
        {
            GameObject first = null;
            foreach (GameObject go in Runtime.FindAllActive(obj))
            {
                first ??= go;
                foreach (Object c in new List<Object>(go.m_Components) { go })
                    if (act(c) is string done)
                    {
                        w.WriteLine(done + " " + PathOf(go));
                        Runtime.Frame();
                        return;
                    }
            }
            w.WriteLine(first == null ? "no active object " + obj : nothing + " " + PathOf(first));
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

        // The player: loads the first scene of the list, then runs frames while no console line is waiting; at the end of
        // input (or quit) it stops.
        public static void Run(TextReader input, TextWriter output)
        {
            LoadScene(SceneList.FirstScene);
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
