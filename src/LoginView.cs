/*
 * Login panel whose two buttons dispatch LoginDevice or LoginWechat on the view's own dispatcher.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginView : Panel
{
    [SerializeField] private Button _deviceLoginButton;
    [SerializeField] private Button _wechatLoginButton;

    public enum EventType
    {
        LoginDevice,
        LoginWechat,
    }

    /// <summary>
    /// Listeners accumulate, so call this once per view; LoginMediator does so on register.
    /// </summary>
    public void Init()
    {
        _deviceLoginButton.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(EventType.LoginDevice);
        });
        _wechatLoginButton.onClick.AddListener(() =>
        {
            eventDispatcher.Dispatch(EventType.LoginWechat);
        });
    }
}
