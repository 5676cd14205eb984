namespace RedArena
{
    /// <summary>
    /// The three hands, in the order of the guessing game's toggles. Each hand beats the one
    /// before it (Rock beats Scissors, Paper beats Rock, Scissors beats Paper), which
    /// GuessingGame.GetOptionByResult relies on.
    /// </summary>
    public enum GuessingOptionType
    {
        Scissors,
        Rock,
        Paper,
    }
}
