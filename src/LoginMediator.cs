/*
 * Initializes the login panel and turns its device and WeChat button events into account login
 * requests on the context dispatcher, where AccountCommand handles them.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class LoginMediator : BasedMediator
{
    [Inject]
    public LoginView view { get; set; }

    public override void OnRegister()
    {
        view.Init();
        view.eventDispatcher.AddListener(LoginView.EventType.LoginDevice, () =>
        {
            contextDispatcher.Dispatch(FarmEventType.AccountLoginDeviceReq);
        });
        view.eventDispatcher.AddListener(LoginView.EventType.LoginWechat, () =>
        {
            contextDispatcher.Dispatch(FarmEventType.AccountLoginWechatReq);
        });

        contextDispatcher.AddListener("玩家数据返回", () =>
        {
        });
    }
}
