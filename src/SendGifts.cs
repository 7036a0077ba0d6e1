public enum SendGifts
{
    /// <summary>
    /// This is the only member, so its value and default(SendGifts) are both 0.
    /// </summary>
    sendGiftsMessage
}
