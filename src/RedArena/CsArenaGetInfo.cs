namespace RedArena
{
    /// <summary>
    /// Client request with no fields, asking for the arena info.
    /// </summary>
    public class CsArenaGetInfo : BasedProtoMsg
    {
    }
}
