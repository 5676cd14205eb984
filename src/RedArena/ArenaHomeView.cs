using System;
using System.Collections;
using Zalrevik.Mui;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    /// <summary>
    /// The arena's home: the tickets and the time to the next one, and a view stack of two pages
    /// chosen by two toggles, the targets (0) and the enemies, i.e. the defense records (1).
    /// </summary>
    public class ArenaHomeView : ArenaBaseView
    {
        [SerializeField]
        private Button _closeButton;

        [SerializeField]
        private Button _historyButton;

        [SerializeField]
        private Button _revengeButton;

        [SerializeField]
        private Text _ticketText;

        [SerializeField]
        private Text _addTicketText;

        [SerializeField]
        private Toggle _targetToggle;

        [SerializeField]
        private Toggle _enemyToggle;

        /// <summary>
        /// Its children are the pages, in toggle order.
        /// </summary>
        [SerializeField]
        private GameObject _viewStack;

        [SerializeField]
        private UIList _targetList;

        [SerializeField]
        private UIList _defenseRecordList;

        private string _ticketPattern = "挑战券:{0}";

        /// <summary>
        /// Takes the minutes and seconds left until the next ticket.
        /// </summary>
        private string _addTicketPattern = "{0:D2}:{1:D2}后获得1张挑战券";

        private DateTime _addTicketReadyDate = DateTime.MinValue;

        public void Init()
        {
            _closeButton.onClick.AddListener(Close);
            _historyButton.onClick.AddListener(() => { contextDispatcher.Dispatch(ArenaEventType.HistoryOpenReq); });
            // The revenge button leads to the enemies, where each row strikes back.
            _revengeButton.onClick.AddListener(() =>
            {
                SetViewStackSelectedIndex(1);
                SetToggleIsEnemyToggle();
            });
            _targetToggle.onValueChanged.AddListener(value =>
            {
                if (value)
                {
                    SetViewStackSelectedIndex(0);
                    _enemyToggle.SetIsOnWithoutNotify(false);
                }
            });
            _enemyToggle.onValueChanged.AddListener(value =>
            {
                if (value)
                {
                    SetViewStackSelectedIndex(1);
                    SetToggleIsEnemyToggle();
                }
            });

            _revengeButton.gameObject.SetActive(false);
            _targetList.RemoveAll();
            _defenseRecordList.RemoveAll();
            SetTicketNumber(0);
            SetViewStackSelectedIndex(0);
            _targetToggle.SetIsOnWithoutNotify(true);
            _enemyToggle.SetIsOnWithoutNotify(false);
        }

        public void SetViewStackSelectedIndex(int index)
        {
            for (int i = 0; i < _viewStack.transform.childCount; i++)
            {
                _viewStack.transform.GetChild(i).gameObject.SetActive(i == index);
            }
        }

        /// <summary>
        /// Turns the enemy toggle on and the target toggle off without raising their events.
        /// </summary>
        public void SetToggleIsEnemyToggle()
        {
            _targetToggle.SetIsOnWithoutNotify(false);
            _enemyToggle.SetIsOnWithoutNotify(true);
        }

        public void SetTicketNumber(object value)
        {
            _ticketText.text = string.Format(_ticketPattern, value);
        }

        /// <summary>
        /// DateTime.MinValue (tickets full) shows no countdown.
        /// </summary>
        public void SetAddTicketReady(DateTime date)
        {
            _addTicketReadyDate = date;
            Update();
        }

        public void SetTargetUsers(IList data)
        {
            _targetList.ReplaceAll2(data);
        }

        public void SetDefenseRecords(IList data)
        {
            _defenseRecordList.ReplaceAll2(data);
        }

        public void SetRevengeActive()
        {
            _revengeButton.gameObject.SetActive(true);
        }

        private void Update()
        {
            TimeSpan left = _addTicketReadyDate - DateTime.Now;
            _addTicketText.text = left > TimeSpan.Zero
                ? string.Format(_addTicketPattern, (int) left.TotalMinutes, left.Seconds)
                : "";
        }
    }
}
