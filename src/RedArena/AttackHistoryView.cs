/*
 * Shows the list of attack records and the total attack count, and sends the player back to the
 * home view from its close button.
 */
using System.Collections;
using Zalrevik.Mui;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    public class AttackHistoryView : ArenaBaseView
    {

        [SerializeField]
        private Button _closeButton;
        
        [SerializeField]
        private UIList _attackRecordList;
        
        [SerializeField]
        private Text _noticeText;

        private string _noticePattern = "抢夺成功总次数:{0}";

        [Inject]
        public ArenaDataStore arenaDataStore { get; set; }

        public void Init()
        {
            Reset();
            // Going back dispatches HomeOpenReq, which reopens the home view and closes this one.
            _closeButton.onClick.AddListener(() => { contextDispatcher.Dispatch(ArenaEventType.HomeOpenReq); });
        }
        
        public void SetAttackRecords(IList data)
        {
            _attackRecordList.ReplaceAll2(data);
        }
        
        /// <summary>
        /// Takes any object because it is only formatted into the pattern, e.g. 7 fills the count
        /// placeholder with 7.
        /// </summary>
        public void SetTotalAttacks(object value)
        {
            _noticeText.text = string.Format(_noticePattern, value);
        }

        private void Reset()
        {
            _attackRecordList.RemoveAll();
            
            SetTotalAttacks(0);
        }
    }


    public class BasedListItemView
    {
        public BasedListItemView()
        {
        }
    }
}
