using System.Collections.Generic;

namespace RedArena
{
    /// <summary>
    /// Server reply with the arena info: tickets left, when the next one comes (milliseconds since
    /// 1970 UTC, 0 while the tickets are full), successful attacks so far, the targets on offer,
    /// and the defense and attack records, newest first.
    /// </summary>
    public class ScArenaGetInfo : BasedProtoMsg
    {
        public int tickets { get; set; }
        public long nextTicketTime { get; set; }
        public int totalAttacks { get; set; }
        public List<PsArenaMember> targets { get; set; }
        public List<PsArenaMember> defenseRecords { get; set; }
        public List<PsArenaMember> attackRecords { get; set; }
    }
}
