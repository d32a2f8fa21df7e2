// Part of the stand-in for the Unity engine: GameObject (components, active state, lookups by name and tag).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Keep;         // DontDestroyOnLoad
        internal bool m_Asset;        // a prefab asset: not in the scene, no messages
        internal bool m_Placeholder;  // stands for unwritten content (see Runtime.Fill)
        internal int m_Depth;         // placeholder fill depth
        internal bool m_Listed;       // built from a scene of the list: gets no components or children by being asked
        internal bool m_FromList;     // built from the list (a scene's or a prefab's object), or a copy of one

        public GameObject(string name) : this(name, false, false, false) { }

        internal GameObject(string name, bool asset, bool placeholder, bool rect)
        {
            m_Name = name;
            m_Asset = asset;
            m_Placeholder = placeholder;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) Runtime.Register(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                if (m_Asset || m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Runtime.ActiveChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T t) return t;
            return m_Placeholder ? Runtime.AddForPlaceholder<T>(this) : default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : m_Placeholder ? Runtime.AddForPlaceholder<T>(this) : default;
        }

        // the active objects' components, the object's first, then each child's in order
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(m_Transform, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.m_GameObject.m_ActiveSelf) return;
            foreach (Component c in t.m_GameObject.m_Components)
                if (c is T r) list.Add(r);
            foreach (Transform ch in t.m_Children) Collect(ch, list);
        }

        internal T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                foreach (Component c in t.m_GameObject.m_Components)
                    if (c is T r) return r;
            return m_Placeholder ? Runtime.AddForPlaceholder<T>(this) : default;
        }

        public T AddComponent<T>() where T : Component => (T)Runtime.AddComponent(this, typeof(T));
        public void SendMessage(string methodName, object value = null) => Runtime.SendMessage(this, methodName, value);

        public static GameObject Find(string name) => Runtime.FindActive(name);

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Runtime.Objects)
                if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
