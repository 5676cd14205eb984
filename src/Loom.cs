using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions on the main thread: any thread may queue one, and Update runs it, after its delay
/// if it has one. The queue's object is made on first use.
/// </summary>
public class Loom : MonoBehaviour
{
    private static readonly object _lock = new object();
    private static readonly Queue<KeyValuePair<Action, float>> _queued = new Queue<KeyValuePair<Action, float>>();
    private static Loom _instance;

    /// <summary>
    /// Delayed actions with the Time.time they are due at; only the main thread touches this.
    /// </summary>
    private readonly List<KeyValuePair<Action, float>> _delayed = new List<KeyValuePair<Action, float>>();

    public static void RunOnMainThread(Action action, float delayTime = 0f)
    {
        lock (_lock)
        {
            if (_instance == null)
            {
                _instance = new GameObject("Loom").AddComponent<Loom>();
            }

            _queued.Enqueue(new KeyValuePair<Action, float>(action, delayTime));
        }
    }

    void Update()
    {
        lock (_lock)
        {
            while (_queued.Count > 0)
            {
                var item = _queued.Dequeue();
                _delayed.Add(new KeyValuePair<Action, float>(item.Key, Time.time + item.Value));
            }
        }

        // Due actions are taken off one at a time, so one that throws leaves the rest for the next
        // frame.
        for (int i = 0; i < _delayed.Count; i++)
        {
            var item = _delayed[i];
            if (Time.time >= item.Value)
            {
                _delayed.RemoveAt(i--);
                item.Key();
            }
        }
    }
}
