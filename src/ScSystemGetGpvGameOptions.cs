/// <summary>
/// Holds the PsGpvGameOption array in items, null until assigned.
/// </summary>
public class ScSystemGetGpvGameOptions : BasedProtoMsg {
    public PsGpvGameOption[] items { get; set; }

}
