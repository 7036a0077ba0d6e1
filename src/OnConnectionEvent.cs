using System;

/// <summary>SocketManager's connection status changes.</summary>
public delegate void OnConnectionEvent(SocketStatus status, string msg, Exception ex);
