/*
 * Shows a list of orders, each row with a tag sprite, a state label, a name, a progress bar and a
 * reward, and holds an address form. ShowPanel hides the list and dispatches GetOrderProgress.
 * InitOrderPanel then reuses or creates rows, fills them and shows the list again. The Init button
 * listeners only dispatch view events for panel switching, except the confirm button, which runs
 * local length checks on the address fields.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class OrderFormInfoPanelView : TinyFarmInfoPanelBaseView
{
    #region Events

    public const string GetOrderProgress = "OrderFormInfoPanelView_GetOrderProgress";
    public const string TakeReward       = "OrderFormInfoPanelView_TakeReward";

    public const string ShowRecordPanelEvent   = "OrderFormInfoPanelView_ShowRecordPanelEvent";
    public const string ShowAddressPanelEvent  = "OrderFormInfoPanelView_ShowAddressPanelEvent";
    public const string ShowOrderPanelEvent    = "OrderFormInfoPanelView_ShowOrderPanelEvent";

    #endregion

    public Sprite keshoumaiSprite;
    public Sprite buzuSprite;
    public Sprite yiwanchengSprite;

    public Sprite xinrenSprite;
    public Sprite chujiSprite;
    public Sprite zhongjiSprite;
    public Sprite gaojiSprite;


    public Button RecordBtn;
    public Button AddressBtn;

    public Text Info;

    public Transform Content;
    public GameObject GoodsPrefab;

    /// <summary>
    /// Set to Content's child count after drawing, so it counts hidden pooled rows too; e.g. 5 rows
    /// and 3 orders leave it at 5.
    /// </summary>
    private int OrderCount;
    // 信息面
    public InputField Name;
    public InputField PhoneNumber;
    public InputField Address;

    public Button QuitAddress;
    public Button ConfirmAddress;

    public GameObject OrderPanel;
    public GameObject AddressPanel;


    #region 基础函数
    public override void Init()
    {
        base.Init();

        // Listeners are added and never removed, so calling Init twice makes each click dispatch
        // twice.
        RecordBtn.onClick.AddListener(()=> {
            dispatcher.Dispatch(ShowRecordPanelEvent);
        });
        AddressBtn.onClick.AddListener(()=> {
            dispatcher.Dispatch(ShowAddressPanelEvent);
        });
        QuitAddress.onClick.AddListener(() => {
            dispatcher.Dispatch(ShowOrderPanelEvent);
        });
        ConfirmAddress.onClick.AddListener(UploadAddress);
           
    }
    public  void ShowPanel()
    {
        // Content stays inactive until InitOrderPanel reactivates it.
        base.Show(false);
        Content.gameObject.SetActive(false);
        this.dispatcher.Dispatch(GetOrderProgress);
    }
    #endregion


    #region 绘制UI
    public void InitOrderPanel(List<OrderFormClass> allOrder)
    {
        // 隐藏所有
        for (int i = 0; i < Content.childCount; i++)
        {
            // Rows are hidden by zero scale rather than destroyed, so they can be reused; any row
            // past the new order count stays hidden.
            Content.GetChild(i).localScale = Vector3.zero;
        }

        for (int i = 0; i < allOrder.Count; i++)
        {
            // A row is created only when index i has no child yet; e.g. 2 rows and 4 orders create
            // rows for i = 2 and 3.
            if (i > Content.childCount - 1)
            {
                var obj = Instantiate(GoodsPrefab);
                obj.transform.SetParent(Content);
                obj.transform.SetAsLastSibling();
                obj.transform.localScale = Vector3.one;
                obj.gameObject.SetActive(true);
            }

            // 订单格式化
            DrawOnOrder(Content.GetChild(i), allOrder[i]);
            Content.GetChild(i).localScale = Vector3.one;
        }
        OrderCount = Content.childCount;
        Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each part is found by path under the row's BG child; a missing path makes Find return null,
    /// and the next call on it throws.
    /// </summary>
    private void DrawOnOrder(Transform par, OrderFormClass order)
    {
        // ==> 格式化 大框属性 
        Transform Bg = par.Find("BG");

        // 1 类型---写死 持久
        SetTagSprite(Bg.Find("Tag").GetComponent<Image>(), order.tag);

        // 2 状态
        SetState(Bg.Find("SellBtn").GetComponent<Image>(), order);

        // 3 名称
        Bg.Find("Name").GetComponent<Text>().text = order.name;

        // 4 进度条
        Bg.Find("Slider/Progress").GetComponent<Text>().text = string.Format("{0}/{1}", order.totalCount, order.requireCount);
        // Casting both counts to float avoids integer division; e.g. 3 of 10 fills 0.3, where int
        // division would give 0.
        Bg.Find("Slider/SliderBar").GetComponent<Image>().fillAmount = (float)order.totalCount / (float) order.requireCount;

        // 5 奖励
        Bg.Find("SellBtn/Reward").GetComponent<Text>().text =  order.rewardCount.ToString() + "元";
    }

    /// <summary>
    /// An unlisted tag leaves the current sprite in place, which on a reused row is the previous
    /// order's sprite.
    /// </summary>
    private void SetTagSprite(Image image, OrderFormClass.OrderTag tag)
    {
        switch (tag)
        {
            case OrderFormClass.OrderTag.chuji:  image.sprite = chujiSprite; break;
            case OrderFormClass.OrderTag.zhongji:  image.sprite = zhongjiSprite; break;
            case OrderFormClass.OrderTag.gaoji:  image.sprite = gaojiSprite; break;

            case OrderFormClass.OrderTag.xinren: image.sprite = xinrenSprite; break;
            default: break;
        }
    }

    /// <summary>
    /// Only the text of the SellBtn/State child changes, reached through the Image; an unlisted
    /// state leaves the old text.
    /// </summary>
    private void SetState(Image image, OrderFormClass  order)
    {
        switch (order.state)
        {
            case OrderFormClass.OrderState.buzu: 
                image.transform.Find("State").GetComponent<Text>().text = "不 足"; break;

            case OrderFormClass.OrderState.keshoumai:
                image.transform.Find("State").GetComponent<Text>().text = "售 卖"; break;

            case OrderFormClass.OrderState.yiwancheng:
                image.transform.Find("State").GetComponent<Text>().text = "- -";   break;

            default: break;
        }
    }

    #endregion



    #region 地址

    /// <summary>
    /// The first failed check logs a warning and returns. The limits are name 1 to 10 characters,
    /// address at least 5 and phone 5 to 11, so a 12-character phone stops here.
    /// </summary>
    private void UploadAddress()
    {
        // 本地验证
        if (Name.text.Length < 1 || Name.text.Length > 10)
        {
            Debug.LogWarning("输入名字长度不符合规范");
            return;
        }
        if (Address.text.Length < 5)
        {
            Debug.LogWarning("输入地址长度不符合规范");
            return;
        }
        if (PhoneNumber.text.Length < 5 || PhoneNumber.text.Length > 11)
        {
            Debug.LogWarning("输入电话长度不符合规范");
            return;
        }

        Debug.Log("发送当前用户收获信息---同时本地保存一份");
    }
    

    #endregion
    void Update()
    {
      

    }


}
