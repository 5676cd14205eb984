/*
 * Connects the main hall view to the rest of the farm. Button events raised on the view's own
 * dispatcher become hall events on the shared dispatcher, or open the lottery and steal panels
 * directly through the popup mediator. In the other direction, player updates, harvest events and
 * notices from the shared dispatcher refresh the coin text, play the harvest animation or show a
 * notice.
 */
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class TinyFarmUIMainMediator : EventMediator
{
	[Inject]
	public TinyFarmUIMainView view { get; set; }
    [Inject]
    public PopupMediator popupMediator{get;set;}
    [Inject]
    public FarmlandManager farmlandManager{get;set;}

    public override void OnRegister()
	{
        base.OnRegister();
		// The view connects its buttons here, and the listeners below catch the events those
		// buttons raise on view.dispatcher.
		view.Init();
        view.dispatcher.AddListener(view.ClickSellPlantEvent, ClickSellPlant);
        view.dispatcher.AddListener(view.ClickWareHouseEvent, ClickWareHouse);
        view.dispatcher.AddListener(view.ClickCalenderEvent, ClickCalender);
        view.dispatcher.AddListener(view.ClickDailyQuestEvent, ClickDailyQuest);
        view.dispatcher.AddListener(view.ClickFertilizerEvent, ClickFertilizer);
        view.dispatcher.AddListener(view.ClickInviteFirendEvent, ClickInviteFirend);
        // The view's DaoCaoRen button raises this event, so that button opens the global speed-up
        // panel.
        view.dispatcher.AddListener(view.ClickGlobalSpeedUpEvent, ClickGlobalSpeedUpEvent);
        view.dispatcher.AddListener(view.ClickTouCaiEvent, ClickTouCai);
        view.dispatcher.AddListener(view.ClickIconEvent, ClickIcon);
        view.dispatcher.AddListener(view.ClickChestEvent, ClickChest);
        view.dispatcher.AddListener(view.ClickTransportCarEvent, ClickTransportCar);
        
        dispatcher.AddListener(FarmEventType.FarmPlayHarvestrAnimation,PlayHarvestrAnimation);
        dispatcher.AddListener(TinyFarmUIMainView.UpdateAvatarCoinNumberEvent,UpdateAvatarCoinNumber);
        dispatcher.AddListener(FarmEventType.PlayerInfoUpdated, OnPlayerInfoUpdated);
        dispatcher.AddListener(FarmEventType.SystemNotice, ShowNotice);
    }
    
    private void OnPlayerInfoUpdated(IEvent payload)
    {
        // Assigning player runs the view's setter, which already writes the coin text and starts
        // the avatar load; the next line writes the coin text again.
        view.player = (Player)payload.data;
        view.CoinCount.text = view.player.coin.ToString();
    }
    private void UpdateAvatarCoinNumber(IEvent data)
    {
    }

    private void PlayHarvestrAnimation(IEvent data)
    {
        PlantView plant = (PlantView) data.data;
        // The image path is filled in before animating because the view loads the flying sprite
        // from that path.
        plant.farmland.plantImagePath = farmlandManager.GetPlantSpritePath(plant.farmland.id);
        view.PlayHarvestrAnimation(plant);
    }
    
    private void ClickSellPlant()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormInfoPanel);
    }
    
    private void ClickIcon()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenUserInfoPanel);
    }
    
    private void ClickChest()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenChestInfoPanel);
    }

    private void ClickTransportCar()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenTransportCarInfoPanel);
    }

    private void ClickWareHouse()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenWarehouseInfoPanel);
    }

    private void ClickCalender()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenCalendarPanel);
    }

    private void ClickDailyQuest()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenDailyRequsetPanel);
    }

    private void ClickFertilizer()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenFertilizerPanel);
    }

    private void ClickGlobalSpeedUpEvent()
    {
        dispatcher.Dispatch(FarmEventType.HallOpenGlobalSpeedUpInfoPanel);
    }

    private void ClickInviteFirend()
    {
        // Inviting a friend opens the lottery panel rather than dispatching a hall event.
        popupMediator.OpenPanel(PanelKeys.LotteryPanel);
    }

    private void ClickTouCai()
    {
        popupMediator.OpenPanel(PanelKeys.StealPanel);
    }
    
    private void ShowNotice(IEvent data)
    {
        // The payload must be the notice text; it is shown at the origin with null as the third
        // argument.
        FarmLandNotice.ShowNotice((string)data.data, Vector3.zero,null);
    }
}
