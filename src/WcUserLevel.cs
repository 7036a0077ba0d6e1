/// <summary>
/// increaseExp is 0 and is the default.
/// </summary>
public enum WcUserLevel
{
    increaseExp,
    userUpdateExp,
    userLevelUp,
    getUserExp
}
