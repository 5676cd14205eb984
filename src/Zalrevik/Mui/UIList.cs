using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrevik.Mui
{
    /// <summary>
    /// Shows one row per data item, each a copy of the child prefab placed under this object.
    /// The row's component that implements IItemRenderer receives the item. Row order matches
    /// data order.
    /// </summary>
    public class UIList : MonoBehaviour
    {
        [SerializeField]
        private GameObject _childPrefab = null;

        private readonly List<GameObject> _children = new List<GameObject>();

        /// <summary>
        /// Destroys the rows this list created.
        /// </summary>
        public void RemoveAll()
        {
            foreach (GameObject child in _children)
            {
                Destroy(child);
            }

            _children.Clear();
        }

        /// <summary>
        /// Shows exactly the given items: existing rows are reused in order and given the new
        /// items, missing rows are created, and rows left over are destroyed.
        /// </summary>
        public void ReplaceAll2(IList data)
        {
            int count = data == null ? 0 : data.Count;

            while (_children.Count > count)
            {
                int last = _children.Count - 1;
                Destroy(_children[last]);
                _children.RemoveAt(last);
            }

            for (int i = 0; i < count; i++)
            {
                if (i == _children.Count)
                {
                    GameObject childObject = Instantiate(_childPrefab, transform);
                    childObject.SetActive(true);
                    _children.Add(childObject);
                }

                IItemRenderer renderer = FindRenderer(_children[i]);
                if (renderer != null)
                {
                    renderer.data = data[i];
                }
            }
        }

        private static IItemRenderer FindRenderer(GameObject child)
        {
            foreach (MonoBehaviour behaviour in child.GetComponents<MonoBehaviour>())
            {
                if (behaviour is IItemRenderer)
                {
                    return (IItemRenderer) behaviour;
                }
            }

            return null;
        }
    }
}
