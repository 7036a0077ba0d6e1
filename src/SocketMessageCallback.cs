/// <summary>
/// Handlers take the message and return a bool. What the return value means is decided by the code
/// that invokes the callback.
/// </summary>
public delegate bool SocketMessageCallback(MsgObject msgData);
