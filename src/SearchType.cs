public enum SearchType
{
    /// <summary>
    /// The members take the implicit values 0 to 6 in declaration order. Inserting a member shifts
    /// every value after it.
    /// </summary>
    OnlineUser,
    OnlineFriend,
    Build,
    City,
    Mine,
    otherUser,
    quest
}
