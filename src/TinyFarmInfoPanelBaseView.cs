/*
 * Shared base for the farm info panels. Show activates the panel, records it as the active view on
 * TinyFarmInfoPanelController, can ask the context dispatcher for a native ad, and then calls
 * OnShow. HidePanel hides the ad, deactivates the panel and clears that slot.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class TinyFarmInfoPanelBaseView : Panel
{
    [Inject]
    public IEventDispatcher dispatcher{get;set;}

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispatcher {get;set;}

    [Inject]
    public PlayerManager playerManager{get;set;}

    public Button QuitBtn;

    [FormerlySerializedAs("m_Plant")] public Farmland mFarmland;
    
    public virtual void Init()
    {
        QuitBtn.onClick.AddListener(HidePanel);
    }

    public virtual void Show(bool needNativeAD = true)
    {
        // If the context dispatcher was never injected it is null, so Show returns early instead
        // of failing on the ad dispatch.
        if (contextDispatcher == null)
        {
            return;
        }
        // Only one panel is tracked, so showing another panel overwrites this static slot.
        TinyFarmInfoPanelController.totalActiveView = this;
        this.gameObject.SetActive(true);
        if (needNativeAD)
        { 
            contextDispatcher.Dispatch(FarmEventType.HallShowNativeAD);
        }
        OnShow();
    }
    
    public virtual void HidePanel()
    {
        contextDispatcher.Dispatch(FarmEventType.HallHideNativeAD);
        this.gameObject.SetActive(false);
        TinyFarmInfoPanelController.totalActiveView = null;
    }
}
