/*
 * Displays order records in a reusable pool of row objects, or a no-record marker when the list is
 * empty. ShowPanel hides the list and dispatches GetRecord, and InitPanel fills the rows and shows
 * the list again. Closing through HidePanel dispatches ShowOrderFormPanel, which leads back to the
 * order-form panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrderFormRecordPanelView : TinyFarmInfoPanelBaseView
{
    #region Event
    public const string ShowOrderFormPanel      = "OrderFormRecordPanelView_ShowOrderFormPanel";
    public const string GetRecord               = "OrderFormRecordPanelView_GetRecord";
    #endregion

    public Transform Content;
    public GameObject NoRecord;
    public GameObject RecordPrefab;

    #region 基础函数
    public override void HidePanel()
    {
        gameObject.SetActive(false);
        // Clears the static active-view slot before asking for the order-form panel to open.
        TinyFarmInfoPanelController.totalActiveView = null;

        dispatcher.Dispatch(ShowOrderFormPanel);
    }

    public void ShowPanel()
    {
        base.Show(false);
        Content.gameObject.SetActive(false);
        dispatcher.Dispatch(GetRecord);
    }
    #endregion


    public void InitPanel(List<OrderReocrdCalss> recordList)
    {
        // With no records, the early return leaves Content as ShowPanel left it, inactive, and
        // leaves row scales untouched.
        if (recordList.Count == 0)
        {
            NoRecord.SetActive(true);
            return;
        }

        //1. 创建 --- 隐藏列表
        for (int i = 0; i < Content.childCount; i++)
        {
            Content.GetChild(i).localScale = Vector3.zero;
        }

        for (int i = 0; i < recordList.Count; i++)
        {

            // A new row is created only when index i has no child yet; its scale is set in the
            // next step, together with every reused row.
            if (i > Content.childCount - 1)
            {
                var obj = Instantiate(RecordPrefab);
                obj.transform.SetParent(Content);
                obj.gameObject.SetActive(true);
            }


            Content.GetChild(i).localScale = Vector3.one;
            Transform bg = Content.GetChild(i).Find("BG");

            // 1. 名字
            bg.Find("Info").GetComponent<Text>().text = recordList[i].orderName;
            bg.Find("Time").GetComponent<Text>().text = recordList[i].time;
            bg.Find("Reward").GetComponent<Text>().text = recordList[i].reward.ToString() + "元";
            bg.Find("Result").GetComponent<Text>().text = recordList[i].state;
        }

        
        Content.gameObject.SetActive(true);
        NoRecord.SetActive(false);
    }
    void Update()
    {


    }


}
