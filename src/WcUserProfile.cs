public enum WcUserProfile
{
    /// <summary>
    /// updateUserInfo is 0 and is the default.
    /// </summary>
    updateUserInfo,
    getRoleType
}
