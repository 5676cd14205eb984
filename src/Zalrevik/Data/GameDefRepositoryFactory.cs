using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;

namespace Zalrevik.Data
{
    /// <summary>
    /// Builds repositories filled from config tables: a table is a JSON array under a name in a
    /// text resource, for example "strings" in Config/metadata. Each repository is built once per
    /// factory.
    /// </summary>
    public class GameDefRepositoryFactory
    {
        private readonly Dictionary<Type, KeyValuePair<string, string>> _tableMetas =
            new Dictionary<Type, KeyValuePair<string, string>>();

        private readonly Dictionary<Type, object> _repositories = new Dictionary<Type, object>();

        /// <summary>
        /// Rows of the entity type are read from the table under tableName in the resource at
        /// location (a Resources path without extension).
        /// </summary>
        public void AddConfigTableMeta(Type entityType, string location, string tableName)
        {
            _tableMetas[entityType] = new KeyValuePair<string, string>(location, tableName);
        }

        /// <summary>
        /// The repository holding every row of its entity's table. An entity without a table, a
        /// missing resource or a missing table gives an empty repository.
        /// </summary>
        public TRepo GetRepository<TRepo>() where TRepo : new()
        {
            object cached;
            if (_repositories.TryGetValue(typeof(TRepo), out cached))
            {
                return (TRepo) cached;
            }

            TRepo repository = new TRepo();
            _repositories[typeof(TRepo)] = repository;

            Type entityType = FindEntityType(typeof(TRepo));
            KeyValuePair<string, string> meta;
            if (entityType == null || !_tableMetas.TryGetValue(entityType, out meta))
            {
                return repository;
            }

            TextAsset textAsset = Resources.Load(meta.Key) as TextAsset;
            if (textAsset == null)
            {
                Debug.Log("[GameDefRepositoryFactory] Not found location: " + meta.Key);
                return repository;
            }

            JsonData root = JsonMapper.ToObject(textAsset.text);
            if (!root.IsObject || !root.Keys.Contains(meta.Value) || root[meta.Value] == null)
            {
                Debug.Log("[GameDefRepositoryFactory] Not found table: " + meta.Value + " in " + meta.Key);
                return repository;
            }

            MethodInfo save = typeof(TRepo).GetMethod("Save", new[] {entityType});
            foreach (JsonData row in root[meta.Value])
            {
                save.Invoke(repository, new[] {JsonMapper.ToObject(row.ToJson(), entityType)});
            }

            return repository;
        }

        /// <summary>
        /// T of the KeyValueRepository&lt;T, TKey&gt; the repository type derives from.
        /// </summary>
        private static Type FindEntityType(Type repositoryType)
        {
            for (Type type = repositoryType; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(KeyValueRepository<,>))
                {
                    return type.GetGenericArguments()[0];
                }
            }

            return null;
        }
    }
}
