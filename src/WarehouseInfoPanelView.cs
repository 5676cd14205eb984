/*
 * Warehouse panel that hides its list and requests bag contents when shown. It then fills the list
 * by reusing existing children in order, creating new ones from the prefab only when they run out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WarehouseInfoPanelView : TinyFarmInfoPanelBaseView
{
    public const string GetBagEvent = "WarehouseInfoPanelView_GetBagEvent";

    public Transform ItemList;

    public GameObject ItemPrefab;

    public void ShowPanel()
    {
        // Does nothing while playerManager is null, so no request is sent.
        if (this.playerManager == null)
            return;
        base.Show(false);
        // The list stays hidden until FreshWareHouseItemList fills it.
        ItemList.gameObject.SetActive(false);

        dispatcher.Dispatch(GetBagEvent);
    }

    public void FreshWareHouseItemList(List<WareHouseItem> allItem)
    {
        // Hiding every child first leaves slots beyond this list's length inactive after a longer
        // earlier list.
        HideAllPrefab();
        int childTransformNum = 0;
        for (int i = 0; i < allItem.Count; i++)
        {
            // Items with a count of zero or less take no slot; e.g. counts 3, 0, 5 fill children 0
            // and 1.
            if (allItem[i].count > 0)
            {
                // A prefab instance is appended only once the slot index reaches childCount, so
                // the new child sits at that index.
                if (childTransformNum > ItemList.childCount - 1)
                {
                    Instantiate(ItemPrefab).transform.SetParent(ItemList.transform);
                }
                ItemList.GetChild(childTransformNum).Find("Count").GetComponent<Text>().text = allItem[i].count.ToString();
                ItemList.GetChild(childTransformNum).GetComponent<Image>().sprite =  Resources.Load<Sprite>(allItem[i].spritePath);
                ItemList.GetChild(childTransformNum).GetComponent<Image>().SetNativeSize();
                ItemList.GetChild(childTransformNum).gameObject.SetActive(true);
                childTransformNum++;
            }
        }
        ItemList.gameObject.SetActive(true);
    }

    private void HideAllPrefab()
    {
        for (int i = 0; i < ItemList.childCount; i++)
        {
            ItemList.GetChild(i).gameObject.SetActive(false);
        }
    }

}
