/*
 * Creates the app context on Awake with manual launch, attaches it to this view, then launches it.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

public class AppContextView : ContextView
{
    void Awake()
    {
        var context = new AppContext(this, ContextStartupFlags.MANUAL_LAUNCH);
        this.context = context;
        context.Launch();
    }
}
