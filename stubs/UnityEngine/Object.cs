// Part of the Unity engine stand-in: the base of every engine object (names, cloning, destruction, scene search).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Nothing is saved here, so hiding and not saving is hiding.</summary>
    public enum HideFlags { None, HideInHierarchy, HideAndDontSave = HideInHierarchy }

    public class Object
    {
        static int s_NextId = 1;
        int m_InstanceId = s_NextId++;
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }

        public override int GetHashCode() { return m_InstanceId; }
        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && !IsAlive(this);
        }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return !IsAlive(a);
            if (ReferenceEquals(a, null)) return !IsAlive(b);
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }

        internal Object ShallowCopy() { Object copy = (Object)MemberwiseClone(); copy.m_InstanceId = s_NextId++; return copy; }

        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj)) return;
            EngineHost.ScheduleDestroy(obj);
        }
        /// <summary>There is only the one scene, never unloaded.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in EngineHost.FindLive(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in EngineHost.FindLive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }
}
