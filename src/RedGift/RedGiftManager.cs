/*
 * Holds the client state of the red gift feature and turns dispatcher events into server messages.
 * Initialize, run after injection, routes request events such as AcceptReq or GiveUpReq to
 * handlers that call the message sender. Server replies come back as further events that fill the
 * account, bag, quest-state and option fields. OnTick, when called repeatedly, runs the periodic
 * sign-in check, keep-alive, fly-gift check and option refresh, each timed against Time.time.
 * Option lookups through the GetValue family read the last option map received.
 */
using System;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using System.Collections.Generic;
using Zalrevik;

namespace RedGift
{
    public class RedGiftManager : IGpvOptionManager
    {

        /// <summary>
        /// Tracks a fly-gift check. CheckQuestAndShowReq sets READY, and a quest state that then
        /// arrives moves it to OK and shows the fly gift with true. IDLE lets PreShowAccept defer
        /// to the listener.
        /// </summary>
        public enum CheckShow
        {
            IDLE, READY, OK
        }

        // 处理检查登录请求
        private float checkSignInPeriod = 15;

        /// <summary>
        /// Starting at -13 instead of 0 makes the first sign-in check fire once Time.time reaches
        /// 2, because OnTick needs Time.time minus this value to reach the 15 second period.
        /// </summary>
        private float _lastCheckSignInTime = -13;

        // 处理发送心跳请求
        private float keepAlivePeriod = 60;

        /// <summary>
        /// In the same way, the first keep-alive goes out at Time.time 5, since 5 minus -55 equals
        /// the 60 second period.
        /// </summary>
        private float _lastKeepAliveTime = -55;

        // 处理检查领取状态请求
        private float checkRedStatePeriod = 10;

        /// <summary>
        /// Unlike the two fields above, this is an absolute time. CheckRedGift sends nothing before
        /// Time.time 15, and after that it moves this value 10 seconds ahead on each send.
        /// </summary>
        private float _checkRedStateReadyTime = 15;

        // 处理检查领取悬浮图标
        private float checkFlyRedStatePeriod = 20;

        // 处理定时拉取后台的GPV
        private float gpvGameOptionsPeriod = 60;

        /// <summary>
        /// This starts at 0, so OnTick's fly check can first run at Time.time 20. Storing Time.time
        /// + 100 here delays the next check by 120 seconds, because OnTick still adds the 20 second
        /// period.
        /// </summary>
        private float _checkFlyRedStateReadyTime;
        /// <summary>
        /// Absolute time of the next option refresh. At 0, the first refresh happens on the first
        /// tick after sign-in.
        /// </summary>
        private float _gpvGameOptionsReadyTime;

        private IDictionary<string, PsSocialUserConnection> _socialUserConnections =
            new Dictionary<string, PsSocialUserConnection>();

        /// <summary>
        /// Holds one quest state per redPacketType. A newer state overwrites the older one, and
        /// opening or giving up removes the entry so that its token is sent only once.
        /// </summary>
        private IDictionary<int, ScRedGiftQuestState> _questStates = new Dictionary<int, ScRedGiftQuestState>();
        private Action<PsRedGiftBag> _bagCallback;
        private ScAccountSignInSocial _account;
        private PsRedGiftBag _bag;
        private ScRedGiftExchangeHistory _exchangeHistory;
        private RedGiftManager.CheckShow _checkShow;
        private IDictionary<string, PsGpvGameOption> _gpvOptionMap;
        private IDictionary<string, string> _gpvOptionProperties;
        private RedGiftListenerLike _redGiftListener; // 业务监听器，这个需要传入需要显示的UI

        //待领取功能，是等待指定时限后才可触发飞入劵领取功能,所以当领取劵飞入领取后，玩法可触发的时间限制检查
        private bool waitToTakeRedGiftLockState = false;

        //类型分类 0 娃娃机，1彩签，压岁钱为2
        public int RedType = 0;
        /// <summary>
        /// 用于判断是否弹出过挽留弹窗
        /// </summary>
        public static int giveupTimes = 1;
        
        /// <summary>
        /// Time.time at which StartWaitToTakeRedGiftLockOn set the lock. CheckRedGift adds
        /// WaitToTakeRedGift_Time to this value to find when the lock ends.
        /// </summary>
        private float waitToTakeRedGiftLock_TimeLimit; //从上次打开窗口为起始时间

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject] public Ball2kMessageSender messageSender { get; set; }

        [Inject] public RedGiftProperties redGiftProperties { get; set; }

        [Inject] public SdkManager sdkManager { get; set; }

        public IDictionary<string, string> gpvOptionProperties
        {
            get { return _gpvOptionProperties; }
        }

        /// <summary>
        /// Returns 0 both for an empty bag and when no bag info has been received yet, so callers
        /// cannot tell these two cases apart.
        /// </summary>
        public double balance
        {
            get
            {
                if (_bag != null)
                {
                    return _bag.balance;
                }
                else
                {
                    return 0;
                }
            }
        }

        public RedGiftListenerLike redGiftListener
        {
            get { return _redGiftListener; }
            set { _redGiftListener = value; }
        }

        /// <summary>
        /// Registers every handler on the shared context dispatcher. If this does not run after
        /// injection, none of the request or response events reach this manager.
        /// </summary>
        [PostConstruct]
        public void Initialize()
        {
            dispatcher.AddListener(RedGiftEvents.BagInfoReq, OnBagInfoReq);
            dispatcher.AddListener(RedGiftEvents.CheckQuestStateReq, OnCheckQuestStateReq);
            dispatcher.AddListener(RedGiftEvents.CheckQuestAndShowReq, OnCheckQuestAndShowReq);
            dispatcher.AddListener(RedGiftEvents.AcceptReq, OnAcceptReq);
            dispatcher.AddListener(RedGiftEvents.GiveUpReq, OnGiveUpReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeGemOnlyAmountReq, OnExchangeGemOnlyAmountReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeHistoryReq, OnExchangeHistoryReq);
            dispatcher.AddListener(RedGiftEvents.ExchangeGemReq, OnExchangeGemReq);
            dispatcher.AddListener(RedGiftEvents.SocialConnectReq, OnSocialConnectReq);
            dispatcher.AddListener(RedGiftEvents.SignInSuccess, OnSignInSuccess);
            dispatcher.AddListener(RedGiftEvents.SocialConnectResult, OnSocialConnectResult);
            dispatcher.AddListener(RedGiftEvents.SocialUserConnections, OnSocialUserConnections);
            dispatcher.AddListener(RedGiftEvents.BagInfo, OnBagInfo);
            dispatcher.AddListener(RedGiftEvents.QuestState, OnQuestState);
            dispatcher.AddListener(RedGiftEvents.ExchangeHistory, OnExchangeHistory);
            dispatcher.AddListener(RedGiftEvents.GpvGameOptions, OnGpvGameOptions);

            dispatcher.AddListener(RedGiftEvents.HideFlyGift, OnHideFlyGift); //在挽留时隐藏悬浮红包 需求20900
            dispatcher.AddListener(RedGiftEvents.CheckLotteryShowEvent, CheckLotteryShow); //滚球有礼是否开启挽留

            dispatcher.AddListener(RedGiftEvents.OnCloseRewardedView, OnCloseRewardedViewReq);//关闭弹窗进行一次领取检测

            dispatcher.AddListener(RedGiftEvents.WaitToTake_StartLock, StartWaitToTakeRedGiftLockOn); // 等待领取功能有领取动作，则开启封禁时限，在时限过后才能触发检查功能，以免弹出领奖劵过快
        }

        private void OnExchangeGemReq(IEvent payload)
        {
            // The payload must already be a CsRedGiftExchange; a payload of another type throws an
            // InvalidCastException.
            messageSender.SendMessage((CsRedGiftExchange) payload.data);
        }

        private void OnBagInfoReq()
        {
            GetBag();
        }

        private void OnCheckQuestStateReq()
        {
            if (isShowGift)//如果游戏或关卡不支持领取功能则不请求
            {
                // CheckShow is reset to IDLE only when a query was actually sent. A throttled or
                // locked call leaves a pending READY state untouched.
                if (CheckRedGift())
                    _checkShow = RedGiftManager.CheckShow.IDLE;
            }
        }

        private void OnCheckQuestAndShowReq()
        {
            if (isOpenFlyRed)
            {
                CheckQuestAndShowReq();
            }
        }

        private void CheckQuestAndShowReq()
        {
            _checkShow = RedGiftManager.CheckShow.READY;
            CheckRedGift();
        }

        private void OnAcceptReq()
        {
            // With a zero balance the reward is opened at once. Otherwise the listener is asked
            // first and AfterAccept runs only when it calls back; with no listener, nothing is
            // opened.
            if (balance == 0)
            {
                AfterAccept();
            }
            else
            {
                if (_redGiftListener != null)
                {
                    _redGiftListener.OnAcceptQuest(AfterAccept);
                }
            }
        }

        private void OnGiveUpReq()
        {
            int giveUpRedType = 1;
             //待领取功能是否打开,如果打开则触发待领取功能开关动作
            if (isWaitToTakeRedGift)
            {
                // Restarting the fly-check timer from now keeps OnTick from checking again for 20
                // seconds.
                _checkFlyRedStateReadyTime = Time.time;
                dispatcher.Dispatch(RedGiftEvents.WaitToTake_RedGiftDG);
                return;
            }
            if (_questStates.ContainsKey(giveUpRedType))
            {
                var state = _questStates[giveUpRedType];
                _questStates.Remove(giveUpRedType);

                // This is the same open-reward call as OpenRedGift, but with 1 as the second
                // argument instead of 0. The entry was removed just before, so a repeated give-up
                // sends nothing.
                messageSender.CsRedGiftOpenReward(state.redPacketToken, 1);

                _checkFlyRedStateReadyTime = Time.time;
            }
        }

        /// <summary>
        /// 关闭领奖弹窗，从当前时间重新开始悬浮图标的检查计时
        /// </summary>
        private void OnCloseRewardedViewReq()
        {
            _checkFlyRedStateReadyTime = Time.time;
        }

        private void AfterAccept()
        {
            OpenRedGift();
        }

        private void OnExchangeHistoryReq()
        {
            messageSender.CsRedGiftExchangeHistory();
        }

        private void OnExchangeGemOnlyAmountReq(IEvent payload)
        {
            // The payload is unboxed as a double, so an int or float payload throws an
            // InvalidCastException.
            var data = (double) payload.data;
            if (balance < data)
            {
                // The request is refused locally when the amount exceeds the cached balance. With
                // no bag loaded the balance is 0, so any positive amount is refused.
                dispatcher.Dispatch(RedGiftEvents.Notice, R.strings.balance_not_enough);
                return;
            }

            var req = new CsRedGiftExchange();
            req.amount = data;
            messageSender.SendMessage(req);
        }

        private void OnSocialConnectReq(IEvent payload)
        {
            messageSender.SendMessage((CsAccountConnectSocial) payload.data);
        }

        public bool IsSignInNotice()
        {
            var ok = IsSignIn();
            if (!ok)
            {
                dispatcher.Dispatch(RedGiftEvents.Notice, R.strings.account_not_sign_in);
            }

            return ok;
        }

        public bool IsSignIn()
        {
            return _account != null;
        }

        public System.Object GetUserId()
        {
            return _account == null ? null : _account.userId;
        }

        public bool PreShowAccept(ScRedGiftQuestState state)
        {
            // Outside IDLE, while a fly-gift check is pending or shown, the accept popup is held
            // back. In IDLE the listener decides, and with no listener the popup is allowed.
            if (_checkShow == CheckShow.IDLE)
            {
                if (_redGiftListener != null)
                {
                    return _redGiftListener.PreShowAccept(state);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// 仅请求背包信息
        /// </summary>
        public void GetBag() // 仅请求背包信息
        {
            messageSender.CsRedGiftBag();
        }

        private void GetSocialConnections()
        {
            messageSender.CsAccountGetSocialConnections();
        }

        private void OnSignInSuccess(IEvent payload)
        {
            // The stored account also gates CheckGpvGameOptions, so the periodic option refresh
            // starts only after this point.
            _account = (ScAccountSignInSocial) payload.data;
            // 登录成功后，立刻发送请求背包的消息
            GetBag();
            // 登陆成功后，立刻发送请求社交网络查询
            GetSocialConnections();
        }

        private void OnSocialUserConnections(IEvent payload)
        {
            var data = (ScAccountGetSocialConnections) payload.data;
            if (data != null && data.connections != null)
            {
                // The cache is rebuilt only when the response carries a list. A null response
                // keeps the previous connections, and the lookup below still runs on them.
                _socialUserConnections.Clear();
                foreach (var connection in data.connections)
                {
                    _socialUserConnections[connection.providerId] = connection;
                }
            }

            if (_socialUserConnections.ContainsKey("7"))
            {
                var connection = _socialUserConnections["7"];
                dispatcher.Dispatch(RedGiftEvents.SocialUserConnectionInfo, connection);
            }
        }

        private void OnSocialConnectResult(IEvent payload)
        {
            var response = (ScAccountConnectSocial) payload.data;
            // Only resultCode 0 fetches the connections again. That fetch in turn dispatches
            // SocialUserConnectionInfo when provider "7" is present.
            if (response.resultCode == 0)
            {
                GetSocialConnections();
            }
        }

        private void OnBagInfo(IEvent payload)
        {
            _bag = (PsRedGiftBag) payload.data;
        }

        /// <summary>
        /// 经过是否启用悬浮图标、检测正确两级判断后：
        /// 立刻飞入20100游戏的领奖劵挽留弹窗
        /// </summary>
        /// <param name="e"></param>
        private void OnQuestState(IEvent e)
        {
            var state = (ScRedGiftQuestState) e.data;
            // States without a token are dropped, so only openable quests are stored.
            if (state.redPacketToken != null)
            {
                _questStates[state.redPacketType] = state;
                // 领取悬浮图标优先
                if (isOpenFlyRed)
                {
                    // Only the first state after CheckQuestAndShowReq shows with true and moves
                    // the state to OK. Later states, or states arriving while not READY, dispatch
                    // false.
                    if (_checkShow == RedGiftManager.CheckShow.READY)
                    {
                        _checkShow = RedGiftManager.CheckShow.OK;
                        dispatcher.Dispatch(RedGiftEvents.ShowFlyGift, true);
                    }
                    else
                    {
                        dispatcher.Dispatch(RedGiftEvents.ShowFlyGift, false);
                    }
                }
            }
        }

        private void OnExchangeHistory(IEvent e)
        {
            _exchangeHistory = (ScRedGiftExchangeHistory) e.data;
        }

        private void OnGpvGameOptions(IEvent e)
        {
            var data = (ScSystemGetGpvGameOptions) e.data;
            // Both maps come from the same items keyed by optionId. The full options serve
            // GetValue lookups, and the value1-only map goes to listeners of
            // GpvGameOptionsProperties.
            _gpvOptionMap = CollectionUtils.ToMap(data.items, delegate(PsGpvGameOption input) { return input.optionId; },
                delegate(PsGpvGameOption input) { return input; });
            IDictionary<string, string> gpvOptionProperties = CollectionUtils.ToMap(data.items, delegate(PsGpvGameOption input) { return input.optionId; },
                delegate(PsGpvGameOption input) { return input.value1; });
            _gpvOptionProperties = gpvOptionProperties;
            dispatcher.Dispatch(RedGiftEvents.GpvGameOptionsProperties, gpvOptionProperties);
        }

        public bool CheckRedGift()
        {
            if (isWaitToTakeRedGift)//检测待领取功能是否打开,当只是开启但没有触发时才需要检查
            {
                if (waitToTakeRedGiftLockState)
                {
                    // Example: a lock started at Time.time 100 with a 30 second wait gives detal
                    // -10 at time 120, so the check is refused. At time 130 detal is 0, which
                    // clears the lock.
                    float detal = Time.time - (waitToTakeRedGiftLock_TimeLimit + WaitToTakeRedGift_Time);
                    if (detal >= 0)
                    {
                        waitToTakeRedGiftLockState = false;
                    }
                    else
                    {
                        Debug.LogWarningFormat("此时待领取功能时间等待尚未结束,当前剩余时间为--{0}", -detal);
                        return false;
                    }
                }
            }

            // Throttle example: a send at 16 sets the next ready time to 26, and calls before 26
            // return false without sending.
            if (Time.time >= _checkRedStateReadyTime)
            {
                //每10秒检查一次是否有领取活动
                _checkRedStateReadyTime = Time.time + checkRedStatePeriod;

                messageSender.CsRedGiftQuestState(1, 0);
                return true;
            }

            return false;
        }

        public void OpenRedGift(int packetType = 1)
        {
            // A missing type means there is nothing to open, so repeated accepts after the first
            // are ignored.
            if (_questStates.ContainsKey(packetType))
            {
                var state = _questStates[packetType];
                _questStates.Remove(packetType);
                messageSender.CsRedGiftOpenReward(state.redPacketToken, 0);
                // Reports the current RedType. OnHideFlyGift sets it to 1; otherwise it holds its
                // initial 0 or whatever other code assigned to this public field.
                sdkManager.RedGiftReport(RedType);
            }
        }

        public void ExchangeGem(int amount)
        {
            var req = new CsRedGiftExchange();
            req.amount = amount;
            messageSender.SendMessage(req);
        }

        public string GetValue(string name)
        {
            // A first lookup with no options loaded only sends the request and still returns null.
            // The value becomes available once OnGpvGameOptions stores the reply.
            this.RequestGpvOptionsIfNull();
            PsGpvGameOption psGpvGameOption = this.getLocalGpvOptionItem(name);
            if (psGpvGameOption != null)
            {
                return psGpvGameOption.value1;
            }
            return null;
        }

        public T GetValue<T>(string name)
        {
            // Conversion goes through ConvertUtils.SafeConvertTo, whose handling of a null value
            // decides the result for missing options.
            return ConvertUtils.SafeConvertTo<T>(this.GetValue(name));
        }

        public string[] GetValues(string name)
        {
            // Unlike GetValue, this does not request options when none are loaded; it returns null
            // until they arrive.
            PsGpvGameOption psGpvGameOption = this.getLocalGpvOptionItem(name);
            string[] result;
            if (psGpvGameOption != null)
            {
                result = new string[]
                {
                    psGpvGameOption.value1,
                    psGpvGameOption.value2
                };
            }
            else
            {
                result = null;
            }
            return result;
        }

        public T[] GetValues<T>(string name)
        {
            PsGpvGameOption psGpvGameOption = this.getLocalGpvOptionItem(name);
            T[] result;
            if (psGpvGameOption != null)
            {
                result = new T[]
                {
                    ConvertUtils.SafeConvertTo<T>(psGpvGameOption.value1),
                    ConvertUtils.SafeConvertTo<T>(psGpvGameOption.value2)
                };
            }
            else
            {
                result = null;
            }
            return result;
        }

        private PsGpvGameOption getLocalGpvOptionItem(string name)
        {
            if (this._gpvOptionMap != null && this._gpvOptionMap.ContainsKey(name))
            {
                return this._gpvOptionMap[name];
            }
            return null;
        }

        private void RequestGpvOptionsIfNull()
        {
            if (this._gpvOptionMap == null)
            {
                this.RequestGpvOptions();
            }
        }

        private void RequestGpvOptions()
        {
            CsSystemGetGpvGameOptions csSystemGetGpvGameOptions = new CsSystemGetGpvGameOptions();
            // The request is built from RedGiftProperties, so its gameId, platform and version
            // fields hold whatever that object contains at call time.
            csSystemGetGpvGameOptions.gameId = this.redGiftProperties.gpvOptionGameId;
            csSystemGetGpvGameOptions.runtimePlatform = this.redGiftProperties.runtimePlatform;
            csSystemGetGpvGameOptions.versionName = this.redGiftProperties.versionName;
            this.messageSender.SendMessage(csSystemGetGpvGameOptions);
        }

        public void DoKeepAlive()
        {
            this._lastKeepAliveTime = Time.time;
            // The keep-alive timer is reset before sending, so an explicit call also postpones the
            // next periodic keep-alive by 60 seconds.
            this.messageSender.CsSystemKeepAlive(DateUtils.CurrentTimeMillis().ToString(), "100");
        }

        private void CheckGpvGameOptions()
        {
            // A refresh needs both the ready time and a signed-in account. Without an account the
            // ready time is not advanced, so the refresh fires on the first tick after sign-in.
            if (UnityEngine.Time.time >= this._gpvGameOptionsReadyTime && this._account != null)
            {
                this._gpvGameOptionsReadyTime = UnityEngine.Time.time + this.gpvGameOptionsPeriod;
                this.RequestGpvOptions();
            }
        }

        private void OnHideFlyGift(IEvent e)
        {
            // Cancels any pending show and blocks OnTick's fly check for 120 seconds (100 plus the
            // 20 second period). It then marks RedType as 1 before asking for the quest state to
            // be shown.
            this._checkShow = RedGiftManager.CheckShow.IDLE;
            this._checkFlyRedStateReadyTime = UnityEngine.Time.time + 100f;
            RedType = 1;
            dispatcher.Dispatch(RedGiftEvents.ShowQuestState);
        }

        public void OnTick()
        {
            if (UnityEngine.Time.time - this._lastCheckSignInTime >= this.checkSignInPeriod)
            {
                this._lastCheckSignInTime = UnityEngine.Time.time;
                // The anonymous sign-in is sent only when no access token is held, and at most
                // once every 15 seconds.
                if (string.IsNullOrWhiteSpace(AccessTokenHolder.accessToken))
                {
                    this.messageSender.CsAccountSignInSocial(null, null);
                }
            }

            if (UnityEngine.Time.time - this._lastKeepAliveTime >= this.keepAlivePeriod)
            {
                this.DoKeepAlive();
            }

            if (UnityEngine.Time.time - this._checkFlyRedStateReadyTime >= this.checkFlyRedStatePeriod &&
                this.isOpenFlyRed)
            {
                this.CheckQuestAndShowReq();
                // Setting the ready time 100 seconds ahead makes the next periodic fly check wait
                // 120 seconds, unless another handler resets it sooner.
                this._checkFlyRedStateReadyTime = UnityEngine.Time.time + 100f;
            }

            this.CheckGpvGameOptions();
        }

        /// <summary>
        /// 判断飞入20100红包活动是否打开
        /// </summary>
        private bool isOpenFlyRed
        {
            get { return false; }
        }

        /// <summary>
        /// 是否游戏和关卡都支持领取功能
        /// </summary>
        public bool isShowGift
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 待领取功能状态
        /// </summary>
        public bool isWaitToTakeRedGift
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 待领取功能触发后的时间等待限制
        /// </summary>
        public float WaitToTakeRedGift_Time
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 启动等待，限制下一次检查领取功能的时间
        /// </summary>
        public void StartWaitToTakeRedGiftLockOn()
        {
            // Does nothing when wait-to-take is off, so the lock is not set in that case.
            if (!isWaitToTakeRedGift) return;

            waitToTakeRedGiftLockState = true;
            this.waitToTakeRedGiftLock_TimeLimit = UnityEngine.Time.time;
        }

        /// <summary>
        /// 启动是否弹出Lottery
        /// </summary>
        public void CheckLotteryShow(IEvent e)
        {
           
        }

    }
}
