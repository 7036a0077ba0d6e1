public enum WcItemDesc
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    getItemDescByKind
}
