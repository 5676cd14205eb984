/*
 * Main hall screen. Init connects each button to a handler that re-raises the click as a string
 * event on the injected dispatcher, and the mediator maps those events to panel openings. Setting
 * player updates the coin text and loads the avatar from a URL in a coroutine.
 * PlayHarvestrAnimation uses tweens to fly a plant image to the warehouse button and spray coins
 * toward the coin text.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class TinyFarmUIMainView : View
{
	public const string UpdateAvatarCoinNumberEvent = "TinyFarmUIMainView_UpdateAvatarCoinNumberEvent";
	
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    /// <summary>
    /// Event names are instance fields, so the mediator reads them from the view. Each value must
    /// stay distinct, or a single dispatch would reach every handler sharing that key.
    /// </summary>
    [HideInInspector]
    public string ClickWareHouseEvent = "TinyFarmUIMainView_ClickWareHouseEvent";

    [HideInInspector]
    public string ClickSellPlantEvent = "TinyFarmUIMainView_ClickSellPlantEvent";

    [HideInInspector]
    public string ClickDailyQuestEvent = "TinyFarmUIMainView_ClickDailyQuestEvent";

    [HideInInspector]
    public string ClickInviteFirendEvent = "TinyFarmUIMainView_ClickInviteFirendEvent";

    [HideInInspector]
    public string ClickFertilizerEvent = "TinyFarmUIMainView_ClickFertilizerEvent";
    
    [HideInInspector]
    public string ClickCalenderEvent = "TinyFarmUIMainView_ClickCalenderEvent";

    [HideInInspector]
    public string ClickGlobalSpeedUpEvent = "TinyFarmUIMainView_ClickGlobalSpeedUpEvent";

    [HideInInspector]
    public string ClickTouCaiEvent = "TinyFarmUIMainView_ClickTouCaiEvent";
    
    [HideInInspector]
    public string ClickIconEvent = "TinyFarmUIMainView_ClickIconEvent";

    [HideInInspector]
    public string ClickChestEvent = "TinyFarmUIMainView_ClickChestEvent";

    [HideInInspector]
    public string ClickTransportCarEvent = "TinyFarmUIMainView_ClickTransportCarEvent";
    
    public Button WareHouse;
    public Button SellPlant;
    public Button DailyQuestBtn;
    public Button InviteFriendBtn;
    public Button FertilizerBtn;
    public Button CalenderBtn;
    public Button IconBtn;
    public Button DaoCaoRen;
    public Button TouCai;
    public Button ChestBtn;
    public Button TransportCarBtn;
    public Text CoinCount;

    /// <summary>
    /// No button does anything until this runs; the mediator calls it in OnRegister. Calling it
    /// twice adds every listener again, so a single click would dispatch twice.
    /// </summary>
    public void Init()
    {
        WareHouse.onClick.AddListener(OnClickWareHouse);
        SellPlant.onClick.AddListener(OnClickSellPlant);
        DailyQuestBtn.onClick.AddListener(OnDailyQuestBtn);
        InviteFriendBtn.onClick.AddListener(OnInviteFriendBtn);
        FertilizerBtn.onClick.AddListener(OnFertilizerBtn);
        CalenderBtn.onClick.AddListener(OnCalenderBtn);
        DaoCaoRen.onClick.AddListener(OnDaoCaoRenBtn);
        TouCai.onClick.AddListener(OnClickTouCai);
        IconBtn.onClick.AddListener(OnClickIcon);
        ChestBtn.onClick.AddListener(OnClickChest);
        TransportCarBtn.onClick.AddListener(OnClickTransportCar);
    }

	private Player _player;
	public Player player
    {
        get { return _player; }
        // The setter always refreshes the UI, so assigning null makes OnPlayerChanged throw when
        // it reads coin.
        set 
        { 
            _player = value;
            OnPlayerChanged();
        }
    }
    
    private void OnPlayerChanged()
    {
        SetCoinText(player.coin);
        SetImageUrl(player.imageUrl);
    }

    void SetCoinText(int coin)
    {
        CoinCount.text = string.Format("{0}", coin);
    }
    
    [SerializeField]
    public Image _headImage;

    private void SetImageUrl(string imageUrl)
    {
        // Unity cannot start a coroutine on an inactive object, so the avatar load is skipped
        // while the view is hidden and nothing here retries it.
        if (!gameObject.activeSelf) return;
        StartCoroutine(LoadImage(imageUrl));
    }

    IEnumerator LoadImage(string imageUrl)
    {
        WWW www = new WWW(imageUrl);

        // Yielding the WWW waits until the download finishes.
        yield return www;

        if (www.isDone)
        {
            // On a failed download the head image keeps its previous sprite.
            if (!string.IsNullOrEmpty(www.error))
            {
                yield break;
            }

            Texture2D tex = www.texture;
            // The sprite spans the whole texture with a centred pivot; a 128 by 128 avatar gives
            // Rect(0,0,128,128) and pivot (0.5,0.5).
            var sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            _headImage.sprite = sprite;
        }
    }

    private void OnClickTouCai()
    {
        dispatcher.Dispatch(ClickTouCaiEvent);
    }

    private void OnClickWareHouse()
    {
        dispatcher.Dispatch(ClickWareHouseEvent);
    }

    private void OnClickSellPlant()
    {
        dispatcher.Dispatch(ClickSellPlantEvent);
    }

    private void OnDailyQuestBtn()
    {
        dispatcher.Dispatch(ClickDailyQuestEvent);
    }

    private void OnInviteFriendBtn()
    {
        dispatcher.Dispatch(ClickInviteFirendEvent);
    }
    private void OnFertilizerBtn()
    {
        dispatcher.Dispatch(ClickFertilizerEvent);
    }
    private void OnCalenderBtn()
    {
        dispatcher.Dispatch(ClickCalenderEvent);
    }

    private void OnClickIcon()
    {
        dispatcher.Dispatch(ClickIconEvent);
    }

    private void OnClickChest()
    {
        dispatcher.Dispatch(ClickChestEvent);
    }

    private void OnClickTransportCar()
    {
        dispatcher.Dispatch(ClickTransportCarEvent);
    }

    private void OnDaoCaoRenBtn()
    {
        // The DaoCaoRen button raises the global speed-up event rather than an event of its own.
        dispatcher.Dispatch(ClickGlobalSpeedUpEvent);
    }

    public void PlayHarvestrAnimation(PlantView plant)
    {
        Transform plantTransform = plant.transform;

        // A new copy of the plant prefab is made for each harvest, parented to this view, set to
        // unit scale and placed at the plant's world position.
        GameObject plantPrefab = Object.Instantiate(Resources.Load<GameObject>("TinyFarm/Prefab/PlantPrefab"));
        plantPrefab.transform.SetParent(transform);
        plantPrefab.transform.localScale = Vector3.one;
        plantPrefab.transform.position = plantTransform.position;
        plantPrefab.GetComponent<Image>().sprite = Resources.Load<Sprite>(plant.farmland.plantImagePath);
        
        // Moves at constant speed to the warehouse button over 1.5 seconds and destroys the copy
        // on arrival.
        plantPrefab.transform.DOMove(WareHouse.transform.position, 1.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(plantPrefab);
        });
        StartCoroutine(CoinEffect(plant));
    }
    
    IEnumerator CoinEffect(PlantView plant)
    {
	    List<GameObject> coinList = new List<GameObject>();
	    // Spawns ten coins about 0.01 seconds apart. Each grows from zero to half scale in 0.2
	    // seconds while drifting between -50 and 49 units in x and y from the plant.
	    for (int i = 0; i < 10; i++)
	    {
		    GameObject coin = Object.Instantiate(Resources.Load<GameObject>("TinyFarm/Prefab/CoinPrefab"));
		    coin.transform.SetParent(transform);
			coin.transform.localScale = Vector3.zero;
		    coin.transform.position = plant.transform.position;

		    coin.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f).SetEase(Ease.OutBack);
		    coin.transform.DOLocalMove(coin.transform.localPosition + new Vector3(Random.Range(-50, 50), Random.Range(-50, 50)), 0.2f);
		    coinList.Add(coin);
		    yield return new WaitForSeconds(0.01f);
	    }

	    // The coins fly to the coin text only after all ten exist. Each flight takes 0.5 to 1
	    // second, so the coins arrive staggered, and each coin is destroyed on arrival.
	    foreach (var coin in coinList)
	    {
		    coin.transform.DOMove(CoinCount.transform.position, 0.5f + Random.Range(0f, 0.5f)).SetEase(Ease.Linear).OnComplete(() =>
		    {
			    Destroy(coin);
		    });
	    }
    }
}
