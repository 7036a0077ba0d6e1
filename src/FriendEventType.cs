/// <summary>The friends' events; the data is a SocktProtocol.OnlineOrOffline.</summary>
public static class FriendEventType
{
    public const string FRIEND_ONLINE = "FRIEND_ONLINE";
    public const string FRIEND_OFF_ONLINE = "FRIEND_OFF_ONLINE";
}
