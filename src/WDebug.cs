using UnityEngine;

/// <summary>
/// The game's switchable debug log.
/// </summary>
public static class WDebug
{
    public static bool isLog = true;

    public static void Log(object message)
    {
        if (isLog)
        {
            Debug.Log(message);
        }
    }
}
