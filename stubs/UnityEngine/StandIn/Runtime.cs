// Part of the stand-in for the Unity engine: the object registry, messages, coroutines, invokes, destroy and instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        static readonly List<Component> s_PendingAwake = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<string> s_Logged = new HashSet<string>();
        internal static readonly HashSet<(Component, string)> Unset = new HashSet<(Component, string)>();   // FIELD=null of the scene being built
        static int s_Build;
        static float s_FixedTime;
        static double s_LastReal = -1;
        internal static string PendingScene;
        const int MaxFillDepth = 8;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object[] NoValues = new object[0];

        sealed class InvokeEntry { public MonoBehaviour Owner; public string Name; public float Time, Rate; }

        internal static void Register(GameObject go) => Objects.Add(go);

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_PendingAwake.Clear(); s_Logged.Clear();
            s_Build = 0; s_FixedTime = 0; s_LastReal = -1; PendingScene = null;
        }

        // as Unity logs a script's exception and goes on; the same one (message and stack) is printed once while fewer
        // than 10000 are remembered, then every one
        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string text = e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace;
            if (s_Logged.Count >= 10000 || s_Logged.Add(text)) Console.Error.WriteLine(text);
        }

        // ---- messages: a method found by name on the most-derived type or a base, private ones too ----

        // the method of that name whose parameters args gives values for (args answers null when they do not fit)
        static MethodInfo FindMethod(Type type, string name, Func<ParameterInfo[], object[]> args, out object[] values)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name && !m.IsGenericMethodDefinition && (values = args(m.GetParameters())) != null) return m;
            values = null;
            return null;
        }

        // as Unity: an exception is logged and the frame goes on; a method that returns an IEnumerator starts a coroutine
        static void Execute(Component c, MethodInfo m, object[] values)
        {
            try
            {
                // Any message that returns an IEnumerator becomes a coroutine here, Awake and
                // Update included, which Unity does not run as coroutines.
                if (m.Invoke(c, values) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (Exception e) { LogException(e); }
        }

        // a lifecycle message (Awake, Update ...): no parameters
        internal static void Call(Component c, string name)
        {
            Type type = c.GetType();
            if (!s_Messages.TryGetValue((type, name), out MethodInfo m))
                s_Messages[(type, name)] = m = FindMethod(type, name, ps => ps.Length == 0 ? NoValues : null, out _);
            if (m != null) Execute(c, m, NoValues);
        }

        // SendMessage, and the console's call: the method on a script, with the values args gives; false when none takes it
        internal static bool Send(Component c, string name, Func<ParameterInfo[], object[]> args)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo m = FindMethod(c.GetType(), name, args, out object[] values);
            if (m != null) Execute(c, m, values);
            return m != null;
        }

        // every script of the object that has the method, without a parameter or with one that takes value
        internal static void SendMessage(GameObject go, string name, object value)
        {
            bool taken = false;
            foreach (Component c in go.m_Components.ToArray())
                taken |= Send(c, name, ps => ps.Length == 0 ? NoValues
                    : ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)) ? new[] { value } : null);
            if (!taken) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- components and activation ----

        internal static void Begin() => s_Build++;

        internal static void End()
        {
            if (--s_Build > 0) return;
            Unset.Clear();
            while (s_PendingAwake.Count > 0)
            {
                Component[] list = s_PendingAwake.ToArray();
                s_PendingAwake.Clear();
                foreach (Component c in list) Activate(c);
            }
        }

        static void Activate(Component c)
        {
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.m_EnableCalled && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
            {
                c.m_EnableCalled = true;
                Call(c, "OnEnable");
            }
        }

        static void Disable(Component c)
        {
            if (!c.m_EnableCalled) return;
            c.m_EnableCalled = false;
            Call(c, "OnDisable");
        }

        // the object and its children (only the active ones when activeOnly)
        static void Hierarchy(GameObject go, List<GameObject> into, bool activeOnly)
        {
            into.Add(go);
            foreach (Transform t in go.m_Transform.m_Children.ToArray())
                if (!activeOnly || t.m_GameObject.m_ActiveSelf) Hierarchy(t.m_GameObject, into, activeOnly);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            var list = new List<GameObject>();
            Hierarchy(go, list, true);
            if (now)
            {
                Begin();
                foreach (GameObject g in list) s_PendingAwake.AddRange(g.m_Components);
                End();
            }
            else
                foreach (GameObject g in list)
                    foreach (Component c in g.m_Components.ToArray()) Disable(c);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_GameObject == null || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) return;
            if (b.enabled) Activate(b);
            else Disable(b);
        }

        internal static Component AddComponent(GameObject go, Type t, bool fill = true)
        {
            if (go == null || t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) return null;
            if (typeof(Transform).IsAssignableFrom(t))
            {
                if (t == typeof(RectTransform) && !(go.m_Transform is RectTransform)) ReplaceTransform(go);
                return t.IsInstanceOfType(go.m_Transform) ? go.m_Transform : null;
            }
            Begin();
            try
            {
                var c = (Component)Activator.CreateInstance(t, true);
                Attach(go, c);
                if (fill) Fill(c);
                return c;
            }
            catch (Exception e) { LogException(e); return null; }
            finally { End(); }
        }

        static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (go.m_Asset) return;
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            s_PendingAwake.Add(c);
        }

        static void ReplaceTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            var rt = new RectTransform
            {
                m_GameObject = go, m_Parent = old.m_Parent, m_LocalPosition = old.m_LocalPosition,
                m_LocalScale = old.m_LocalScale,
            };
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform ch in rt.m_Children) ch.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Components[0] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        // ---- placeholders ----

        internal static T AddForPlaceholder<T>(GameObject go)
        {
            Type t = typeof(T);
            if (go.m_Listed || t.IsAbstract || t.ContainsGenericParameters || !typeof(Component).IsAssignableFrom(t)) return default;
            return AddComponent(go, t) is T r ? r : default;
        }

        internal static GameObject NewPlaceholder(string name, Transform parent, bool asset = false)
        {
            GameObject p = parent?.m_GameObject;
            var go = new GameObject(name, asset || p != null && p.m_Asset, true, true) { m_Depth = p == null ? 0 : p.m_Depth + 1 };
            if (parent != null) { go.m_Transform.m_Parent = parent; parent.m_Children.Add(go.m_Transform); }
            return go;
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        // A null serialized field of a GameObject/Component type gets a child placeholder named after the field; an array
        // field takes the children named "field[0]", "field[1]"... when the scene list gives them, else it is empty (as
        // Unity leaves arrays, lists and strings of a loaded object: empty, not null).
        internal static void Fill(Component c)
        {
            GameObject go = c.m_GameObject;
            if (!go.m_Placeholder || c is Transform) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                object old = f.GetValue(c);
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)(old ?? Activator.CreateInstance(ft));
                    if (list.Count == 0) foreach (object v in Listed(go, f.Name, ft.GetGenericArguments()[0])) list.Add(v);
                    f.SetValue(c, list);
                    continue;
                }
                if (!ReferenceEquals(old, null) || Unset.Contains((c, f.Name))) continue;
                if (ft == typeof(string)) { f.SetValue(c, ""); continue; }
                if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    List<object> items = Listed(go, f.Name, ft.GetElementType());
                    Array a = Array.CreateInstance(ft.GetElementType(), items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    f.SetValue(c, a);
                    continue;
                }
                if (go.m_Depth >= MaxFillDepth) continue;
                if (ft != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || ft.ContainsGenericParameters)) continue;
                if (typeof(MonoBehaviour).IsAssignableFrom(ft) && ft.Assembly != typeof(Object).Assembly)
                {
                    Component e = Existing(go, ft);
                    if (e != null) { f.SetValue(c, e); continue; }
                    if (go.m_Asset) continue;  // filled on the copy, where the scene is known
                }
                // made inside a holder of the same name, which stands for the panel or button around it
                // (the scripts show and hide field.transform.parent)
                GameObject child = Child(go, f.Name) ?? Below(go, f.Name) ?? NewPlaceholder(f.Name, NewPlaceholder(f.Name, go.m_Transform).m_Transform);
                object value = Value(child, ft);
                if (ft.IsInstanceOfType(value)) f.SetValue(c, value);
            }
        }

        // A script's field of a script type takes that script when the object, an ancestor or a root object of the scene list
        // (e.g. "Script") carries it.
        static Component Existing(GameObject go, Type t)
        {
            for (Transform p = go.m_Transform; p != null; p = p.m_Parent)
                foreach (Component c in p.m_GameObject.m_Components)
                    if (t.IsInstanceOfType(c)) return c;
            if (go.m_Asset) return null;
            foreach (GameObject o in Objects)
                if (o.m_Listed && !o.m_Destroyed && o.m_Transform.m_Parent == null)
                    foreach (Component c in o.m_Components)
                        if (t.IsInstanceOfType(c)) return c;
            return null;
        }

        // the values of the children named "field[0]", "field[1]"... for an array or list field
        static List<object> Listed(GameObject go, string field, Type element)
        {
            var items = new List<object>();
            for (GameObject ch; (ch = Child(go, field + "[" + items.Count + "]")) != null;)
            {
                object v = Value(ch, element);
                items.Add(element.IsInstanceOfType(v) ? v : null);
            }
            return items;
        }

        static GameObject Child(GameObject go, string name)
        {
            foreach (Transform t in go.m_Transform.m_Children)
                if (t.m_GameObject.m_Name == name) return t.m_GameObject;
            return null;
        }

        // a deeper object of the scene list named so (a field set to an object inside a panel, e.g. a hint inside a step, a list in a tab)
        static GameObject Below(GameObject go, string name)
        {
            foreach (Transform t in go.m_Transform.m_Children)
                if (t.m_GameObject.m_FromList && (t.m_GameObject.m_Name == name ? t.m_GameObject : Below(t.m_GameObject, name)) is GameObject g) return g;
            return null;
        }

        static object Value(GameObject child, Type ft) =>
            ft == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(ft) ? child.m_Transform
            : typeof(Component).IsAssignableFrom(ft) ? FindOrAdd(child, ft) : null;

        static Component FindOrAdd(GameObject go, Type t)
        {
            foreach (Component c in go.m_Components) if (t.IsInstanceOfType(c)) return c;
            return AddComponent(go, t);
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.m_GameObject;
            if (go == null || obj.m_Destroyed) return;
            if (go.m_Asset) Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            else s_Destroys.Add((obj, Time.s_Time + t));
        }

        internal static void ProcessDestroys()
        {
            for (int i = 0; i < s_Destroys.Count;)
            {
                var d = s_Destroys[i];
                if (d.time > Time.s_Time) { i++; continue; }
                s_Destroys.RemoveAt(i);
                DestroyNow(d.obj);
                i = 0;
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is Component c)
            {
                // A Transform is left in place silently, where Unity logs an error and keeps it.
                if (c is Transform) return;
                Disable(c);
                if (c.m_Awoken) Call(c, "OnDestroy");
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            var go = (GameObject)obj;
            var list = new List<GameObject>();
            Hierarchy(go, list, false);
            if (go.activeInHierarchy) DisableAll(go);
            foreach (GameObject g in list)
                foreach (Component comp in g.m_Components.ToArray())
                    if (comp.m_Awoken && comp is MonoBehaviour) Call(comp, "OnDestroy");
            go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            foreach (GameObject g in list)
            {
                g.m_Destroyed = true;
                foreach (Component comp in g.m_Components) comp.m_Destroyed = true;
            }
        }

        // deactivation messages for a hierarchy about to go
        static void DisableAll(GameObject go)
        {
            var list = new List<GameObject>();
            Hierarchy(go, list, true);
            foreach (GameObject g in list)
                foreach (Component c in g.m_Components.ToArray()) Disable(c);
        }

        static void Compact()
        {
            Objects.RemoveAll(o => o.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(co => co.m_Finished || co.m_Owner.m_Destroyed);
            s_Invokes.RemoveAll(i => i.Owner.m_Destroyed);
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Begin();
            try
            {
                GameObject root = CloneTree(src, null, map, src.m_Depth);
                root.m_Name = src.m_Name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
                foreach (var kv in map)
                    if (kv.Value is Component dc) Fill(dc);
            }
            finally { End(); }
            return map[original];
        }

        // a copy is a fresh placeholder: its depths count from its root
        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, int depth0)
        {
            var d = new GameObject(s.m_Name, false, s.m_Placeholder, s.m_Transform is RectTransform)
            {
                tag = s.tag, m_ActiveSelf = s.m_ActiveSelf, m_Depth = s.m_Depth - depth0, m_FromList = s.m_FromList,
            };
            Transform st = s.m_Transform, dt = d.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition; dt.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform sr && dt is RectTransform dr)
            {
                dr.m_SizeDelta = sr.m_SizeDelta; dr.m_Pivot = sr.m_Pivot; dr.m_AnchorMin = sr.m_AnchorMin; dr.m_AnchorMax = sr.m_AnchorMax;
            }
            if (parent != null) { dt.m_Parent = parent; parent.m_Children.Add(dt); }
            map[s] = d;
            map[st] = dt;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                Attach(d, n);
                map[c] = n;
            }
            foreach (Transform ch in st.m_Children) CloneTree(ch.m_GameObject, dt, map, depth0);
            return d;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();

        // What Unity serializes: the serialized fields of the scripts whose values are plain values, strings or objects (and
        // arrays and lists of these), each copied; every field of the engine's own components (their native state).
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Type type = src.GetType();
            if (!s_CopyFields.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Declared))
                        if (!f.IsLiteral && !f.IsInitOnly && (t.Assembly == typeof(Object).Assembly || SerializedFields(type).Contains(f) && Serialized(f.FieldType)))
                            list.Add(f);
                s_CopyFields[type] = fields = list.ToArray();
            }
            foreach (FieldInfo f in fields) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) t = t.GetElementType();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(Remap(e, map));
                    return nl;
                default: return v;
            }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the routine to its next yield: a yielded IEnumerator (a nested routine, a WWW) runs inside it until it ends;
        // null or anything else waits for the next frame, WaitForSeconds for that much game time.
        static void Step(Coroutine co)
        {
            co.m_LastFrame = Time.s_FrameCount;
            co.m_WaitUntil = 0;
            while (co.m_Stack.Count > 0)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); break; }
                if (!more) { co.m_Stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { co.m_Stack.Push(inner); continue; }
                if (top.Current is WaitForSeconds w) co.m_WaitUntil = Time.s_Time + w.m_Seconds;
                return;
            }
            co.m_Finished = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Finished) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) co.m_Finished = true;
                else if (co.m_LastFrame != Time.s_FrameCount && Time.s_Time >= co.m_WaitUntil) Step(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Finished);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            s_Invokes.Add(new InvokeEntry { Owner = mb, Name = name, Time = Time.s_Time + time, Rate = rate });

        static void RunInvokes()
        {
            foreach (InvokeEntry i in s_Invokes.ToArray())
            {
                if (i.Owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (i.Time > Time.s_Time || !i.Owner.m_GameObject.activeInHierarchy) continue;
                if (i.Rate > 0) i.Time += i.Rate; else s_Invokes.Remove(i);
                Call(i.Owner, i.Name);
            }
        }

        // ---- frame ----

        internal static void Frame()
        {
            double now = Time.s_Clock.Elapsed.TotalSeconds;
            float dt = s_LastReal < 0 ? 0.02f : (float)Math.Min(0.333, Math.Max(0, now - s_LastReal));
            s_LastReal = now;
            Time.s_DeltaTime = dt;
            Time.s_Time += dt;
            Time.s_FrameCount++;
            MonoBehaviour[] list = s_Behaviours.ToArray();
            foreach (MonoBehaviour b in list)
                if (!b.m_Destroyed && !b.m_Started && b.m_EnableCalled) { b.m_Started = true; Call(b, "Start"); }
            for (int n = 0; s_FixedTime + 0.02f <= Time.s_Time && n < 20; n++)
            {
                s_FixedTime += 0.02f;
                foreach (MonoBehaviour b in list) if (Running(b)) Call(b, "FixedUpdate");
            }
            if (s_FixedTime + 0.02f <= Time.s_Time) s_FixedTime = Time.s_Time;
            foreach (MonoBehaviour b in list) if (Running(b)) Call(b, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour b in list) if (Running(b)) Call(b, "LateUpdate");
            EndOfStep();
        }

        internal static void QuitMessages()
        {
            // Only OnApplicationQuit is sent here, while Unity then also sends OnDisable and
            // OnDestroy as it tears the scene down.
            foreach (MonoBehaviour b in s_Behaviours.ToArray()) if (!b.m_Destroyed) Call(b, "OnApplicationQuit");
        }

        static bool Running(MonoBehaviour b) => !b.m_Destroyed && b.m_Started && b.m_EnableCalled;

        // after a frame or a console command: pending destroys, then a requested scene
        internal static void EndOfStep()
        {
            ProcessDestroys();
            Compact();
            while (PendingScene != null)
            {
                string name = PendingScene;
                PendingScene = null;
                LoadScene(name);
            }
        }

        internal static void RequestScene(string name) => PendingScene = name;

        internal static void LoadScene(string name)
        {
            List<SceneList.Node> nodes = SceneList.Scene(name);
            if (nodes == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene list (Scenes.txt).");
                return;
            }
            ProcessDestroys();
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_Destroyed && !go.m_Keep && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Destroys.RemoveAll(d => d.obj.m_Destroyed);
            Compact();
            SceneManager.s_Active = name;
            SceneList.Build(nodes, false);
        }

        internal static GameObject LoadPrefab(string path)
        {
            SceneList.Node n = SceneList.Prefab(path);
            if (n == null) return NewPlaceholder(System.IO.Path.GetFileName(path), null, true);
            return SceneList.Build(new List<SceneList.Node> { n }, true)[0];
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
        }

        // By name, or by a path "A/B/C" matched against the end of the object's path.
        internal static GameObject FindActive(string name)
        {
            foreach (GameObject go in FindAllActive(name)) return go;
            return null;
        }

        internal static IEnumerable<GameObject> FindAllActive(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    string below = t.m_GameObject.m_Name;
                    t = t.m_Parent;
                    // a filled field's holder of the same name counts as one level with it
                    if (t != null && t.m_GameObject.m_Name == below && below != parts[i]) t = t.m_Parent;
                    if (t == null || t.m_GameObject.m_Name != parts[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.m_Parent == null)) yield return go;
            }
        }
    }
}
