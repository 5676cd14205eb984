/// <summary>
/// Adds no fields to BasedProtoMsg; its type alone makes up the message.
/// </summary>
public class CsAccountGetSocialConnections : BasedProtoMsg {
}
