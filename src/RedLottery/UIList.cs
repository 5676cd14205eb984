/*
 * Builds one child object from the prefab per source item and hands that item to the child's
 * renderer of itemRendererType. Children are kept in source order, so ReplaceItem can find an
 * item's index in the source and update the child at that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

using Zalrevik;
using Zalrevik.Mui;

namespace RedLottery
{
    public class UIList : MonoBehaviour
    {
        [SerializeField]
        [FormerlySerializedAs("childPrefab")]
        private GameObject _childPrefab = null;

        [SerializeField]
        [FormerlySerializedAs("itemRendererTypeName")]
        private string _itemRendererTypeName = null;

        private readonly List<GameObject> _children = new List<GameObject>();

        private IEnumerable _source;

        /// <summary>
        /// Must be set before ReplaceAll or ReplaceItemAt, since both look up the renderer
        /// component by this type. The setter also stores the type's full name in the serialized
        /// field.
        /// </summary>
        private Type _itemRendererType;
        public Type itemRendererType
        {
            get
            {
                return _itemRendererType;
            }

            set
            {
                _itemRendererType = value;
                _itemRendererTypeName = value.FullName;
            }
        }

        public void RemoveAll()
        {
            // Clearing _source makes ReplaceItem do nothing until the next ReplaceAll.
            GuiUtils.DestroyChildren(gameObject);
            _children.Clear();
            _source = null;
        }

        public void ReplaceAll(IEnumerable source)
        {
            RemoveAll();
            _source = source;

			foreach (object srcData in source)
			{
				GameObject childObject = Instantiate(_childPrefab, transform);
				_children.Add(childObject);
				// The prefab must carry a component of itemRendererType that implements
				// IItemRenderer.
				IItemRenderer renderer = (IItemRenderer)childObject.GetComponent(itemRendererType);
				renderer.data = srcData;
			}
        }

        /// <summary>
    	/// Replaces the data of the renderer that shows the given source item.
    	/// </summary>
        public void ReplaceItem(object item)
        {
            if (_source == null)
            {
                return;
            }

            // Since ReplaceAll made one child per item in order, the item's source index is also
            // its child index. Any index outside the children's range is ignored by ReplaceItemAt.
            ReplaceItemAt(item, CollectionUtils.IndexOf(_source, item));
        }

        public void ReplaceItemAt(object item, int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                return;
            }

            GameObject child = _children[index];

            IItemRenderer renderer = (IItemRenderer)child.GetComponent(itemRendererType);
            renderer.data = item;
        }
    }
}
