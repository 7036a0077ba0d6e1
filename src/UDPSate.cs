public enum UDPSate
{
    /// <summary>
    /// UnConnect is 0, so a fresh state reads as not connected.
    /// </summary>
    UnConnect,
    StartConnecting,
    Connected,
    Close
}
