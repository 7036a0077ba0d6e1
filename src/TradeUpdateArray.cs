using MessagePack;

/// <summary>The items each side of a trade puts up.</summary>
[MessagePackObject(true)]
public class TradeUpdateArray
{
}
