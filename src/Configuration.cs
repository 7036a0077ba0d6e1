using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game tables read once from Resources "Config/": the avatar colours, by colour set
/// ("ZenretecHair_&lt;type&gt;") and key, as HTML colour strings.
/// </summary>
public static class Configuration
{
    private const string avatarColorPath = "Config/AvatarColor";

    public static Dictionary<string, Dictionary<string, string>> AvatarColorList { get; private set; }

    /// <summary>The vehicles' configs by "Kind_level" ("No": on foot), from Resources "Config/VehicleConfig".</summary>
    public static Dictionary<string, CalteNex.VehicleConfig> vehicleConfig { get; private set; }

    /// <summary>A missing or unreadable table leaves an empty list.</summary>
    public static void Init()
    {
        AvatarColorList = null;
        TextAsset text = ResourceManager.Load<TextAsset>(avatarColorPath);
        if (text != null)
        {
            AvatarColorList = Json.DeserializeJson<Dictionary<string, Dictionary<string, string>>>(text.text);
        }
        if (AvatarColorList == null)
        {
            AvatarColorList = new Dictionary<string, Dictionary<string, string>>();
        }
        Debug.Log("[Configuration.Init] avatar colour sets: " + AvatarColorList.Count);
        TextAsset vehicles = ResourceManager.Load<TextAsset>("Config/VehicleConfig");
        vehicleConfig = vehicles == null ? null : Json.DeserializeJson<Dictionary<string, CalteNex.VehicleConfig>>(vehicles.text);
    }
}
