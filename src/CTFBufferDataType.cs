/// <summary>The kinds of buff a CTF buff station offers (BufferNext.buff_type).</summary>
public enum CTFBufferDataType
{
    blood
}
