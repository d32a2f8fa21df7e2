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
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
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
        public string tag { get => m_Tag; set => m_Tag = value; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Asset && !m_Destroyed && ActiveChain;

        internal bool ActiveChain
        {
            get
            {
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
            T found = FindInChildren<T>(m_Transform);
            return found != null || !m_Placeholder ? found : Runtime.AddForPlaceholder<T>(this);
        }

        static T FindInChildren<T>(Transform t)
        {
            if (!t.m_GameObject.m_ActiveSelf) return default;
            foreach (Component c in t.m_GameObject.m_Components)
                if (c is T r) return r;
            foreach (Transform ch in t.m_Children)
            {
                T r = FindInChildren<T>(ch);
                if (r != null) return r;
            }
            return default;
        }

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
        public Component AddComponent(Type componentType) => Runtime.AddComponent(this, componentType);

        public void SendMessage(string methodName) => Runtime.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Runtime.SendMessage(this, methodName, value, true);

        public static GameObject Find(string name) => Runtime.FindActive(name);

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Runtime.Objects)
                if (go.activeInHierarchy && go.m_Tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
