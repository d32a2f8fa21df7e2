// Part of the stand-in for the Unity engine: Transform and RectTransform (hierarchy, plain positions without rotation).
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalScale = new Vector3(1, 1, 1);

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        /// <summary>
        /// Always the identity in this stub; Unity's localRotation is settable and stored, and this
        /// stub keeps no rotation at all.
        /// </summary>
        public Quaternion localRotation => new Quaternion(0, 0, 0, 1);
        public int childCount => m_Children.Count;

        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }

        internal Vector3 LossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                for (Transform p = m_Parent; p != null; p = p.m_Parent)
                    s = new Vector3(s.x * p.m_LocalScale.x, s.y * p.m_LocalScale.y, s.z * p.m_LocalScale.z);
                return s;
            }
        }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null) return m_LocalPosition;
                Vector3 p = m_Parent.position, s = m_Parent.LossyScale;
                return new Vector3(p.x + s.x * m_LocalPosition.x, p.y + s.y * m_LocalPosition.y, p.z + s.z * m_LocalPosition.z);
            }
            set => m_LocalPosition = m_Parent == null ? value : ToLocal(value, m_Parent.position, m_Parent.LossyScale);
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 ToLocal(Vector3 v, Vector3 origin, Vector3 s) =>
            new Vector3(Div(v.x - origin.x, s.x), Div(v.y - origin.y, s.y), Div(v.z - origin.z, s.z));

        public void SetParent(Transform p)
        {
            if (p == this || m_GameObject.m_Destroyed) return;
            for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
            bool was = m_GameObject.activeInHierarchy;
            Vector3 world = position, scale = LossyScale;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            if (p != null)
            {
                p.m_Children.Add(this);
                m_LocalPosition = ToLocal(world, p.position, p.LossyScale);
                m_LocalScale = ToLocal(scale, Vector3.zero, p.LossyScale);
            }
            else { m_LocalPosition = world; m_LocalScale = scale; }
            Runtime.ActiveChanged(m_GameObject, was);
        }

        public Transform GetChild(int index) => m_Children[index];
        public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children)
                    if (c.m_GameObject.m_Name == part) { next = c; break; }
                if (next == null)
                {
                    // Unlike Unity, whose Find returns null for a missing child, this stub makes a
                    // placeholder child when the searched parent is itself an unlisted
                    // placeholder.
                    if (!t.m_GameObject.m_Placeholder || t.m_GameObject.m_Listed) return null;
                    next = Runtime.NewPlaceholder(part, t).m_Transform;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n) => Find(n);

        public void DetachChildren()
        {
            foreach (Transform c in m_Children.ToArray()) c.SetParent(null);
        }

        public void SetAsFirstSibling()
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(0, this);
        }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 m_SizeDelta = new Vector2(100, 100);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Read and written straight through localPosition; in Unity anchoredPosition is measured
        /// from the anchor reference point, so the two differ once anchors and parent size come in.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
            set => m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
        }
        public Vector3 anchoredPosition3D { set => m_LocalPosition = value; }
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
        public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
        public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
        /// <summary>
        /// The size is sizeDelta alone, with anchors ignored; in Unity the rect also takes the
        /// anchors' share of the parent rect, so both agree only when the anchors coincide.
        /// </summary>
        public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);

        public Vector2 offsetMin
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x - m_SizeDelta.x * m_Pivot.x, a.y - m_SizeDelta.y * m_Pivot.y); }
            set
            {
                Vector2 o = offsetMin, a = anchoredPosition;
                float dx = value.x - o.x, dy = value.y - o.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x - dx, m_SizeDelta.y - dy);
                anchoredPosition = new Vector2(a.x + dx * (1 - m_Pivot.x), a.y + dy * (1 - m_Pivot.y));
            }
        }

        public Vector2 offsetMax
        {
            get { Vector2 a = anchoredPosition; return new Vector2(a.x + m_SizeDelta.x * (1 - m_Pivot.x), a.y + m_SizeDelta.y * (1 - m_Pivot.y)); }
            set
            {
                Vector2 o = offsetMax, a = anchoredPosition;
                float dx = value.x - o.x, dy = value.y - o.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x + dx, m_SizeDelta.y + dy);
                anchoredPosition = new Vector2(a.x + dx * m_Pivot.x, a.y + dy * m_Pivot.y);
            }
        }
    }
}
