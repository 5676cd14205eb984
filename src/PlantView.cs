/*
 * Base view for one farmland plot. It holds the current Farmland and keeps local state and harvest
 * countdowns that a caller ticks once per second. It shows the notice, progress bar, time text and
 * button behaviour that match the state code. SetData swaps in new data and raises
 * harvest-animation or next-plot-refresh events on particular transitions. Clicks become
 * state-change or speed-up events on the injected dispatcher. Most methods read farmland without a
 * null check, so it must be set before ticks, clicks or SetData.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class PlantView : View
{
    public Farmland farmland { get; set; }
    /// <summary>
    /// Serialized definition id for the plot, set in the inspector and exposed through
    /// farmlandDefId.
    /// </summary>
    [SerializeField]
    private int _farmlandDefId;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    public const string HarvestSuccessAnimation = "PlantView_HarvestSuccessAnimation";
    public const string FreshNextLandState = "PlantView_FreshNextLandState";

    public int farmlandDefId
    {
        get { return _farmlandDefId; }
        set { _farmlandDefId = value; }
    }
    public Button ClickBtn;

    internal string OnPlantStateChangeEvent = "PlantView_OnPlantStateChangeEvent";
    internal string GrowingSpeedUpRequestEvent = "PlantView_GrowingSpeedUpRequestEvent";
    internal string ResetTimeLimit = "PlantView_ResetTimeLimit";
    internal string RemoveTimeLimit = "PlantView_RemoveTimeLimit";

    /// <summary>
    /// Local countdowns in seconds. OnDataChanged reloads them from farmland and OnTimeFunction
    /// decrements them. The harvest countdown starts at -1 and is clamped to 0 on the first tick.
    /// </summary>
    private float _stateRemainTime = 0;
    private double _harvestRemainTime = -1;

    public Text RemainTimeText;
    public GameObject PlantNotice;
    public GameObject SpreadManureNotice;
    public GameObject LockedNotice;
    public GameObject HarvestNotice;

    public GameObject SickNotice;
    public Transform RemainTimePar;
    public Transform PlantPar;

    public Image GrowingSliderBar;
    public Sprite EarthBack;

    /// <summary>
    /// The notice currently shown; NoticeChange hides it before showing the next one.
    /// </summary>
    [HideInInspector]
    public GameObject TotalShowNotice;

    public virtual void Init()
    {
        //初始化注册按钮点击事件
        ClickBtn.onClick.AddListener(ClickBtnAction);
    }

    public virtual void OnTimeFunction()
    {
        // Both countdowns drop and are floored at 0 on every call. They are written back to
        // farmland only while the plot is working.
        _harvestRemainTime -= 1;
        _stateRemainTime -= 1;
        if (_harvestRemainTime <= 0)
        {
            _harvestRemainTime = 0;
        }
        if (_stateRemainTime <= 0)
        {
            _stateRemainTime = 0;
        }

        if (!farmland.isWorking)
        {
            return;
        }
        farmland.remainingStateTime = _stateRemainTime;
        farmland.remainingTimeCost = _harvestRemainTime;
        // When the state timer runs out, a healthy plot becomes WORK_DONE and a weak one TROUBLED,
        // locally and without waiting for the server. OnDataChanged then reloads the countdowns
        // from the values just written and redraws the view.
        if (_stateRemainTime <= 0)
        {
            if (farmland.stateCode == (int)FarmlandState.HEALTHY_WORKING)
            {
                farmland.stateCode = (int)FarmlandState.WORK_DONE;
            }
            else if (farmland.stateCode == (int)FarmlandState.WEAK_WORKING)
            {
                farmland.stateCode = (int)FarmlandState.TROUBLED;
            }
            else
            {
                return;
            }
            OnDataChanged();
        }
        else
        {
            // While time remains, only the bar and the time text are refreshed.
            UpdateProgressBar();
            UpdateRemainTimeText();
        }
    }

    public void SetData(Farmland data)
    {
        // Transitions are found by comparing the old record with the new one before it is
        // replaced: WORK_DONE to IDLE means a harvest finished, and LOCKED to IDLE means an
        // unlock.
        if (farmland.stateCode == (int)FarmlandState.WORK_DONE && data.stateCode == (int)FarmlandState.IDLE)
        {
            dispatcher.Dispatch(HarvestSuccessAnimation);
        }
        if (farmland.stateCode == (int)FarmlandState.LOCKED && data.stateCode == (int)FarmlandState.IDLE)
        {
           
            dispatcher.Dispatch(FreshNextLandState);
        }

        farmland = data;
        OnDataChanged();
    }

    private void OnDataChanged()
    {
        if (farmland.stateCode > (int)FarmlandState.LOCKED)
        {
            SetPlantEarthSprite();
        }

        // Resyncs the countdowns from the record, which drops any drift from local ticking
        // whenever new data or a local transition arrives.
        _stateRemainTime = farmland.remainingStateTime;
        _harvestRemainTime = farmland.remainingTimeCost;

        UpdateProgressBar();
        UpdateRemainTimeText();

        switch ((FarmlandState)farmland.stateCode)
        {
            case FarmlandState.IDLE:
                {
                    NoticeChange(PlantNotice);
                    PlantPar.gameObject.SetActive(false);
                    ClickBtn.enabled = true;
                    break;
                }
            case FarmlandState.HEALTHY_WORKING:
                {
                    NoticeChange(SpreadManureNotice);
                    PlantPar.gameObject.SetActive(true);
                    RemainTimePar.gameObject.SetActive(true);
                    // A partly grown plot shows elapsed time over total; 30 left of 120 gives
                    // 0.75. When remaining equals total the bar is set to 0, which also avoids
                    // dividing when both are 0.
                    if (farmland.remainingTimeCost != farmland.totalTimeCost)
                    {
                        GrowingSliderBar.fillAmount = (float)(farmland.totalTimeCost - farmland.remainingTimeCost) / (float)farmland.totalTimeCost;
                    }
                    else
                    {
                        ResetSliderBarAndRemainTime();
                    }
                    break;
                }
            case FarmlandState.WEAK_WORKING:
                {
                    NoticeChange(SpreadManureNotice);
                    RemainTimePar.gameObject.SetActive(true);
                    PlantPar.gameObject.SetActive(true);
                    break;
                }
            case FarmlandState.TROUBLED:
                {
                    NoticeChange(SickNotice);
                    RemainTimePar.gameObject.SetActive(false);
                    PlantPar.gameObject.SetActive(true);
                    break;
                }
            case FarmlandState.WORK_DONE:
                {
                    NoticeChange(HarvestNotice);
                    PlantPar.gameObject.SetActive(true);
                    RemainTimePar.gameObject.SetActive(false);
                    break;
                }
            // This case only disables the button; the previous notice and plant visuals stay as
            // they were.
            case FarmlandState.NONE:
                {
                    ClickBtn.enabled = false;
                    break;
                }
            // A locked plot stays clickable so the player can ask for an unlock, and its notice
            // shows the price.
            case FarmlandState.LOCKED:
                {
                    NoticeChange(LockedNotice);
                    ClickBtn.enabled = true;
                    SetUnlockTest();
                    break;
                }
        }

    }

    private void UpdateProgressBar()
    {
        float progress = 0.0f;
        // Fill is the elapsed fraction, 1 minus remaining over total: 45 remaining of 180 gives
        // 0.25, so the fill is 0.75. A total at or below 0.01 skips the division and shows a full
        // bar.
        if (farmland.totalTimeCost > 0.01f)
        {
            progress = (float)_harvestRemainTime / (float)farmland.totalTimeCost;
        }

        GrowingSliderBar.fillAmount = 1.0f - progress;
    }

    private void UpdateRemainTimeText()
    {
        RemainTimeText.text = FormatRemainTimeText(_harvestRemainTime);
    }

    private void SetRemainTimeText(double remainingTime)
    {
        RemainTimeText.text = FormatRemainTimeText(remainingTime);
    }

    /// <summary>
    /// Zero or negative time shows as 00:00:00. The hours count on past 24: 90000 seconds shows
    /// as 25:00:00.
    /// </summary>
    private string FormatRemainTimeText(double remainingTime)
    {
        TimeSpan time = TimeSpan.FromSeconds(remainingTime);
        string str = "00:00:00";
        if (remainingTime > 0)
        {
            // Hours come from TotalHours cast to int. Minutes and seconds come from the TimeSpan
            // custom format mm\:ss, where the colon has to be escaped.
            str = string.Format("{0:00}:{1:mm\\:ss}", (int)time.TotalHours, time);
        }
        return str;
    }

    /// <summary>
    /// The previous notice is hidden first; passing null throws after the field has been set to it.
    /// </summary>
    public virtual void NoticeChange(GameObject obj)
    {
        if (TotalShowNotice != null)
        {
            TotalShowNotice.SetActive(false);
        }
        TotalShowNotice = obj;
        TotalShowNotice.gameObject.SetActive(true);
    }

    private void ResetSliderBarAndRemainTime()
    {
        GrowingSliderBar.fillAmount = 0;
    }

    private void SetPlantEarthSprite()
    {
        // Looks up the Ground/Ground1 child by path on every call; if that child is missing, the
        // lookup throws.
        this.transform.Find("Ground/Ground1").GetComponent<Image>().sprite = EarthBack;
    }

    //Farmland Btn eventmethod
    public virtual void ClickBtnAction()
    {
        // Clicks ask for a state rather than set one. Locked and finished plots ask for IDLE,
        // which means unlock or harvest. Idle and troubled plots ask for HEALTHY_WORKING, which
        // opens a panel. Growing plots send the whole record as a speed-up request. Other states
        // do nothing.
        switch ((FarmlandState)farmland.stateCode)
        {
            case FarmlandState.LOCKED:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.IDLE);
                break;
            case FarmlandState.IDLE:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.HEALTHY_WORKING);
                break;
            case FarmlandState.WORK_DONE:
                {
                    dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.IDLE);
                    break;
                }

            case FarmlandState.HEALTHY_WORKING:
            case FarmlandState.WEAK_WORKING:
                dispatcher.Dispatch(GrowingSpeedUpRequestEvent, farmland);
                break;
            case FarmlandState.TROUBLED:
                dispatcher.Dispatch(OnPlantStateChangeEvent, FarmlandState.HEALTHY_WORKING);
                break;
        }
    }

    public void SetUnlockTest()
    {
        // Writes the plot's unlock price into the locked notice's GoldCost text.
        LockedNotice.transform.Find("GoldCost").GetComponent<Text>().text = farmland.unlockRequirement.ToString();
    }

}
