/// <summary>
/// The battle royale match the player is in; roomInfo is null outside a match.
/// </summary>
public class BattleRoyaleManager : Singleton<BattleRoyaleManager>
{
    /// <summary>
    /// The match's room and the player's team in it.
    /// </summary>
    public class RoomInfo
    {
        public int room_id;
        public int myTeamId;
    }

    public RoomInfo roomInfo;
}
