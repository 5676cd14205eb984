/*
 * A booster quest list panel that reuses and grows its row objects. Opening it shrinks every
 * existing row to zero scale and asks for quests. InitPanel then restores rows to full scale and
 * fills them, and adds SingleQuest copies when there are more quests than rows. Rows past the
 * current quest count stay hidden at zero scale instead of being destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FertilizerInfoPanelView : CashOutUIBaseView
{
    public const string GetAllBoosterQuest = "FertilizerInfoPanelView_GetAllBoosterQuest";
    public Transform QuestList;
    public GameObject SingleQuest;
    public Sprite BtnState_DoRequest;
    public Sprite BtnState_Wait;
    public Sprite BtnState_TakeReward;

    int questCount = 0;

    public override void OpenPanel()
    {
        base.OpenPanel();

        for (int i = 0; i < QuestList.childCount; i++)
        {
            // Zero scale hides a row but keeps it as a child, so InitPanel can reuse it.
            QuestList.GetChild(i).localScale = Vector3.zero;
        }

        dispatcher.Dispatch(GetAllBoosterQuest);
    }

    public void InitPanel(List<BoosterClass> allQuest)
    {
        for (int i = 0; i < allQuest.Count; i++)
        {

            // A row is added only when i equals childCount, so GetChild(i) below finds it. With 3
            // rows and 5 quests, i=3 and i=4 each append one.
            if (i > QuestList.childCount - 1)
            {
                GameObject temp = Instantiate(SingleQuest);
                temp.gameObject.SetActive(true);
                // SetParent puts the copy last among the children, which is index i here.
                temp.transform.SetParent(QuestList);
            }

            // Each row must have a BG child holding QuestInfoFirst, QuestInfoSecond, QuestState
            // and Reward/Count.
            Transform singleQuestBG = QuestList.GetChild(i).Find("BG");
            QuestList.GetChild(i).localScale = Vector3.one;
            singleQuestBG.Find("QuestInfoFirst").GetComponent<Text>().text = allQuest[i].titleFirst;
            singleQuestBG.Find("QuestInfoSecond").GetComponent<Text>().text = allQuest[i].titleSecond;
            ChangeBtnState(singleQuestBG.Find("QuestState"), allQuest[i].state);
            singleQuestBG.Find("Reward/Count").GetComponent<Text>().text = allQuest[i].reward.count.ToString();
        }
        // This counts all rows, including hidden ones left from an earlier, longer list.
        questCount = QuestList.childCount;
    }

    void ChangeBtnState(Transform btn, int state)
    {
        // Any state other than -1, 0 or 1 leaves the button's text as it was.
        switch (state)
        {

            case -1:
                {
                    btn.GetChild(0).GetComponent<Text>().text = "去完成";
                    break;
                }
            case 0:
                {
                    btn.GetChild(0).GetComponent<Text>().text = "立即领取";
                    break;
                }
            case 1:
                {
                    btn.GetChild(0).GetComponent<Text>().text = "已完成";
                    break;
                }
        }
    }

    void Update()
    {

    }

}
