/// <summary>
/// The kind of a CTF UDP packet (its state byte). HeartBeat and JoinRoom are the UDP server's own
/// (as for the race); the rest are the CTF game's.
/// </summary>
public enum DataPackageState : byte
{
    None = 0,
    HeartBeat = 1,
    JoinRoom = 2,
    ReliableData = 3,
    Unreliable = 4,
    ACK = 5,
    Ack2 = 6,
    MoveData = 7,
    UploadRoute = 8,
    GameOver = 9,
    Reconnect = 11
}
