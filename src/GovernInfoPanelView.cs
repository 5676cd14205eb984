/*
 * Keeps the plot passed to ShowPanel in mFarmland and, on a click, dispatches ADGovernEvent with
 * that plot to GovernInfoPanelMediator, which plays a rewarded ad before sending the govern
 * request.
 */
using UnityEngine;
using UnityEngine.UI;

public class GovernInfoPanelView : TinyFarmInfoPanelBaseView
{
    #region 按钮组件
    /// <summary>
    /// 看广告施肥
    /// </summary>
    public Button ADGovernBtn;
    #endregion

    [HideInInspector]
    public string ADGovernEvent = "GovernInfoPanelView_ADGovernEvent";

    public override void Init()
    {
        base.Init();      
        ADGovernBtn.onClick.AddListener(ADGovernRequest);
    }

    /// <summary>
    /// 打开信息界面
    /// </summary>
    /// <param name="sickFarmland"></param>
    public void ShowPanel(Farmland sickFarmland)
    {
        mFarmland = sickFarmland;
        Show(true);
    }    

    /// <summary>
    /// 看广告施肥
    /// </summary>
    public void ADGovernRequest()
    {
        // A click before any ShowPanel call finds mFarmland null and sends nothing.
        if (mFarmland == null)
        {
            return;
        }
        dispatcher.Dispatch(ADGovernEvent,mFarmland);
    }
}
