using System.Collections.Generic;
using LitJson;
using UnityEngine;

using Zalrevik;
using Zalrevik.Data;

namespace RedLottery
{
    /// <summary>
    /// The player's user quests, one per round and day, kept on the device so progress, joins and
    /// results outlive the app. Every change is written through to PlayerPrefs.
    /// </summary>
    public class UserQuestResultRepository : KeyValueRepository<UserQuest, string>
    {
        private const string PrefsKey = "RedLottery.UserQuestResults";

        public UserQuestResultRepository()
        {
            string json = PlayerPrefs.GetString(PrefsKey);
            if (StringUtils.HasText(json))
            {
                foreach (UserQuest userQuest in JsonMapper.ToObject<List<UserQuest>>(json))
                {
                    base.Save(userQuest);
                }
            }
        }

        public override void Save(UserQuest entity)
        {
            base.Save(entity);
            Store();
        }

        public override void DeleteAll(IEnumerable<UserQuest> entities)
        {
            base.DeleteAll(entities);
            Store();
        }

        private void Store()
        {
            PlayerPrefs.SetString(PrefsKey, JsonMapper.ToJson(FindAll()));
        }
    }
}
