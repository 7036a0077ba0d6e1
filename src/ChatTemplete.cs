/// <summary>The chat's system lines about a user; each names the language key of its text.</summary>
public enum ChatTemplete
{
    USER_EXIT
}
