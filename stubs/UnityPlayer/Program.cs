// Part of the Unity engine stand-in: the player, doing the host's part (scene set-up, frame loop, user input from stdin).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Program
    {
        const float FrameSeconds = 1f / 30f;
        const float MaximumDeltaTime = 1f / 3f;
        static readonly BlockingCollection<string> s_Lines = new BlockingCollection<string>();
        static bool s_Quit;

        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: UnityPlayer <ContextView class> [component class | prefab path under Resources]...");
                return 2;
            }
            foreach (string asm in new[] { "TinyFarm", "StrangeIoC", "DOTween", "Sdk" })
            {
                try { Assembly.Load(asm); }
                catch (Exception e) { Console.Error.WriteLine("[player] could not load assembly " + asm + ": " + e.Message); }
            }
            if (BuildScene(args) == null) return 2;

            Thread reader = new Thread(ReadInput) { IsBackground = true, Name = "stdin" };
            reader.Start();
            RunFrames();
            return 0;
        }

        /// <summary>What loading the scene does: the root with the context view, each further object on a child of it, then everything wakes. Returns the root, or null when an argument names nothing.</summary>
        public static GameObject BuildScene(string[] args)
        {
            Type rootType = TypeFinder.Find(args[0]);
            if (rootType == null || !typeof(Component).IsAssignableFrom(rootType))
            {
                Console.Error.WriteLine("[player] no component class '" + args[0] + "'");
                return null;
            }
            GameObject root = new GameObject(rootType.Name);
            root.SetActive(false);
            root.AddComponent(rootType);
            for (int i = 1; i < args.Length; i++)
            {
                Type t = TypeFinder.Find(args[i]);
                if (t != null && typeof(Component).IsAssignableFrom(t))
                {
                    GameObject child = new GameObject(t.Name);
                    child.transform.SetParent(root.transform, false);
                    child.AddComponent(t);
                    continue;
                }
                GameObject prefab = Resources.Load<GameObject>(args[i]);
                if (prefab == null)
                {
                    Console.Error.WriteLine("[player] '" + args[i] + "' is neither a component class nor a prefab under Resources");
                    return null;
                }
                GameObject instance = UnityEngine.Object.Instantiate(prefab, root.transform);
                instance.name = prefab.name;
            }
            root.SetActive(true);
            return root;
        }

        static void ReadInput()
        {
            // A reader of its own: Console.ReadLine would hold the console while it waits, and stall the frames' logging.
            var input = new System.IO.StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
            string line;
            while ((line = input.ReadLine()) != null) s_Lines.Add(line);
            s_Lines.Add(null);
        }

        static void RunFrames()
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0, waitUntil = 0;
            while (!s_Quit)
            {
                double now = clock.Elapsed.TotalSeconds;
                if (now >= waitUntil && s_Lines.TryTake(out string line))
                {
                    if (line == null) break;
                    double wait = Execute(line.Trim());
                    if (wait > 0) waitUntil = clock.Elapsed.TotalSeconds + wait;
                }
                if (s_Quit) break;
                now = clock.Elapsed.TotalSeconds;
                EngineHost.Frame((float)Math.Min(now - last, MaximumDeltaTime));
                last = now;
                double sleep = FrameSeconds - (clock.Elapsed.TotalSeconds - now);
                if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
            }
        }

        /// <summary>Runs one input line; returns seconds to wait before the next one.</summary>
        static double Execute(string line)
        {
            if (line.Length == 0 || line.StartsWith("#")) return 0;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            switch (cmd)
            {
                case "click": Click(rest); return 0;
                case "key":
                    if (Enum.TryParse(rest, true, out KeyCode key)) EngineHost.PressKey(key);
                    else Console.Error.WriteLine("[player] unknown key '" + rest + "'");
                    return 0;
                case "type":
                    {
                        int s = rest.IndexOf(' ');
                        TypeText(s < 0 ? rest : rest.Substring(0, s), s < 0 ? "" : rest.Substring(s + 1));
                        return 0;
                    }
                case "wait":
                    if (double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds)) return seconds;
                    Console.Error.WriteLine("[player] wait needs a number of seconds");
                    return 0;
                case "print": Print(); return 0;
                case "quit": s_Quit = true; return 0;
                default: Console.Error.WriteLine("[player] unknown command '" + cmd + "' (click, key, type, wait, print, quit)"); return 0;
            }
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        static bool Shown(GameObject go) { return go.activeSelf && (go.hideFlags & HideFlags.HideInHierarchy) == 0; }

        static void CollectActive(Transform t, List<Transform> into)
        {
            if (!Shown(t.gameObject)) return;
            into.Add(t);
            foreach (Transform c in t) CollectActive(c, into);
        }

        /// <summary>The active object at a hierarchy path from the roots, else the one active object whose path ends with it;
        /// a path ending in #n takes the n-th of the objects it matches, in hierarchy order.</summary>
        static GameObject FindByPath(string path)
        {
            path = path.Trim('/');
            int nth = 0, hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out nth)) path = path.Substring(0, hash);
            List<Transform> all = new List<Transform>();
            foreach (GameObject r in EngineHost.RootObjects) CollectActive(r.transform, all);
            if (nth == 0) foreach (Transform t in all) if (PathOf(t) == path) return t.gameObject;
            List<Transform> matches = all.FindAll(t => ("/" + PathOf(t)).EndsWith("/" + path, StringComparison.Ordinal));
            if (nth > 0 && nth <= matches.Count) return matches[nth - 1].gameObject;
            if (nth == 0 && matches.Count == 1) return matches[0].gameObject;
            if (matches.Count == 0) Console.Error.WriteLine("[player] no active object at '" + path + "'");
            else
            {
                Console.Error.WriteLine("[player] '" + path + "' matches " + matches.Count + " objects:");
                foreach (Transform m in matches) Console.Error.WriteLine("  " + PathOf(m));
            }
            return null;
        }

        static void Click(string path)
        {
            GameObject go = FindByPath(path);
            if (go == null) return;
            // Only the click is sent, with no raycast and no pointer down or up first. In Unity, a
            // click comes from an input module after a press and release over the same object, and
            // objects in front, or a group that blocks raycasts, stop it.
            PointerEventData data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            // As the event system does: the click goes to the nearest object, upwards from the one hit, that handles clicks.
            for (Transform t = go.transform; t != null; t = t.parent)
                if (ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerClickHandler))
                {
                    Console.WriteLine("[player] clicked " + PathOf(t));
                    return;
                }
            Console.Error.WriteLine("[player] nothing at '" + PathOf(go.transform) + "' takes a click");
        }

        static void TypeText(string path, string text)
        {
            GameObject go = FindByPath(path);
            if (go == null) return;
            InputField field = go.GetComponent<InputField>();
            if (field == null || !field.isActiveAndEnabled || !field.IsInteractable())
            {
                Console.Error.WriteLine("[player] no active input field at '" + PathOf(go.transform) + "'");
                return;
            }
            // The whole text lands at once, with no focus, selection or per-character input,
            // unlike typing into a Unity InputField.
            field.text = text;
        }

        static void Print()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject r in EngineHost.RootObjects) Print(r.transform, 0, sb);
            Console.Write(sb.ToString());
            Console.Out.Flush();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!Shown(go)) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Button b: sb.Append(b.IsInteractable() ? " [Button]" : " [Button, not interactable]"); break;
                    case Toggle tg: sb.Append(tg.isOn ? " [Toggle on]" : " [Toggle off]"); break;
                    case InputField f: sb.Append(" [InputField \"").Append(f.text).Append("\"]"); break;
                    case Text tx: if (tx.enabled) sb.Append(" \"").Append(tx.text.Replace("\n", "\\n")).Append('"'); break;
                    case Image im: if (im.enabled && im.fillAmount != 1f) sb.Append(" fill=").Append(im.fillAmount.ToString("0.###", CultureInfo.InvariantCulture)); break;
                }
            }
            sb.Append('\n');
            foreach (Transform c in t) Print(c, depth + 1, sb);
        }
    }
}
