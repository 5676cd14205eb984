/*
 * Base for panels that show the current user's id and a rotating notice of lottery winners. Init
 * starts a timer that every 5 seconds animates the notice out and then shows the next winner.
 * Assigning winningUsers restarts the rotation at the first entry and shows it at once. Winner ids
 * are shown masked in hex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

namespace RedLottery
{
    public abstract class NoticeBasedView : LotteryBaseView
    {
        [SerializeField]
        private Text _userIdText;
        public Text userIdText
        {
            get { return _userIdText; }
            set { _userIdText = value; }
        }

        [SerializeField]
        private Text _noticeText;
        public Text noticeText
        {
            get { return _noticeText; }
            set { _noticeText = value; }
        }

        private Vector3 _noticeTextStartPos;

        private IList<WinningUser> _winningUsers;
        public IList<WinningUser> winningUsers
        {
            set
            {
                _winningUsers = value;
                // Resetting to -1 makes ShowNextNotice start again at index 0.
                _userRecordsIdx = -1;
                ShowNextNotice();
            }
        }

        public void Init()
        {
            _noticeTextStartPos = noticeText.rectTransform.anchoredPosition;
            // Called by method name: the first call is immediate, then it repeats every 5 seconds.
            // The string must match HideAndShowNextNotice.
            InvokeRepeating("HideAndShowNextNotice", 0f, 5f);
        }

        public void HideAndShowNextNotice()
        {
            RectTransform rect = noticeText.GetComponent<RectTransform>();
            CanvasGroup canvasGroup = noticeText.GetComponent<CanvasGroup>();

            // Both tweens are inserted at time 0, so after a 1.5 s delay the text rises to y 71
            // and fades out together over 0.5 s. The next notice is shown only after that.
            DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
            sequence.Insert(0f, rect.DOAnchorPosY(71f, 0.5f, false).SetDelay(1.5f));
            sequence.Insert(0f, canvasGroup.DOFade(0f, 0.5f).SetDelay(1.5f));
            sequence.AppendCallback(ShowNextNotice);

            sequence.Play();
        }

        private int _userRecordsIdx = -1;
        private void ShowNextNotice()
        {
            if (_winningUsers == null || _winningUsers.Count == 0)
            {
                return;
            }

            // Wraps around to 0 past the end. With 3 winners, the notices cycle through indices 0,
            // 1, 2, 0.
            if (_userRecordsIdx < 0 || _userRecordsIdx > _winningUsers.Count - 1)
            {
                _userRecordsIdx = 0;
            }

            WinningUser winningUser = _winningUsers[_userRecordsIdx];
            _userRecordsIdx++;

            const string noticeFormat = "恭喜<color='#ffe74b'>{0}</color>获得<color='#ffe74b'>{1}元红包</color>";
            string displayUserId = GetDisplayUserId(winningUser.userId);
            string noticeMsg = string.Format(noticeFormat, displayUserId, winningUser.questRewardAmount);
            noticeText.GetComponent<CanvasGroup>().alpha = 1f;
            noticeText.text = noticeMsg;
            // Restores the alpha left at 0 by the fade, places the text below at y -71, and slides
            // it up to 0 over 0.5 s.
            noticeText.rectTransform.anchoredPosition = new Vector3(0f, -71f);
            noticeText.rectTransform.DOAnchorPosY(0f, 0.5f, false);
        }

        /// <summary>
        /// Keeps the first 2 and last hex digit and stars out the rest. For example, 123456 is hex
        /// "1e240", which shows as "1e**0". Ids of 3 or fewer hex digits show in full.
        /// </summary>
        private string GetDisplayUserId(int userId)
        {
            string hexStr = Convert.ToString(userId, 16);
            int firstDisplayCount = 2;
            int lastDisplayCount = 1;
            int maxShowCount = firstDisplayCount + lastDisplayCount;

            if (hexStr.Length > maxShowCount)
            {
                string stars = string.Empty.PadLeft(hexStr.Length - maxShowCount, '*');
                return hexStr.Substring(0, firstDisplayCount) + stars + hexStr.Substring(hexStr.Length - lastDisplayCount);
            }

            return hexStr;
        }

        private object _meUserId;
        public object meUserId
        {
            get
            {
                return _meUserId;
            }

            set
            {
                _meUserId = value;
                userIdText.text = string.Format("我的ID:{0}", _meUserId);
            }
        }
    }
}
