using System.Collections.Generic;

/// <summary>
/// Values kept while the app runs, such as where a window's scroll bar was when it closed.
/// </summary>
public static class DataPool
{
    private static readonly Dictionary<string, float> windowsRecords = new Dictionary<string, float>();
    private static readonly List<FriendDataModel> friendDataList = new List<FriendDataModel>();

    /// <summary>The user's friends.</summary>
    public static List<FriendDataModel> GetFriendDataList()
    {
        return friendDataList;
    }

    public static void AddWindowsRecord(PanelEnum panel, string key, float value)
    {
        windowsRecords[panel + "." + key] = value;
    }

    /// <summary>False when the window has no record under the key.</summary>
    public static bool GetWindowsRecord(out float value, string key, PanelEnum panel)
    {
        return windowsRecords.TryGetValue(panel + "." + key, out value);
    }
}
