/// <summary>
/// Mirrors CsSystemClientReport exactly: a key and five string values.
/// </summary>
public class ScSystemClientReport : BasedProtoMsg {
    public string key { get; set; }
    public string value { get; set; }
    public string value2 { get; set; }
    public string value3 { get; set; }
    public string value4 { get; set; }
    public string value5 { get; set; }

}
