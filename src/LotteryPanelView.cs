/*
 * Lottery panel with a ring of eight reward cells, a scrolling winner ticker, a draw button and a
 * progress list of bag items. Init hooks up the buttons and starts the ticker, and the draw button
 * stays disabled until InitRewardList runs. Each draw uses one of ten local draws, optionally
 * after a rewarded ad. PlayLottery then steps a highlight frame around cells named "1" to "8"
 * under LotteryRewardParent, re-enables the button and opens the reward panel. Showing and hiding
 * that panel raise ShowNativeAD and HideNativeAD, and both it and FreshBag redraw the bag rows
 * from myBag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LotteryPanelView : Panel
{
    public const string GetRewardList = "LotteryPanelView_GetRewardList";
    public const string ShowNativeAD = "LotteryPanelView_ShowNativeAD";
    public const string HideNativeAD = "LotteryPanelView_HideNativeAD";

    public Button QuitBtn;
    public Transform PaoMaDengBG;
    public Button ChouJiangBtn;
    public Text RemianCount;
    bool needADWatch = false;
    public Transform RewardCircle;
    public Transform LotteryRewardParent;
    public Button Address;
    public Text Time;
    public Button Rule;
    public Transform RewardList;
    public GameObject GetRewardPanel;
    public Button CloseGetRewardBtn;
    List<LotteryItem> myBag;
    public Transform ADRect;
    [Inject]
    public AdsServiceLike adsService { get; set; }

    /// <summary>
    /// Draws left on this panel; PlayLottery takes one at its start, and ChouJiangBtnClick refuses
    /// once it reaches zero.
    /// </summary>
    int m_remainCount = 10;
    
    /// <summary>
    /// Each call adds the button listeners again, so this is meant to run once, as
    /// LotteryPanelMediator.OnRegister does.
    /// </summary>
    public void Init()
    {
        QuitBtn.onClick.AddListener(Hide);
        PaoMaDengDG();
        ChouJiangBtn.onClick.AddListener(ChouJiangBtnClick);
        GetRewardPanel.GetComponent<Button>().onClick.AddListener(HideGetRewardPanel);
        CloseGetRewardBtn.GetComponent<Button>().onClick.AddListener(HideGetRewardPanel);

        // No draw can start until InitRewardList re-enables the button.
        ChouJiangBtn.enabled = false;
    }

    private void HideGetRewardPanel()
    {
        GetRewardPanel.gameObject.SetActive(false);
        eventDispatcher.Dispatch(HideNativeAD);
    }

    /// <summary>
    /// The ticker needs at least three children under PaoMaDengBG. Every three seconds (a 2 s delay
    /// plus a 1 s move), the first three slide to y 45, 15 and -15. When the third finishes, the
    /// top one moves to last, gets a new line and drops to -45, so the next call again moves each
    /// row up by 30.
    /// </summary>
    private void PaoMaDengDG()
    {
        PaoMaDengBG.GetChild(0).DOLocalMoveY(45, 1).SetDelay(2);
        PaoMaDengBG.GetChild(1).DOLocalMoveY(15, 1).SetDelay(2);
        PaoMaDengBG.GetChild(2).DOLocalMoveY(-15, 1).SetDelay(2).OnComplete(()=>
        {
            Transform item = PaoMaDengBG.GetChild(0);
            item.SetAsLastSibling();
            // Each random digit is 1 to 9, because integer Range excludes 10.
            item.GetComponent<Text>().text = string.Format("恭喜用户 {0}****{1} 获得iPhone12 pro", UnityEngine.Random.Range(1, 10), UnityEngine.Random.Range(1, 10));
            item.transform.localPosition = new Vector3(0, -45, 0);
            PaoMaDengDG();
        });
    }

    private void ChouJiangBtnClick()
    {
        if (m_remainCount <= 0)
        {
            Debug.LogWarning("抽奖次数不足");
            return;
        }
        if (needADWatch)
        {
            // On this path the draw, including its count decrement, waits for the rewarded-ad
            // callback.
            adsService.ShowRewarded(EventSource.WatchAdGetGift, () =>
             {
                 StartCoroutine(PlayLottery(GetRandomReward()));
             });
        }
        else
        {
            StartCoroutine(PlayLottery(GetRandomReward()));
        }
        
    }

    /// <summary>
    /// 查询中奖id
    /// </summary>
    /// <returns></returns>
    private int GetRandomReward()
    {
        // Integer Range excludes 9, so ids are 1 to 8, one per cell.
        return UnityEngine.Random.Range(1, 9);
    }

    private IEnumerator PlayLottery(int rewardID)
    {
        // The count and the button change before the first yield, so clicks during the spin cannot
        // start another one.
        m_remainCount--;
        ChouJiangBtn.enabled = false;
        RewardCircle.gameObject.SetActive(true);
        // int.Parse throws FormatException unless the current parent's name is an integer; since
        // cells are named 1 to 8, each spin starts where the last one stopped.
        int startIndex = int.Parse(RewardCircle.parent.name);
        int firstIndex = startIndex;
        //开始加速旋转
        for (int i = 1; i < 9;i++)
        {
            startIndex += 1;
            // Wrapping 9 back to 1 keeps the index on one of the eight cell names.
            if (startIndex > 8)
                startIndex = 1;
            // Reparenting and then zeroing localPosition snaps the frame onto that cell.
            RewardCircle.transform.SetParent(LotteryRewardParent.Find(startIndex.ToString()));
            RewardCircle.transform.localPosition = Vector3.zero;
            // Delays shrink from 0.095 s at i = 1 to 0.06 s at i = 8, so the first lap speeds up.
            yield return new WaitForSeconds(0.1f - 0.005f * i);
        }

        //匀速旋转两轮
        for (int j = 0; j < 2; j++)
        {
            for (int i = 1; i < 9; i++)
            {
                startIndex += 1;
                if (startIndex > 8)
                    startIndex = 1;
                RewardCircle.transform.SetParent(LotteryRewardParent.Find(startIndex.ToString()));
                RewardCircle.transform.localPosition = Vector3.zero;
                // Two laps of eight 0.05 s steps, ending back on firstIndex.
                yield return new WaitForSeconds(0.05f);
            }
        }

        //减速旋转
        // The turns above end on the start cell again; from there the highlight slows down to the
        // reward's cell.
        for (int i = 1; i < rewardID + 9 - firstIndex; i++)
        {
            // This loop runs rewardID + 8 - firstIndex steps. With firstIndex 3 and rewardID 5
            // that is 10 steps: 3 + 10 = 13, wrapping to 5. When the reward is the start cell it
            // takes a full lap of 8.
            startIndex += 1;
            if (startIndex > 8)
                startIndex = 1;
            RewardCircle.transform.SetParent(LotteryRewardParent.Find(startIndex.ToString()));
            RewardCircle.transform.localPosition = Vector3.zero;
            // Delays start at 0.16 s and grow by 0.01 s per step, so a 10-step finish ends on 0.25
            // s.
            yield return new WaitForSeconds(0.15f + 0.01f * i);
        }
        ChouJiangBtn.enabled = true;

        // The panel shows a fixed name; rewardID decides only where the highlight stops.
        LotteryReward reward = new LotteryReward();
        reward.name = "测试奖励内容";
        ShowRewardPanel(reward);
    }

    /// <summary>
    /// 展示奖品内容
    /// </summary>
    /// <param name="reward"></param>
    public void ShowRewardPanel(LotteryReward reward)
    {
        GetRewardPanel.gameObject.SetActive(true);
        // Expects a BG child containing an Info child with a Text; Transform.Find returns null
        // when a name is missing.
        GetRewardPanel.transform.Find("BG").Find("Info").GetComponent<Text>().text = reward.name;
        eventDispatcher.Dispatch(ShowNativeAD);
        // Requires FreshBag to have run first, because UpdateRewardNotice reads myBag.Count.
        UpdateRewardNotice();
    }

    /// <summary>
    /// 初始化奖励列表
    /// </summary>
    /// <param name="rewards"></param>
    public void InitRewardList(List<LotteryReward> rewards)
    {
        Debug.LogWarning("更新奖励列表");
        // This lifts the lock that Init put on the draw button.
        ChouJiangBtn.enabled = true;
    }

    /// <summary>
    /// 展示背包数据
    /// </summary>
    /// <param name="allItem"></param>
    public void FreshBag(List<LotteryItem> allItem)
    {
        // Keeps this list reference, so later redraws from ShowRewardPanel use the same items.
        this.myBag = allItem;
        UpdateRewardNotice();
    }

    /// <summary>
    /// 刷新奖励提示
    /// </summary>
    void UpdateRewardNotice()
    {
        // One row per item, so RewardList needs at least myBag.Count children.
        for (int i = 0; i < myBag.Count; i++)
        {
            Transform child = RewardList.GetChild(i);
            child.Find("Name").GetComponent<Text>().text = myBag[i].name;
            // Float division gives the fill ratio, e.g. 4 of 16 fills 0.25; a requireCount of 0
            // would yield Infinity or NaN.
            child.Find("Slider/SliderBar").GetComponent<Image>().fillAmount = (float)myBag[i].currentCount / (float)myBag[i].requireCount;
            child.Find("Progress").GetComponent<Text>().text = string.Format("{0}/{1}", myBag[i].currentCount, myBag[i].requireCount);
        }

    }
}
