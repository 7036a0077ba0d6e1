/// <summary>How messages come into a chat view: my new one, another's new one, or older ones.</summary>
public enum MsgInsertEnum
{
    MyNew,
    otherNew,
    History
}
