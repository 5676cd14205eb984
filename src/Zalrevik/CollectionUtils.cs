using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik
{
    public static class CollectionUtils
    {
        /// <summary>
        /// A new array with the items in the collection's order.
        /// </summary>
        public static T[] ToArray<T>(ICollection<T> collection)
        {
            T[] array = new T[collection.Count];
            collection.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// A new array of the given element type; every item must be of that type.
        /// </summary>
        public static Array ToArray(ICollection collection, Type elementType)
        {
            Array array = Array.CreateInstance(elementType, collection.Count);
            collection.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// Adds every item of source to target. A null source adds nothing.
        /// </summary>
        public static void AddAll<T, TE>(ICollection<T> target, IEnumerable<TE> source) where TE : T
        {
            if (source == null)
            {
                return;
            }

            foreach (TE item in source)
            {
                target.Add(item);
            }
        }

        /// <summary>
        /// Puts every entry of source into target; an entry whose key is already there replaces
        /// the old value. A null source adds nothing.
        /// </summary>
        public static void AddAll<TKey, TValue>(IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> source)
        {
            if (source == null)
            {
                return;
            }

            foreach (KeyValuePair<TKey, TValue> entry in source)
            {
                target[entry.Key] = entry.Value;
            }
        }

        /// <summary>
        /// A new list holding the transformed items, in the source order. A null source gives an
        /// empty list.
        /// </summary>
        public static IList<TOut> Collect<TIn, TOut>(IEnumerable<TIn> source, TransformerFunc<TIn, TOut> transformer)
        {
            List<TOut> result = new List<TOut>();
            if (source == null)
            {
                return result;
            }

            foreach (TIn item in source)
            {
                result.Add(transformer(item));
            }

            return result;
        }

        /// <summary>
        /// A map from each item's key to its value. When keys repeat, the later item wins. A null
        /// source gives an empty map.
        /// </summary>
        public static IDictionary<TKey, TValue> ToMap<T, TKey, TValue>(IEnumerable<T> source,
            TransformerFunc<T, TKey> keyFunc, TransformerFunc<T, TValue> valueFunc)
        {
            IDictionary<TKey, TValue> result = new Dictionary<TKey, TValue>();
            if (source == null)
            {
                return result;
            }

            foreach (T item in source)
            {
                result[keyFunc(item)] = valueFunc(item);
            }

            return result;
        }

        /// <summary>
        /// The position of the first item equal to the given one, or -1.
        /// </summary>
        public static int IndexOf(IEnumerable source, object item)
        {
            int index = 0;
            foreach (object current in source)
            {
                if (Equals(current, item))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// The items joined by the separator; map entries are written as key=value. A null
        /// collection gives "null".
        /// </summary>
        public static string ToString(IEnumerable collection, string separator)
        {
            if (collection == null)
            {
                return "null";
            }

            List<string> parts = new List<string>();
            IDictionary map = collection as IDictionary;
            if (map != null)
            {
                foreach (DictionaryEntry entry in map)
                {
                    parts.Add(ObjectUtils.NullSafeToString(entry.Key, true) + "=" +
                              ObjectUtils.NullSafeToString(entry.Value, true));
                }
            }
            else
            {
                foreach (object item in collection)
                {
                    parts.Add(ObjectUtils.NullSafeToString(item, true));
                }
            }

            return string.Join(separator, parts);
        }
    }
}
