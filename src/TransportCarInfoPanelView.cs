/*
 * Transport car panel. Awake makes the reward button raise GetRewardRequest on the view
 * dispatcher. ShowPanel uses the base Show, so opening the panel also records it as active and
 * requests a native ad.
 */
using Zalrevik;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine.UI;

/// <summary>
/// 轮换物质车界面
/// </summary>
public class TransportCarInfoPanelView : TinyFarmInfoPanelBaseView
{
    public const string GetRewardRequest = "TransportCarInfoPanelView_GetRewardRequest";

    public Button GetRewardBtn;
    public Transform Reward1;
    public Transform Reward2;
    
    protected override void Awake()
    {
        base.Awake();
        GetRewardBtn.onClick.AddListener(SendGetRewardRequest);

    }

    public void ShowPanel()
    {
        Show();
    }

    private void SendGetRewardRequest()
    {
        dispatcher.Dispatch(GetRewardRequest);
    }
}
