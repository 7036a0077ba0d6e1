/// <summary>
/// The request queues of the web API; HttpRequestQueue lets the chat queue run six requests at
/// once and every other queue one.
/// </summary>
public enum PhpQueue
{
    Chat
}
