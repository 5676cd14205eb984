namespace RedArena
{
    /// <summary>
    /// One arena row: a target (id is the user id), or an attack or defense record (id is the
    /// record id, userId the other side). balance is the other side's wallet balance, bonus what
    /// the attack took (for a target: what a win would take), loss what was taken from this user,
    /// state the attack's result (0 loss, 1 win; for a target -1, not attacked).
    /// </summary>
    public class PsArenaMember : BasedProtoMsg
    {
        public int id { get; set; }
        public int userId { get; set; }
        public double balance { get; set; }
        public double bonus { get; set; }
        public double loss { get; set; }
        public int state { get; set; }
    }
}
