/*
 * Drives the steal panel UI. Init wires the buttons so they dispatch string events on the view's
 * own dispatcher, which a mediator can relay. FreshStealList fills a fixed set of rows under
 * Bottom, one per entry, with a layout chosen by each entry's state. FreshRecord opens the record
 * panel and fills a pool of record rows under RecordContent, creating extra rows from the prefab
 * only when the list outgrows the pool.
 */
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.UI;

public class StealPanelView : Panel
{
    public GameObject RecordPanel;
    public GameObject ResultPanel;
    public Button QuitStealBtn;
    public Button QuitRecordBtn;
    public Button QuitResultBtn;
    public Button RecordBtn;
    public Button GetNewlist;
    public Button AddChance;
    public Text RemainCount;
    public Transform Bottom;
    public GameObject StealRecordPrefab;
    public Transform RecordContent;
    public Image ResultSprite;
    public Text ResultInfo;
    public Sprite SuccessTitle;
    public Sprite FailedTitle;
    public GameObject NoRecordNotice;
    /// <summary>
    /// These are event names dispatched on eventDispatcher. StealRequest is sent with the chosen
    /// entry's id as its payload.
    /// </summary>
    public const string ShowNativeAD = "StealPanelView_ShowNativeAD";
    public const string HideNativeAD = "StealPanelView_HideNativeAD";
    public const string GetRecordRequest = "StealPanelView_GetRecordRequest";
    public const string GetNewStealList = "StealPanelView_GetNewStealList";
    public const string AddStealCount = "StealPanelView_AddStealCount";
    public const string StealRequest = "StealPanelView_StealRequest";
    
    [Inject]
    public AdsServiceLike adsService { get; set; }
    

    private Color redColor = new Color(219 / 255f, 54 / 255f, 16 / 255f);
    private Color greenColor = new Color(79 / 255f, 118 / 255f, 11 / 255f);
    
    /// <summary>
    /// Each call adds another listener to every button, so it should run once per view.
    /// </summary>
    public void Init()
    {
        QuitStealBtn.onClick.AddListener(Hide);
        QuitRecordBtn.onClick.AddListener(()=>
        {
            RecordPanel.SetActive(false);
        });
        QuitResultBtn.onClick.AddListener(()=>
        {
            ResultPanel.gameObject.SetActive(false);
            eventDispatcher.Dispatch(HideNativeAD);
        });
        RecordBtn.onClick.AddListener(ShowRecordPanel);
        GetNewlist.onClick.AddListener(RequestNewStealList);
        AddChance.onClick.AddListener(AddStealCountRequest);
    }

    private void ShowRecordPanel()
    {
        eventDispatcher.Dispatch(GetRecordRequest);
    }

    private void RequestNewStealList()
    {
        eventDispatcher.Dispatch(GetNewStealList);
    }

    private void AddStealCountRequest()
    {
        eventDispatcher.Dispatch(AddStealCount);
    }

    /// <summary>
    /// Rows are taken from Bottom by index. Bottom must have at least infoList.Count children, or
    /// GetChild throws. Rows beyond the list keep their previous content.
    /// </summary>
    public void FreshStealList(List<StealInfoClass> infoList)
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            var trans = Bottom.GetChild(i);
            trans.Find("Name").GetComponent<Text>().text = infoList[i].name;
            // Rows are reused on every refresh. Without this, a row refreshed twice would send two
            // steal requests per click.
            trans.Find("StealBtn").GetComponent<Button>().onClick.RemoveAllListeners();
            var state = trans.Find("Name/State").GetComponent<Text>();
            var stealBtn = trans.Find("StealBtn").GetComponent<Image>();
            // A per-iteration copy is captured so the click handler sends this entry. Capturing i
            // would read infoList.Count when clicked, which is out of range.
            var stealClass = infoList[i];
            var resultPanel = trans.Find("Result");
            // Reset to defaults: label shown, button and result hidden, the result's first child
            // shown again. A state outside -1..1 keeps this layout.
            state.gameObject.SetActive(true);
            stealBtn.gameObject.SetActive(false);
            resultPanel.gameObject.SetActive(false);
            resultPanel.GetChild(0).gameObject.SetActive(true);
            switch (infoList[i].state)
            {
                case -1:
                    state.text = "偷菜失败";
                    state.color = redColor;
                    resultPanel.gameObject.SetActive(true);
                    // A failure shows the result area without its first child, while a success
                    // shows the whole area.
                    resultPanel.GetChild(0).gameObject.SetActive(false);
                    break;
                case 0:
                    stealBtn.gameObject.SetActive(true);
                    state.gameObject.SetActive(false);
                    stealBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        SendStealRequest(stealClass);
                    });
                    break;
                case 1:
                    state.text = "偷菜成功";
                    state.color = greenColor;
                    resultPanel.gameObject.SetActive(true);
                    break;
            }
        }
    }

    private void SendStealRequest(StealInfoClass info)
    {
        eventDispatcher.Dispatch(StealRequest,info.id);
    }

    /// <summary>
    /// The record panel is opened before the list is checked, so an empty list still shows the
    /// panel with the no-record notice.
    /// </summary>
    public void FreshRecord(List<StealRecordClass> recordList)
    {
        RecordPanel.gameObject.SetActive(true);
        // Every pooled row is hidden first, so rows left over from a longer earlier list do not
        // stay visible.
        for (int i = 0; i < RecordContent.childCount; i++)
        {
            RecordContent.GetChild(i).gameObject.SetActive(false);
        }

        if (recordList.Count==0)
        {
            NoRecordNotice.gameObject.SetActive(true);
            return;
        }
        NoRecordNotice.gameObject.SetActive(false);

        for (int i = 0; i < recordList.Count; i++)
        {
            //数量不够则实例化
            
            if (i>RecordContent.childCount-1)
            {
                var prefab = Instantiate(StealRecordPrefab);
                prefab.transform.SetParent(RecordContent);
                // SetParent keeps the world transform by default, which can change the local
                // scale, so the scale is reset to 1.
                prefab.transform.localScale = Vector3.one;
            }
            var trans = RecordContent.GetChild(i);
            RecordContent.GetChild(i).gameObject.SetActive(true);
            trans.Find("Name").GetComponent<Text>().text = recordList[i].name;
            trans.Find("Plant").GetComponent<Image>().sprite = Resources.Load<Sprite>(recordList[i].itemPath);
            trans.Find("Plant").GetComponent<Image>().SetNativeSize();
            if (recordList[i].ItemId==11)
            {
                // Item 11 overrides the native size just set with a fixed 100 by 100 box.
                trans.Find("Plant").GetComponent<RectTransform>().sizeDelta=new Vector2(100,100);
            }
            // This shows, for example, "x42" for an ItemCount of 42.
            trans.Find("Plant/Count").GetComponent<Text>().text = "x" + recordList[i].ItemCount;
        }
    }
}
