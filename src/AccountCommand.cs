/*
 * Retained command that subscribes the account login requests on the context dispatcher.
 * Enter-login and device-login each start a sign-in through AccountManager, and the WeChat request
 * is only logged.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class AccountCommand : EventCommand
{
    [Inject]
    public AccountManager accountManager { get; set; }

    [Inject]
    public PopupMediator popupMediator { get; set; }

    [Inject]
    public PlayerMessageSender playerMessageSender { get; set; }

    public override void Execute()
    {
        // Retain keeps the command alive after Execute returns, so the handlers added below stay
        // bound to a live instance.
        Retain();
        Debug.Log("[Account] AccountCommand start.");

        // Login
        dispatcher.AddListener(FarmEventType.AccountLoginEnterReq, OnAccountLoginEnterReq);
        dispatcher.AddListener(FarmEventType.AccountLoginDeviceReq, OnAccountLoginDeviceReq);

        // Login Wechat
        dispatcher.AddListener(FarmEventType.AccountLoginWechatReq, OnAccountLoginWechatReq);

        Debug.Log("[Account] AccountCommand Initialized.");
    }

    private void OnAccountLoginEnterReq()
    {
        Debug.Log("[Account] OnAccountLoginEnterReq");
        // Enter-login reuses or creates a stored device GUID; device login below builds its
        // identifier from the device id each time and stores none.
        accountManager.RequestLogin();
    }

    /// <summary>
    /// Only logs; no sign-in message is sent for this request.
    /// </summary>
    private void OnAccountLoginWechatReq()
    {
        Debug.Log("[Account] OnAccountLoginWechatReq");
    }

    private void OnAccountLoginDeviceReq()
    {
        Debug.Log("[Account] OnAccountLoginDeviceReq");
        accountManager.RequestLoginDevice();
    }
}
