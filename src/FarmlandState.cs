/// <summary>
/// Plot states as the server sends them in PsFarmland.stateCode (the int values are shared with the
/// server). The order matters: every state after LOCKED is an unlocked plot.
/// </summary>
public enum FarmlandState
{
    NONE = 0,
    LOCKED = 1,
    IDLE = 2,
    HEALTHY_WORKING = 3,
    WEAK_WORKING = 4,
    TROUBLED = 5,
    WORK_DONE = 6
}
