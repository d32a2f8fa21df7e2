// Part of the stand-in for the Unity engine: UnityEngine.Object (destroyed objects compare equal to null).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        internal string m_Name = "";

        public string name
        {
            get => this is Component c && !ReferenceEquals(c.m_GameObject, null) ? c.m_GameObject.m_Name : m_Name;
            set { if (this is Component c && !ReferenceEquals(c.m_GameObject, null)) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// This is a shallow copy, so array and list fields stay shared with the original, where
        /// Unity's Instantiate copies serialized data.
        /// </summary>
        internal Object CloneAsset() { var o = (Object)MemberwiseClone(); o.m_Name = m_Name + "(Clone)"; return o; }

        public static Object Instantiate(Object original) => Runtime.Instantiate(original);
        public static T Instantiate<T>(T original) where T : Object => (T)Runtime.Instantiate(original);
        public static void Destroy(Object obj, float t = 0f) => Runtime.Destroy(obj, t);
        /// <summary>
        /// Here the whole root hierarchy of a child is kept, while Unity accepts only root objects
        /// and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_Keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Runtime.FindAll(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in Runtime.FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }
}
