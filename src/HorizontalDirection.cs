/// <summary>The side a chat row sits on: others' on the left, mine on the right.</summary>
public enum HorizontalDirection
{
    Left,
    Right
}
