/*
 * Links FertilizerInfoPanelView to the context for booster quests. The view's GetAllBoosterQuest
 * becomes BoosterGetQuestRequest. When BoosterGetQuestComplete arrives, the view is filled with
 * randomly generated quests, and the event's data is ignored.
 */
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections.Generic;
using UnityEngine;

public class FertilizerInfoPanelMediator : EventMediator
{

    [Inject]
    public FertilizerInfoPanelView view { get; set; }
    public override void OnRegister()
    {
        view.Init();
        dispatcher.AddListener(FarmEventType.BoosterGetQuestComplete, BoosterGetQuestComplete);
        view.dispatcher.AddListener(FertilizerInfoPanelView.GetAllBoosterQuest, GetAllBoosterQuest);//接受请求数据
    }

    void GetAllBoosterQuest()
    {
        dispatcher.Dispatch(FarmEventType.BoosterGetQuestRequest);
    }

    void BoosterGetQuestComplete(IEvent data)
    {
        // The payload is not read, so each completion shows a new random list.
        view.InitPanel(GetAllBooster());
    }

    //测试数据
    List<BoosterClass> GetAllBooster()
    {
        List<BoosterClass> allBooster = new List<BoosterClass>();
        // The int upper bound is excluded, so there are 2 to 9 quests.
        int questCount = Random.Range(2, 10);
        for (int i = 0; i < questCount; i++)
        {
            BoosterClass temp = new BoosterClass();
            temp.titleFirst = "惊喜任务金币天天领" + Random.Range(0, 10000);
            temp.titleSecond = "天天领惊喜任务金币" + Random.Range(0, 10000);
            temp.reward = new BoosterClass.Reward();
            temp.reward.count = Random.Range(1, 5);
            // This yields -1, 0 or 1, the three states ChangeBtnState labels. The id and
            // reward.item are left at their defaults.
            temp.state = Random.Range(-1, 2);
            allBooster.Add(temp);

        }
        return allBooster;
    }
}
