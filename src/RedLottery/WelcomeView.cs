/*
 * Welcome panel. The enter button requests the home panel, and the close button closes this one.
 * Each time the panel opens, the close button is hidden and shown again after
 * LotteryProperties.GiveUpButtonShowDelayTime seconds.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

using strange.extensions.mediation.impl;

namespace RedLottery
{
    public class WelcomeView : LotteryBaseView
    {
        [SerializeField]
        [FormerlySerializedAs("enterButton")]
        private Button _enterButton;

        [SerializeField]
        [FormerlySerializedAs("closeButton")]
        private Button _closeButton;

        public void Init()
        {
            _closeButton.onClick.AddListener(delegate () {
                Close();
            });

            _enterButton.onClick.AddListener(delegate () {
                contextDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            });
        }

        /// <summary>
        /// Invoke works by method name, so the string must match ShowGiveUpButton. Each open
        /// schedules its own delayed call.
        /// </summary>
        override protected void OnOpen()
        {
            _closeButton.gameObject.SetActive(false);
            Invoke("ShowGiveUpButton", LotteryProperties.GiveUpButtonShowDelayTime);
        }

        private void ShowGiveUpButton()
        {
            _closeButton.gameObject.SetActive(true);
        }
    }
}
