/*
 * Renders one arena member in a list for either target users or defense records. It fills
 * whichever text fields are assigned and shows the state child matching the member's state. Its
 * attack button dispatches an attack request with the record type and member id.
 */
using Zalrevik.Mui;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    /// <summary>
    /// agent 列表的元素
    /// </summary>
    public class TargetListItemView : MonoBehaviour, IItemRenderer
    {
        [SerializeField]
        private Text _usernameText;

        [SerializeField]
        private Text _balanceText;

        [SerializeField]
        private Text _bonusText;

        [SerializeField]
        private Text _lossText;

        [SerializeField]
        private GameObject _stateGroup;

        [SerializeField]
        private Button _attackButton;

        private ArenaMemberInfo _data;

        /// <summary>
        /// targetUsers(0) / defenseRecords(1)
        /// </summary>
        [SerializeField]
        private int _recordType;

        public object data
        {
            get { return _data; }
            set
            {
                // The cast throws for anything that is not an ArenaMemberInfo; null passes and
                // leaves the visuals unchanged.
                _data = (ArenaMemberInfo) value;
                UpdateVisuals();
            }
        }

        private void Awake()
        {
            if (_attackButton != null)
            {
                _attackButton.onClick.AddListener(() =>
                {
                    // _data is read at click time, so the request uses the currently assigned
                    // item, sent as an object array of record type then source id.
                    StrangeIocUtils.GetContextDispatcher().Dispatch(ArenaEventType.AttackReq, new object[]
                        {_recordType, _data.source.id});
                });
            }
        }

        void UpdateVisuals()
        {
            if (_data == null)
            {
                return;
            }

            if (_usernameText != null)
            {
                _usernameText.text = $"用户{_data.displayUsername}";
            }

            if(_balanceText != null)
            {
                // F formats with two decimals, e.g. a balance of 12.5 shows as 12.50.
                _balanceText.text = $"{_data.source.balance:F}元";
            }
            
            if (_bonusText != null)
            {
                _bonusText.text = $"+{_data.source.bonus:F}元";
            }
            if (_lossText != null)
            {
                _lossText.text = $"-{_data.source.loss:F}元";
            }

            if (_stateGroup != null)
            {
                for (int i = 0; i < _stateGroup.transform.childCount; i++)
                {
                    // Only the child whose index equals state is shown; e.g. state 1 shows the
                    // second child and hides the rest.
                    _stateGroup.transform.GetChild(i).gameObject.SetActive(i == _data.source.state);
                }
            }
        }
    }
}
