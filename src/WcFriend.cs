/// <summary>
/// The friends' socket messages (a FriendRequest each): a user asks another to be friends, the
/// other adds or rejects, and either deletes the friendship.
/// </summary>
public enum WcFriend
{
    request,
    addFriend,
    rejected,
    deleteFriend
}
