using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections.Generic;
using UnityEngine;

public class DailyQuestInfoPanelMediator : CashOutUIBaseMediator
{
    [Inject]
    public DailyQuestInfoPanelView view { get; set; }

    /// <summary>
    /// Init runs before the listeners are added, so the quit button works before any quest list
    /// arrives.
    /// </summary>
    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(view.GetDailyRequestRequest, GetDailyQuestProgressRequest);
        dispatcher.AddListener(FarmEventType.DailyQuestGetProgressSuccess, GetProgressComplete);
    }

    /// <summary>
    /// Relays the view's request to the context dispatcher, where DailyQuestCommand listens.
    /// </summary>
    void GetDailyQuestProgressRequest()
    {
        dispatcher.Dispatch(FarmEventType.DailyQuestGetProgressRequest);
    }

    /// <summary>
    /// The reply data is ignored; the panel is filled from generated quests.
    /// </summary>
    void GetProgressComplete(IEvent data)
    {
        view.InitPanel(GetTestQuests());
    }

    //测试数据
    List<DailyQuestClass> GetTestQuests()
    {
        List<DailyQuestClass> allQuest = new List<DailyQuestClass>();
        // Random.Range with ints excludes the upper bound, so this yields 3 to 7 quests.
        int questCount = Random.Range(3, 8);
        for (int i = 0; i < questCount; i++)
        {
            DailyQuestClass quest = new DailyQuestClass();
            quest.info = "每日任务" + Random.Range(0, 10000);
            // At least 1, so the view's progress ratio never divides by zero.
            quest.requireProgress = Random.Range(1, 10);
            quest.currentProgress = Random.Range(0, quest.requireProgress + 1);
            // Unfinished quests are -1; finished ones are 0 (reward waiting) or 1 (rewarded).
            quest.questState = quest.currentProgress < quest.requireProgress ? -1 : Random.Range(0, 2);
            quest.reward = new DailyQuestClass.Reward();
            quest.reward.count = Random.Range(1, 5);
            allQuest.Add(quest);
        }
        return allQuest;
    }
}
