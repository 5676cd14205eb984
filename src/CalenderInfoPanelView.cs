/*
 * The check-in calendar panel. Opening it raises GetCheckInProgress on the view dispatcher, and
 * InitPanel later writes a CalenderInfo into the reward rows, the day count, the progress text and
 * the fill bar.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;

public class CalenderInfoPanelView : CashOutUIBaseView
{

    public const string GetCheckInProgress = "CalenderInfoPanelView_GetCheckInProgress";
    public Text DayCount;
    public Text Info;
    public Image SliderBar;
    public Transform RewardList;
    public override void OpenPanel()
    {
        base.OpenPanel();
        dispatcher.Dispatch(GetCheckInProgress);
    }
    public void InitPanel(CalenderInfo info)
    {
        // Row i of RewardList must exist for each reward, with Info and Count children that carry
        // Text components, or GetChild or Find fails.
        for (int i = 0; i < info.allReward.Count; i++)
        {
            RewardList.GetChild(i).Find("Info").GetComponent<Text>().text = string.Format("签到{0}天可领", info.allReward[i].requireDays);
            RewardList.GetChild(i).Find("Count").GetComponent<Text>().text = string.Format("{0}元", info.allReward[i].rewardCount);

        }
        DayCount.text = info.checkInDayCount.ToString();
        Info.text = string.Format("签到进度:使用{0}/{1}次全体加速", info.globalSpeedUpUseCount, info.globalSpeedUpRequirment);
        // The cast keeps the fraction, so 3 uses out of 12 gives a fill of 0.25 instead of integer
        // 0.
        SliderBar.fillAmount = (float)info.globalSpeedUpUseCount / info.globalSpeedUpRequirment;
    }
}
