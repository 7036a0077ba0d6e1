namespace KartingRacing
{
    /// <summary>
    /// The karting room the user is in: its id, its game server's UDP address ("ip&amp;port"), its
    /// map, laps and members, for the room screens and the race.
    /// </summary>
    public class KartingRoomControl : Singleton<KartingRoomControl>
    {
        public int RoomId;
        public string ServerId;
    }
}
