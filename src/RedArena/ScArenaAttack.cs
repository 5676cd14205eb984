namespace RedArena
{
    /// <summary>
    /// Server reply to an attack: its attack record, with the result state and the bonus paid into
    /// the wallet.
    /// </summary>
    public class ScArenaAttack : BasedProtoMsg
    {
        public PsArenaMember record { get; set; }
    }
}
