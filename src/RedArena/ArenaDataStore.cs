namespace RedArena
{
    /// <summary>
    /// The arena data kept on the client between replies.
    /// </summary>
    public class ArenaDataStore
    {
        /// <summary>
        /// The newest defense record already looked at for a notice; older ones are not noticed
        /// again.
        /// </summary>
        public int noticedDefenseRecordId { get; set; }
    }
}
