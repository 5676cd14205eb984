/// <summary>
/// Carries a key and five string values; ScSystemClientReport declares the identical fields.
/// </summary>
public class CsSystemClientReport : BasedProtoMsg {
    public string key { get; set; }
    public string value { get; set; }
    public string value2 { get; set; }
    public string value3 { get; set; }
    public string value4 { get; set; }
    public string value5 { get; set; }

}
