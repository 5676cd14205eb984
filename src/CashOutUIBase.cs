/*
 * Base mediator and view for a cash-out panel. The mediator only holds the injected ads and task
 * services. The view connects its quit button to Hide in Init and opens through Show, so the
 * button closes nothing until Init has run.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class CashOutUIBaseMediator : EventMediator
{
    [Inject]
    public AdsServiceLike adsService { get; set; }
    [Inject]
    public Task.TaskModel taskModel { get; set; }
}

public class CashOutUIBaseView : Panel
{
    [Inject]
    public Task.TaskModel taskModel { get; set; }

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    public Button QuitBtn;

    public virtual void Init()
    { 
        QuitBtn.onClick.AddListener(Hide);
    }

    public virtual void OpenPanel()
    { 
        Show();
    }
}
