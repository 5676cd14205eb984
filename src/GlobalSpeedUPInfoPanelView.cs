/*
 * Shows the global speed-up panel with the time saved and today's remaining uses, and forwards a
 * button click to its mediator only while uses remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalSpeedUPInfoPanelView : TinyFarmInfoPanelBaseView
{
    [Inject]
    public GameDefManager gameDefManager { get; set; }

    public const string GetRewardRequest = "GlobalSpeedUPInfoPanelView_GetRewardRequest";

    #region 按钮组件

    /// <summary>
    /// 看广告领取奖励
    /// </summary>
    public Button GetRewardBtn;

    /// <summary>
    /// 剩余次数
    /// </summary>
    public Text RemianCount;
  
    /// <summary>
    /// 可加速时间信息
    /// </summary>
    public Text Info;
    #endregion

    public override void Init()
    {
        base.Init();
        GetRewardBtn.onClick.AddListener(SendGetRewardRequest);
        // GlobalSpeedUpTime is divided by 60 for the minutes label; for example, 1800 shows 30.
        Info.text = string.Format("使用后立减{0}分钟", gameDefManager.gameOptions.GlobalSpeedUpTime / 60);
    }

    public void ShowPanel()
    {
        Show(true);
        // The count is read only when the panel opens, so it is not refreshed while the panel
        // stays open.
        RemianCount.text = string.Format("今天剩余{0}次", playerManager.player.globalEnergyRemain);
    }

    private void SendGetRewardRequest()
    {
        // With zero or fewer uses left, a notice is shown and no event goes out, so no ad is
        // played.
        if(playerManager.player.globalEnergyRemain <= 0)
        {
            FarmLandNotice.ShowNotice("全体加速可用次数不足~",new Vector3(0,200,0),null);
            return;
        }
        dispatcher.Dispatch(GetRewardRequest);
    }
}
