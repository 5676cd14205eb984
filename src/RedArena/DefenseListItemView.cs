/*
 * Keeps a record entry for a list item and refreshes the item whenever a new entry is assigned.
 */
using Zalrevik.Mui;
using UnityEngine;
using UnityEngine.UI;

namespace RedArena
{
    /// <summary>
    /// agent 列表的元素
    /// </summary>
    public class DefenseListItemView : MonoBehaviour
    {
        private Text _usernameText;
        private Text _amountText;

        private GameObject _stateGroup;
        private Button _attackButton;

        private IRecordEntry _data;

        public IRecordEntry data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateVisuals();
            }
        }

        void UpdateVisuals()
        {
            // A null entry leaves the item as it is.
            if (_data == null)
            {
                return;
            }
        }
    }
}
