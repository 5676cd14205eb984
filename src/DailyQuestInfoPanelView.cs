/*
 * Shows the daily quest list. Opening the panel hides the list and dispatches a request for quest
 * data. InitPanel then fills the list from the quests passed in and shows it again. Rows are
 * reused by index and cloned from the SingleQuest template only when there are too few. Each row's
 * BG child receives the icon, progress fill, description, progress text and reward count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyQuestInfoPanelView : CashOutUIBaseView
{
    [HideInInspector]
    public string GetTaskRewardEvent = "DailyQuestInfoPanelView_GetTaskRewardEvent";
    [HideInInspector]
    public string WatchAdEvent = "DailyQuestInfoPanelView_WatchAdRequest";
    [HideInInspector]
    public string GetDailyRequestRequest = "DailyQuestInfoPanelView_GetDailyRequestRequest";

    public Transform QuestContent;
    public GameObject SingleQuest;
    public Sprite BtnState_DoRequest;
    public Sprite BtnState_Wait;
    public Sprite BtnState_TakeReward;

    public override void OpenPanel()
    {
        base.OpenPanel();
        // The list stays hidden from here until InitPanel turns it back on.
        QuestContent.gameObject.SetActive(false);
        dispatcher.Dispatch(GetDailyRequestRequest);
    }


    void WatchAdRequest(object obj)
    {
        dispatcher.Dispatch(WatchAdEvent, obj);
    }

    public void InitPanel(List<DailyQuestClass> allQuest)
    {
        // Every existing row is first shrunk to zero scale, so rows beyond the new quest count
        // stay hidden but remain available for reuse.
        for (int i = 0; i < QuestContent.childCount; i++)
        {
            QuestContent.GetChild(i).localScale = Vector3.zero;
        }

        for (int i = 0; i < allQuest.Count; i++)
        {

            // A clone is needed only once the index passes the last child; for example, 5 quests
            // with 3 rows clones two. SetParent appends each clone as the last child, so
            // GetChild(i) finds it.
            if (i > (QuestContent.childCount - 1))
            {
                var go = GameObject.Instantiate(SingleQuest);
                go.transform.SetParent(QuestContent);
                go.gameObject.SetActive(true);
            }
            QuestContent.GetChild(i).localScale = Vector3.one;
            SetQuestInfo(QuestContent.GetChild(i).Find("BG"), allQuest[i]);
        }

        QuestContent.gameObject.SetActive(true);
        // Puts the content back at its anchored origin after it is refilled.
        QuestContent.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }

    private void SetQuestInfo(Transform trans, DailyQuestClass quest)
    {

        var sprite = trans.Find("QuestSprite").GetComponent<Image>();
        var progressSlider = trans.Find("ProgressSlider/Slider").GetComponent<Image>();
        var questInfo = trans.Find("QuestInfo").GetComponent<Text>();
        var progressText = trans.Find("ProgressText").GetComponent<Text>();
        // Both sides are cast to float, so 3 of 5 gives a fill of 0.6 rather than the 0 that
        // integer division would give.
        progressSlider.fillAmount = (float)quest.currentProgress / (float)quest.requireProgress;
        questInfo.text = quest.info;
        progressText.text = string.Format("{0}/{1}", quest.currentProgress, quest.requireProgress);

        switch (quest.questState)
        {

            case -1:
                break;
            case 0:
                break;
            case 1:
                break;
        }


        // The reward count is prefixed with x, so a count of 20 shows as x20.
        trans.Find("Reward/Count").GetComponent<Text>().text = "x" + quest.reward.count.ToString();
    }
    void Update()
    {

    }
}
