using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Builds client requests for plot actions; each method sends exactly one message and waits for the
/// matching reply in FarmlandMessageHandler.
/// </summary>
public class FarmlandMessageSender : BasedMessageSender
{
    #region 注入接口/外部参数
    /// <summary>
    /// 通用消息分发类
    /// </summary>
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }    

    #endregion

    /// <summary>
    /// 广播给服务器 种植作物
    /// </summary>
    /// <param name="farmlandDefId">农地ID</param>
    /// <param name="priceType">价格类型</param>
    public void SendPlantPlantRequest(int farmlandDefId, int priceType)
    {
        SendMessage(new CsFarmlandPlant() { farmlandDefId = farmlandDefId, priceType = priceType });
    }

    /// <summary>
    /// 广播给服务器 解锁农地
    /// </summary>
    /// <param name="farmlandDefId">农地ID</param>
    public void SendUnlockPlantRequest(int farmlandDefId)
    {
        SendMessage(new CsFarmlandUnlock() { farmlandDefId = farmlandDefId });
    }

    /// <summary>
    /// 广播给服务器 单农地加速
    /// </summary>
    /// <param name="farmlandDefId">农地ID</param>
    /// <param name="priceType">价格类型</param>
    public void SendSinglePlantGrowingSpeedUpRequest(int farmlandDefId, int priceType)
    {
        SendMessage(new CsFarmlandSpeedUp() { farmlandDefId = farmlandDefId, priceType = priceType });
    }

    /// <summary>
    /// 广播给服务器 农地的收获请求
    /// </summary>
    /// <param name="farmlandDefId">农地ID</param>
    public void SendHarvestPlantRequest(int farmlandDefId)
    {
        SendMessage(new CsFarmlandHarvest() { farmlandDefId = farmlandDefId });
    }

    /// <summary>
    /// 广播给服务器 农地的治理请求
    /// </summary>
    /// <param name="farmlandDefId">农地ID</param>
    public void SendGovernPlantRequest(int farmlandDefId)
    {
        SendMessage(new CsFarmlandRepair() { farmlandDefId = farmlandDefId });
    }   

    /// <summary>
    /// 广播给服务器 全局加速
    /// </summary>
    public void GlobalSpeedUPRequset()
    {
        // Carries no plot id, since the speed-up applies to every plot.
        SendMessage(new CsFarmlandSpeedUpAll());
    }

    /// <summary>
    /// 刷新农地列表
    /// </summary>
    public void FarmlandFreshListInfoRequest()
    {
        SendMessage(new CsFarmlandGetList());
    }   
}
