public enum WcRacingUpgrade
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    upgrade
}
