/// <summary>
/// The kind of a private message's text (Message.textType holds it as an int); no member is named
/// in the code yet.
/// </summary>
public enum MsgTextType
{
}
