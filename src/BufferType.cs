/// <summary>The kind of a buff, as the server numbers it; None until known.</summary>
public enum BufferType
{
    None = 0
}
