// Part of the Unity engine stand-in: Transform (hierarchy, sibling order, position) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public int childCount { get { return m_Children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasActive = m_GameObject.activeInHierarchy && m_GameObject.m_InScene;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            EngineHost.ParentChanged(m_GameObject, p == null ? m_GameObject.m_InScene : p.m_GameObject.m_InScene);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool isActive = m_GameObject.activeInHierarchy && m_GameObject.m_InScene;
            if (wasActive != isActive) EngineHost.HierarchyActiveChanged(m_GameObject, isActive);
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Transform GetChild(int index)
        {
            // On a placeholder object, an index past the end first creates placeholder children up
            // to it. Unity's GetChild never creates children and throws for any index out of
            // range.
            if (m_GameObject.m_Placeholder)
                while (m_Children.Count <= index) Placeholders.CreateChild(this, "Child" + m_Children.Count);
            if (index < 0 || index >= m_Children.Count) throw new UnityException("Transform child out of bounds");
            return m_Children[index];
        }
        public Transform Find(string path)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            Transform cur = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                if (part == "..") { cur = cur.m_Parent; if (cur == null) return null; continue; }
                Transform next = null;
                foreach (Transform c in cur.m_Children) if (c.m_GameObject.name == part && !c.m_Destroyed) { next = c; break; }
                // Under a placeholder, a missing name creates a placeholder child; Unity's Find
                // gives null for any name it does not find.
                if (next == null && cur.m_GameObject.m_Placeholder) next = Placeholders.CreateChild(cur, part);
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null) { EngineHost.SetRootIndex(m_GameObject, index); return; }
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        /// <summary>
        /// There is only a setter here; in Unity, localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale; Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }


        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Only Left and Top exist here; Unity's Edge also has Right and Bottom.
        /// </summary>
        public enum Edge { Left, Top }

        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector3 anchoredPosition3D { get { return m_LocalPosition; } set { localPosition = value; } }
        /// <summary>
        /// Here this is just the local position. In Unity it is measured from the anchors'
        /// reference point in the parent, not from the parent's pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set { Vector2 d = value - offsetMin; m_SizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set { Vector2 d = value - offsetMax; m_SizeDelta += d; anchoredPosition += Vector2.Scale(d, m_Pivot); }
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            // Left insets from the start of x, Top from the end of y.
            int axis = edge == Edge.Top ? 1 : 0;
            bool end = edge == Edge.Top;
            float a = end ? 1 : 0;
            Vector2 min = m_AnchorMin, max = m_AnchorMax, sd = m_SizeDelta, ap = anchoredPosition;
            min[axis] = a; max[axis] = a; sd[axis] = size;
            ap[axis] = end ? -inset - size * (1 - m_Pivot[axis]) : inset + size * m_Pivot[axis];
            m_AnchorMin = min; m_AnchorMax = max; m_SizeDelta = sd; anchoredPosition = ap;
        }
    }
}
