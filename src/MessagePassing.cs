using System;
using System.Collections.Generic;

/// <summary>
/// Named messages from worker threads to the main loop: SendMessages may be called from any
/// thread, and the receivers run on the main thread (through ThreadManager).
/// </summary>
public static class MessagePassing
{
    private static readonly Dictionary<string, Action<object>> receivers = new Dictionary<string, Action<object>>();

    public static void AddMessagePassing(string name, Action<object> receiver)
    {
        lock (receivers)
        {
            receivers[name] = receiver;
        }
    }

    public static void SendMessages(string name, object data)
    {
        Action<object> receiver;
        lock (receivers)
        {
            receivers.TryGetValue(name, out receiver);
        }
        if (receiver != null)
        {
            ThreadManager.Instance.QueueOnMainThread(receiver, data);
        }
    }
}
