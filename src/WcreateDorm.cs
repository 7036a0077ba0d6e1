public enum WcreateDorm
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    isAbleToAccess
}
