public enum WcUserInformation
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    getUserInformation
}
