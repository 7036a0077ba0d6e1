public enum WcGetGifts
{
    searchNewGifts,
    /// <summary>
    /// The @ only lets the contextual keyword be used as a name. The member's name is get.
    /// </summary>
    @get
}
