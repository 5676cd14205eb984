using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward1 and Reward2 are placement anchors set in the Inspector.
/// </summary>
public class ChestInfoPanelView : TinyFarmInfoPanelBaseView
{
    public const string GetRewardRequest = "ChestInfoPanelView_GetRewardRequest";

    #region 按钮组件
    /// <summary>
    /// 看广告领取奖励
    /// </summary>
    public Button GetRewardBtn;
    #endregion

    #region 奖励物品位置
    /// <summary>
    /// 奖励物品1的位置
    /// </summary>
    public Transform Reward1;
    /// <summary>
    /// 奖励物品2的位置
    /// </summary>
    public Transform Reward2;
    #endregion

    protected override void Awake()
    {
        base.Awake();
        // Wired in Awake, not Init, as in TransportCarInfoPanelView, so it is registered once when
        // the object wakes.
        GetRewardBtn.onClick.AddListener(SendGetRewardRequest);
    }

    public void ShowPanel()
    {
        Show(true);
    }

    private void SendGetRewardRequest()
    {
        dispatcher.Dispatch(GetRewardRequest);
    }
}
