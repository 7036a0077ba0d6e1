public enum WcNpcDialog
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    uploadNpcDialog
}
