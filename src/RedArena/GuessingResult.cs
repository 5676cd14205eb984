namespace RedArena
{
    /// <summary>
    /// A round's result for the player; the values match the attack state (0 loss, 1 win) and
    /// index the result items of the guessing game's result group.
    /// </summary>
    public enum GuessingResult
    {
        Loss,
        Win,
        Draw,
    }
}
