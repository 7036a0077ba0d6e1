public enum WcUserEmail
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    notifyValidateEmail
}
