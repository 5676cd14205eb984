namespace Task
{
    /// <summary>
    /// Shared task state for the cash-out panels and their mediators, bound as a singleton.
    /// </summary>
    public class TaskModel
    {
    }
}
