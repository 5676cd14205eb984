using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zalrevik.Data
{
    /// <summary>
    /// Keeps entities in memory by key. The key is the member marked [Id]. Saving an entity with a
    /// key that is already there replaces the stored one.
    /// </summary>
    public class KeyValueRepository<T, TKey>
    {
        private readonly Dictionary<TKey, T> _entities = new Dictionary<TKey, T>();

        private MemberInfo _idMember;

        /// <summary>
        /// A new list, so the repository may be changed while the result is used.
        /// </summary>
        public IEnumerable<T> FindAll()
        {
            return new List<T>(_entities.Values);
        }

        /// <summary>
        /// The entities the predicate accepts, as a new list.
        /// </summary>
        public IEnumerable<T> FindAll(Predicate<T> predicate)
        {
            List<T> result = new List<T>();
            foreach (T entity in _entities.Values)
            {
                if (predicate(entity))
                {
                    result.Add(entity);
                }
            }

            return result;
        }

        /// <summary>
        /// The entity stored under the key, or the default of T.
        /// </summary>
        public T FindById(TKey id)
        {
            T entity;
            _entities.TryGetValue(id, out entity);
            return entity;
        }

        public virtual void Save(T entity)
        {
            _entities[GetId(entity)] = entity;
        }

        public virtual void DeleteAll(IEnumerable<T> entities)
        {
            foreach (T entity in entities)
            {
                _entities.Remove(GetId(entity));
            }
        }

        private TKey GetId(T entity)
        {
            if (_idMember == null)
            {
                _idMember = FindIdMember(typeof(T));
            }

            object id = _idMember is PropertyInfo
                ? ((PropertyInfo) _idMember).GetValue(entity)
                : ((FieldInfo) _idMember).GetValue(entity);
            return ConvertUtils.ConvertTo<TKey>(id);
        }

        private static MemberInfo FindIdMember(Type type)
        {
            foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!(member is PropertyInfo || member is FieldInfo))
                {
                    continue;
                }

                if (ReflectionUtils.GetCustomAttribute<Id>(member, true) != null)
                {
                    return member;
                }
            }

            throw new InvalidOperationException("[KeyValueRepository] No [Id] member in " + type.FullName);
        }
    }
}
