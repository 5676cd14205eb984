/*
 * Base for the info panel mediators, giving each the injected rewarded-ad service.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TinyFarmInfoPanelBaseMediator : EventMediator
{
    /// <summary>
    /// 广告服务
    /// </summary>
    [Inject]
    public AdsServiceLike adsService { get; set; }
}
