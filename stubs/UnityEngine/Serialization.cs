// Part of the Unity engine stand-in: serialized fields (defaults, cloning on Instantiate) and placeholder objects for missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedState
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity serializes on a script: public or [SerializeField], not static/readonly/[NonSerialized], base classes included.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        if (!IsSerializableType(f.FieldType)) continue;
                        list.Add(f);
                    }
                return s_Fields[type] = list.ToArray();
            }
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            return IsSerializableElement(t);
        }
        static bool IsSerializableElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
        }
        static bool IsPlainSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !t.IsArray && !t.IsGenericType && IsSerializableElement(t);
        }

        /// <summary>What deserializing a fresh script gives: "" for strings, empty arrays and lists, new serializable objects.</summary>
        internal static void InitDefaults(MonoBehaviour mb)
        {
            foreach (FieldInfo f in SerializedFields(mb.GetType()))
            {
                if (f.GetValue(mb) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType) v = Activator.CreateInstance(t);
                else if (IsPlainSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(t);
                if (v != null) f.SetValue(mb, v);
            }
        }

        /// <summary>Copies the serialized state of one component into its clone; references into the cloned tree are redirected.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
        }
        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CloneValue(item, map, depth));
                return copy;
            }
            if (depth < 8 && IsPlainSerializableClass(t))
            {
                object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return v;
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.m_GameObject;
            if (srcGo == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcGo, null, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is Component c && !(c is Transform)) SerializedState.CopyFields(c, p.Value, map, 0);
            EngineHost.AttachToScene(root, parent);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false, src.m_Transform is RectTransform);
            go.m_ActiveSelf = src.m_ActiveSelf; go.m_Tag = src.m_Tag;
            go.m_Placeholder = src.m_Placeholder; go.m_PlaceholderDepth = src.m_PlaceholderDepth;
            Transform st = src.m_Transform, t = go.m_Transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform sr && t is RectTransform tr)
            {
                tr.m_AnchorMin = sr.m_AnchorMin; tr.m_AnchorMax = sr.m_AnchorMax; tr.m_SizeDelta = sr.m_SizeDelta; tr.m_Pivot = sr.m_Pivot;
            }
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            map[src] = go; map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                if (copy is MonoBehaviour mb) EngineHost.RegisterBehaviour(mb);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
                if (!child.m_Destroyed) CloneTree(child.m_GameObject, t, map);
            return go;
        }
    }

    /// <summary>Blank stand-ins for art and references the scene would have set.</summary>
    internal static class Placeholders
    {
        const int MaxDepth = 4;

        internal static bool CanCreate(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && Concrete(type) != null;
        }
        internal static Type Concrete(Type type)
        {
            if (!type.IsAbstract) return type;
            if (type.IsAssignableFrom(typeof(UI.Image))) return typeof(UI.Image);
            if (type.IsAssignableFrom(typeof(UI.Button))) return typeof(UI.Button);
            return null;
        }

        internal static Transform CreateChild(Transform parent, string name)
        {
            GameObject go = new GameObject(name, false, parent is RectTransform);
            go.m_Placeholder = true;
            go.m_PlaceholderDepth = parent.m_GameObject.m_PlaceholderDepth + 1;
            EngineHost.AttachToScene(go, parent);
            return go.m_Transform;
        }

        /// <summary>Fills the script's unset serialized GameObject/Component/Sprite fields with blank objects named after the field.</summary>
        internal static void Fill(MonoBehaviour mb)
        {
            GameObject owner = mb.m_GameObject;
            if (owner.m_PlaceholderDepth >= MaxDepth || mb.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in SerializedState.SerializedFields(mb.GetType()))
            {
                // Engine fields are left to the engine; [HideInInspector] fields are never set in a scene.
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsDefined(typeof(HideInInspector), false)) continue;
                Type t = f.FieldType;
                object current = f.GetValue(mb);
                if (current is Object o ? (bool)o : current != null) continue;
                object value = null;
                if (t == typeof(Sprite)) value = new Sprite { name = f.Name };
                else if (t == typeof(GameObject)) value = CreateChild(owner.m_Transform, f.Name).m_GameObject;
                else if (typeof(Component).IsAssignableFrom(t) && Concrete(t) != null)
                {
                    Transform child = CreateChild(owner.m_Transform, f.Name);
                    value = child.m_GameObject.GetComponent(t) ?? EngineHost.AddComponent(child.m_GameObject, Concrete(t), true);
                }
                if (value != null) f.SetValue(mb, value);
            }
        }
    }
}
