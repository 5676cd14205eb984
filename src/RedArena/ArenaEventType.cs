namespace RedArena
{
    /// <summary>
    /// Event keys of the arena on the context dispatcher.
    /// </summary>
    public enum ArenaEventType
    {
        /// <summary>
        /// Hides the defence notice, e.g. while the red-gift accept dialog is open.
        /// </summary>
        SetDenfenseViewHide,
    }
}
