/// <summary>The game a UDP packet belongs to (its game byte).</summary>
public enum GameTag : byte
{
    CTF_GAME = 2
}
