/// <summary>
/// An optionId with two string values; ScSystemGetGpvGameOptions lists these in items.
/// </summary>
public class PsGpvGameOption : BasedProtoMsg {
    public string optionId { get; set; }
    public string value1 { get; set; }
    public string value2 { get; set; }

}
