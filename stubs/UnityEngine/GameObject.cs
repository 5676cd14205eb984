// Part of the Unity engine stand-in: GameObject, holding a name, active flag, tag and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;          // false for Resources templates (not part of the live scene)
        internal bool m_Placeholder;      // stands for missing art: creates what is asked of it
        internal int m_PlaceholderDepth;
        internal string m_Tag = "Untagged";

        public GameObject(string name) : this(name, true, false) { }
        internal GameObject(string name, bool inScene, bool rect = false)
        {
            this.name = name;
            m_InScene = inScene;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineHost.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            bool isActive = activeInHierarchy;
            if (wasActive != isActive) EngineHost.HierarchyActiveChanged(this, isActive);
        }

        public Component AddComponent(Type type) { return EngineHost.AddComponent(this, type, true); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            // Unity returns null for a missing component; a placeholder object here instead adds a
            // component of a concrete type and returns it.
            if (m_Placeholder && Placeholders.CanCreate(type)) return AddComponent(Placeholders.Concrete(type));
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) list.Add(t);
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy && m_InScene) return null;
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            foreach (Transform child in m_Transform.m_Children)
            {
                Component c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }
        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) list.Add(c);
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.CollectInChildren(type, includeInactive, list);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            Component[] found = GetComponentsInChildren(typeof(T), includeInactive);
            T[] result = new T[found.Length];
            for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
            return result;
        }

        /// <summary>
        /// This also searches inactive objects; Unity's GetComponentInParent skips components on
        /// inactive objects unless asked to include them.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                foreach (Component c in t.m_GameObject.m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }


        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in EngineHost.RootObjects)
                {
                    if (root.name != rootName || !root.activeInHierarchy) continue;
                    if (slash < 0) return root;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.LiveObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        /// <summary>
        /// A tag that is not defined just finds nothing here; Unity throws a UnityException for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.LiveObjects())
                if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }
}
