/*
 * Panel for speeding up one plot: ShowPanel stores the plot in mFarmland and opens the panel. The
 * confirm button dispatches SpeedUpRequestEvent with that plot, and
 * GrowingSpeedUPInfoPanelMediator answers it with a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单农地生长加速
/// </summary>
public class GrowingSpeedUPInfoPanelView : TinyFarmInfoPanelBaseView
{
    public const string SpeedUpRequestEvent = "GrowingSpeedUPInfoPanelView_SpeedUpRequestEvent";

    #region 按钮组件

    /// <summary>
    /// 加速信息
    /// </summary>
    public Text SpeedUPInfo;
    /// <summary>
    /// 点击后看广告加速
    /// </summary>
    public Button ConfrimSpeedUpBtn;

    #endregion

    public override void Init()
    {
        base.Init();
        // Each Init call adds another click listener, so Init must run once; the mediator calls it
        // in OnRegister.
        ConfrimSpeedUpBtn.onClick.AddListener(SpeedUpRequest);
    }

    /// <summary>
    /// 显示加速界面                         
    /// </summary>
    /// <param name="speedUpFarmland"></param>
    public void ShowPanel(Farmland speedUpFarmland)
    {
        mFarmland = speedUpFarmland;
        Show(true);
    }    

    /// <summary>
    /// 加速请求
    /// </summary>
    private void SpeedUpRequest()
    {
        // A click before ShowPanel finds mFarmland null and sends nothing.
        if (mFarmland == null)
        {
            return;
        }
        dispatcher.Dispatch(SpeedUpRequestEvent, mFarmland);
    }
}
