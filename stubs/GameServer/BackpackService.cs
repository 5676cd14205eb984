// Game server stand-in: the backpack. Each account keeps its props by prop def id; harvests add to it.
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
    public class BackpackService
    {
        private readonly Dictionary<int, SortedDictionary<int, int>> _items = new Dictionary<int, SortedDictionary<int, int>>();

        public void Register(Dispatcher dispatcher)
        {
            dispatcher.On(FarmMessageType.wareHouse_getBag, true, GetItemList);
        }

        /// <summary>The account's props by prop def id; a new account's backpack is empty.</summary>
        private SortedDictionary<int, int> Items(int userId)
        {
            SortedDictionary<int, int> items;
            if (!_items.TryGetValue(userId, out items))
            {
                items = new SortedDictionary<int, int>();
                _items[userId] = items;
            }

            return items;
        }

        /// <summary>Adds number of a prop to the account's backpack.</summary>
        public void Add(int userId, int propDefId, int number)
        {
            var items = Items(userId);
            int held;
            items.TryGetValue(propDefId, out held);
            items[propDefId] = held + number;
        }

        /// <summary>data: {}; reply: {items: [{propDefId, number}]} in prop def id order.</summary>
        private void GetItemList(Request request, JsonData data)
        {
            var items = Json.Array();
            foreach (var entry in Items(request.account.userId))
            {
                var item = Json.Object();
                item["propDefId"] = entry.Key;
                item["number"] = entry.Value;
                items.Add(item);
            }

            var reply = Json.Object();
            reply["items"] = items;
            request.Reply(FarmMessageType.wareHouse_getBag, reply);
        }
    }
}
