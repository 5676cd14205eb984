namespace RedArena
{
    /// <summary>
    /// Where a rock-paper-scissors round stands: a new game, a round waiting for the pick, or a
    /// pick made and being played out.
    /// </summary>
    public enum GuessingGameState
    {
        Idle,
        RoundStarted,
        OptionSelected,
    }
}
