/// <summary>What a CTF UDP data packet carries.</summary>
public static class ProtocolCode
{
    public const short MoveData = 1;
}
