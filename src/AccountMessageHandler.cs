/*
 * Retained command that listens for the server's signInSocial message and hands its payload to
 * AccountManager.HandleLoginSuccess.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class AccountMessageHandler : EventCommand
{
    [Inject]
    public AccountManager accountManager { get; set; }

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public override void Execute()
    {
        Retain();
        messageDispatcher.AddListener(FarmMessageType.account_signInSocial, account_signInSocial);
        Debug.Log("[Account] AccountMessageHandler Initialized.");
    }

    private void account_signInSocial(IEvent e)
    {
        Debug.LogFormat("[Message] account_signInSocial {0}", e.data);
        // The event data must be a ScAccountSignInSocial; any other type makes the cast throw.
        var payload = (ScAccountSignInSocial)e.data;
        accountManager.HandleLoginSuccess(payload);
    }
}
