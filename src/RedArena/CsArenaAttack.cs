namespace RedArena
{
    /// <summary>
    /// Client request to attack: recordType 0 attacks the target with user id targetId, 1 strikes
    /// back at the attacker of the defense record targetId.
    /// </summary>
    public class CsArenaAttack : BasedProtoMsg
    {
        public int recordType { get; set; }
        public int targetId { get; set; }
    }
}
