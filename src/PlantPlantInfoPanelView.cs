/*
 * Plant panel: ShowPanel fills in the crop image and coin cost from the given plot and keeps the
 * plot in mFarmland. The two buttons dispatch NormalProduceEvent or AdQuickProduceEvent with that
 * plot. PlantPlantInfoPanelMediator then either sends a coin plant request at once or plays a
 * rewarded ad first.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlantPlantInfoPanelView : TinyFarmInfoPanelBaseView
{

    public const string NormalProduceEvent = "PlantPlantInfoPanelView_NormalProduceEvent";
    public const string AdQuickProduceEvent = "PlantPlantInfoPanelView_AdQuickProduceEvent";

    #region 按钮组件
    /// <summary>
    /// 普通生产按钮
    /// </summary>
    public Button ProduceBtn;
    /// <summary>
    /// 看广告快速生产按钮
    /// </summary>
    public Button ADProduceBtn;
    #endregion

    [Inject]
    public FarmlandManager manager { get; set; }

    #region 作物信息
    /// <summary>
    /// 小作物图片
    /// </summary>
    public Image PlantInfoIamge;
    /// <summary>
    /// 消耗金额
    /// </summary>
    public Text CoinCost;
    #endregion

    public override void Init()
    {
        base.Init();

        ProduceBtn.onClick.AddListener(NormalProduceRequest);
        ADProduceBtn.onClick.AddListener(ADQuickProduceRequset);
    }

    public void ShowPanel(Farmland farmlandInfo)
    {
        mFarmland = farmlandInfo;
        // Resources.Load returns null for a bad path, and the as cast keeps it null, so the image
        // is left without a sprite.
        PlantInfoIamge.sprite = Resources.Load(mFarmland.plantImagePath, typeof(Sprite)) as Sprite;
        PlantInfoIamge.SetNativeSize();
        // The cost shown is the plot's own cost value, which the coin plant request spends.
        CoinCost.text = farmlandInfo.cost.ToString();
        Show(true);
    }
   
    /// <summary>
    /// 普通种植请求
    /// </summary>
    private void NormalProduceRequest()
    {
        // Both buttons guard against a click before ShowPanel; only a warning is logged and no
        // event is sent.
        if (mFarmland == null)
        {
            Debug.LogWarning("不存在想要种植的作物类");
            return;
        }
        dispatcher.Dispatch(NormalProduceEvent, mFarmland);
    }

    /// <summary>
    /// 广告快速种植请求
    /// </summary>
    private void ADQuickProduceRequset()
    {
        if (mFarmland == null)
        {
            Debug.LogWarning("不存在想要种植的作物类");
            return;
        }
        dispatcher.Dispatch(AdQuickProduceEvent, mFarmland);
    }
}
