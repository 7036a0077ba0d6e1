using UnityEngine;

/// <summary>
/// Whether the device has a network.
/// </summary>
public static class NetworkStatus
{
    public enum State
    {
        connect = 0,
        disconnect
    }

    public static State GetStatus()
    {
        return Application.internetReachability == NetworkReachability.NotReachable ? State.disconnect : State.connect;
    }
}
