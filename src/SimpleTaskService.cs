/*
 * Passes the action and delay on to Loom.RunOnMainThread.
 */
using UnityEngine;
using System;

public class SimpleTaskService
{
    public void RunOnMainThread(Action action, float delayTime = 0f)
    {
        Loom.RunOnMainThread(action, delayTime);
    }
}
