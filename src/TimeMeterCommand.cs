/*
 * Keeps itself alive with Retain and subscribes to TimeMeter's add and remove callback event keys
 * on the context dispatcher.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class TimeMeterCommand : EventCommand
{ 
    [Inject]
    public TimeMeter timeMeter { get; set; }

    public override void Execute()
    {        
        Debug.Log("[TimeMeter] FarmlandCommand start.");
        // 升级！ Retain
        Retain();
        // 添加返回消息监听类
        dispatcher.AddListener(TimeMeter.AddSecondFinishCallBack, AddSecondFinishCallBack);
        dispatcher.AddListener(TimeMeter.RemoveSecondFinishCallBack, RemoveSecondFinishCallBack);
        Debug.Log("[TimeMeter] FarmlandCommand Initialized.");
    }    

    private void AddSecondFinishCallBack(IEvent data)
    {
    }

    private void RemoveSecondFinishCallBack(IEvent data)
    {

    }
}
