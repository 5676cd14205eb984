using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs actions later on the engine's frame loop, through a hidden runner object made on first use.
/// </summary>
public class AsyncTaskUtils
{
    private static Runner _runner;

    private static Runner runner
    {
        get
        {
            if (_runner == null)
            {
                _runner = new GameObject("AsyncTaskUtils").AddComponent<Runner>();
            }

            return _runner;
        }
    }

    /// <summary>
    /// Runs action once, delaySeconds from now.
    /// </summary>
    public static void Invoke(Action action, float delaySeconds)
    {
        runner.StartCoroutine(DelayedCall(action, delaySeconds));
    }

    /// <summary>
    /// Runs action every second, the first time one second from now.
    /// </summary>
    public static void StartRepeatingOneOne(Action action)
    {
        var task = runner.gameObject.AddComponent<RepeatingTask>();
        task.action = action;
        task.InvokeRepeating("Run", 1f, 1f);
    }

    private static IEnumerator DelayedCall(Action action, float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        action();
    }

    private class Runner : MonoBehaviour
    {
    }

    /// <summary>
    /// One per repeating action, so each keeps its own InvokeRepeating; an action that throws is
    /// called again on the next second.
    /// </summary>
    private class RepeatingTask : MonoBehaviour
    {
        public Action action;

        private void Run()
        {
            action();
        }
    }
}
