// Part of the Unity engine stand-in: the frame loop, object lifecycle and test hooks (what the engine itself runs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal sealed class PendingInvoke
        {
            public readonly string method; public double due; public readonly float rate; public bool cancelled;
            public PendingInvoke(string method, double due, float rate) { this.method = method; this.due = due; this.rate = rate; }
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<KeyCode> s_PressedKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static string s_ResourcesRoot;

        /// <summary>The folder Resources.Load reads (default: src/Resources found above the program's folder).</summary>
        internal static string resourcesRoot
        {
            get
            {
                if (s_ResourcesRoot == null)
                    for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    {
                        string candidate = Path.Combine(d.FullName, "src", "Resources");
                        if (Directory.Exists(candidate)) { s_ResourcesRoot = candidate; break; }
                    }
                return s_ResourcesRoot;
            }
        }
        /// <summary>When set, Resources.Load looks here first.</summary>
        public static string resourcesOverlayRoot { get; set; }

        /// <summary>The live scene's root objects, in creation (sibling) order.</summary>
        public static IReadOnlyList<GameObject> RootObjects { get { s_Roots.RemoveAll(g => g.m_Destroyed); return s_Roots.ToArray(); } }

        public static void PressKey(KeyCode key) { lock (s_PressedKeys) s_PressedKeys.Add(key); }

        public static void Frame(float deltaTime)
        {
            Time.s_DeltaTime = deltaTime;
            Time.s_Time += deltaTime;
            Time.s_FrameCount++;
            s_KeysDown.Clear();
            lock (s_PressedKeys) { s_KeysDown.UnionWith(s_PressedKeys); s_PressedKeys.Clear(); }
            ProcessDestroys();

            // Only Start and Update are called each frame here; Unity also calls FixedUpdate,
            // LateUpdate and its other per-frame messages.
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Started && InScene(mb) && mb.isActiveAndEnabled && mb.m_Awoken)
                {
                    mb.m_Started = true;
                    CallLifecycle(mb, "Start");
                }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && InScene(mb) && mb.isActiveAndEnabled) CallLifecycle(mb, "Update");
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || mb.m_Invokes.Count == 0) continue;
                foreach (PendingInvoke p in mb.m_Invokes.ToArray())
                {
                    if (p.cancelled || p.due > Time.s_Time || mb.m_Destroyed) continue;
                    if (p.rate > 0f) p.due += p.rate; else mb.m_Invokes.Remove(p);
                    // Unity's Invoke calls only methods with no parameters, but FindMethod is
                    // given allowArg true here, so a method with one parameter is also called,
                    // with null as the argument.
                    CallByName(mb, p.method, null);
                }
            }
            RunCoroutines();
            ProcessDestroys();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Objects.RemoveAll(g => g.m_Destroyed);
        }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear(); s_Roots.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_PendingDestroy.Clear();
            lock (s_PressedKeys) s_PressedKeys.Clear();
            s_KeysDown.Clear();
            Time.s_Time = 0; Time.s_DeltaTime = 0f;
            Time.s_FrameCount = 0;
            Input.multiTouchEnabled = true;
            Resources.ClearCache();
        }

        static bool InScene(MonoBehaviour mb) { return !mb.m_Destroyed && mb.m_GameObject != null && mb.m_GameObject.m_InScene; }

        // ---- registry ----
        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
            if (go.m_InScene && go.m_Transform.m_Parent == null) s_Roots.Add(go);
        }
        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }
        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.m_InScene) yield return go;
        }
        /// <summary>Objects of the type on the live scene's active objects, in creation order.</summary>
        internal static IEnumerable<Object> FindLive(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type == typeof(GameObject) || type == typeof(Object)) { yield return go; continue; }
                foreach (Component c in go.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed) yield return c;
            }
        }
        internal static void SetRootIndex(GameObject go, int index)
        {
            if (!s_Roots.Remove(go)) return;
            s_Roots.Insert(Mathf.Clamp(index, 0, s_Roots.Count), go);
        }
        internal static void ParentChanged(GameObject go, bool inScene)
        {
            s_Roots.Remove(go);
            SetInScene(go, inScene);
            if (go.m_Transform.m_Parent == null && go.m_InScene) s_Roots.Add(go);
        }
        static void SetInScene(GameObject go, bool inScene)
        {
            go.m_InScene = inScene;
            foreach (Transform c in go.m_Transform.m_Children) SetInScene(c.m_GameObject, inScene);
        }
        /// <summary>Puts a finished template-space tree (a clone) into the scene under parent and wakes it.</summary>
        internal static void AttachToScene(GameObject root, Transform parent)
        {
            if (parent != null) { root.m_Transform.m_Parent = parent; parent.m_Children.Add(root.m_Transform); }
            ParentChanged(root, parent == null || parent.m_GameObject.m_InScene);
            if (root.m_InScene && root.activeInHierarchy) HierarchyActiveChanged(root, true);
        }

        // ---- components and lifecycle ----
        internal static Component AddComponent(GameObject go, Type type, bool fillPlaceholders)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a component class that can be added");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.m_Transform is RectTransform)) ReplaceTransform(go);
                return go.m_Transform;
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true))
                foreach (Component existing in go.m_Components) if (existing.GetType() == type && !existing.m_Destroyed) return null;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(rc.m_Type0) == null && !rc.m_Type0.IsAbstract) AddComponent(go, rc.m_Type0, fillPlaceholders);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                SerializedState.InitDefaults(mb);
                if (fillPlaceholders) Placeholders.Fill(mb);
                if (go.m_InScene && go.activeInHierarchy) Awaken(mb);
            }
            return c;
        }

        static void ReplaceTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform { m_GameObject = go, m_Parent = old.m_Parent, m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform ch in rt.m_Children) ch.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallLifecycle(mb, "Awake");
            }
            if (!mb.m_OnEnableCalled && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                CallLifecycle(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) foreach (Coroutine c in mb.m_Coroutines.ToArray()) StopCoroutine(c);
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            CallLifecycle(mb, "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (!go.m_InScene || go.m_Destroyed) return;
            if (active != go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && go.activeInHierarchy == active)
                {
                    if (active) Awaken(mb); else Disable(mb, true);
                }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) HierarchyActiveChanged(child.m_GameObject, active);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_Destroyed || !mb.m_Awoken || mb.m_GameObject == null) return;
            if (!mb.m_GameObject.m_InScene || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) Awaken(mb); else Disable(mb, false);
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj) { s_PendingDestroy.Add(obj); }
        static void ProcessDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            Object[] due = s_PendingDestroy.ToArray();
            s_PendingDestroy.Clear();
            foreach (Object o in due) if (o) DestroyNow(o);
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                Teardown(go);
                Transform p = go.m_Transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.m_Transform);
                s_Roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb, true);
                    CancelInvokes(mb);
                    if (mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
                }
                c.m_GameObject?.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else if (obj != null) obj.m_Destroyed = true;
        }
        static void CancelInvokes(MonoBehaviour mb) { foreach (PendingInvoke p in mb.m_Invokes) p.cancelled = true; mb.m_Invokes.Clear(); }
        static void Teardown(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    Disable(mb, true);
                    CancelInvokes(mb);
                    if (mb.m_Awoken) CallLifecycle(mb, "OnDestroy");
                }
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Teardown(child.m_GameObject);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) MarkDestroyed(child.m_GameObject);
        }

        // ---- reflection calls ----
        static MethodInfo FindMethod(Type type, string name, bool allowArg)
        {
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && (m.GetParameters().Length == 0 || (allowArg && m.GetParameters().Length == 1)))
                        {
                            if (found == null || m.GetParameters().Length == 0) found = m;
                        }
                s_Methods[(type, name)] = found;
                return found;
            }
        }
        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                object r = m.Invoke(mb, null);
                if (r is IEnumerator e && name == "Start") mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }
        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, true);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine);
            owner.m_Coroutines.Add(c);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutine(Coroutine c)
        {
            c.m_Finished = true;
            c.m_Owner.m_Coroutines.Remove(c);
            s_Coroutines.Remove(c);
        }
        static void Step(Coroutine c)
        {
            while (!c.m_Finished)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); StopCoroutine(c); return; }
                if (c.m_Finished) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { StopCoroutine(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_YieldFrame = Time.s_FrameCount;
                if (y is WaitForSeconds w) c.m_ResumeAt = Time.s_Time + w.m_Seconds;
                return;
            }
        }
        static bool Ready(Coroutine c)
        {
            object w = c.m_Wait;
            if (c.m_YieldFrame >= Time.s_FrameCount) return false;
            if (w is WaitForSeconds) return Time.s_Time >= c.m_ResumeAt;
            if (w is AsyncOperation op) return op.isDone;
            if (w is Coroutine other) return other.m_Finished;
            return true;
        }
        static void RunCoroutines()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Finished) continue;
                if (c.m_Owner.m_Destroyed) { StopCoroutine(c); continue; }
                if (Ready(c)) Step(c);
            }
        }
    }
}
