using System;
using System.Collections.Generic;

namespace RedArena
{
    /// <summary>
    /// The arena info reply as the views use it: the reply itself, the local time the next ticket
    /// comes (DateTime.MinValue while the tickets are full) and the rows wrapped for the lists.
    /// </summary>
    public class ArenaInfo
    {
        public ArenaInfo(ScArenaGetInfo source)
        {
            this.source = source;
            addTicketReadyDate = source.nextTicketTime > 0
                ? DateTimeOffset.FromUnixTimeMilliseconds(source.nextTicketTime).LocalDateTime
                : DateTime.MinValue;
            targetUsers = Wrap(source.targets);
            defenseRecords = Wrap(source.defenseRecords);
            attackRecords = Wrap(source.attackRecords);
        }

        public ScArenaGetInfo source { get; private set; }

        public DateTime addTicketReadyDate { get; private set; }

        public List<ArenaMemberInfo> targetUsers { get; private set; }

        /// <summary>
        /// Newest first, as the server sends them.
        /// </summary>
        public List<ArenaMemberInfo> defenseRecords { get; private set; }

        public List<ArenaMemberInfo> attackRecords { get; private set; }

        private static List<ArenaMemberInfo> Wrap(List<PsArenaMember> members)
        {
            var list = new List<ArenaMemberInfo>();
            if (members != null)
            {
                foreach (var member in members)
                {
                    list.Add(new ArenaMemberInfo(member));
                }
            }

            return list;
        }
    }
}
