using UnityEngine;

/// <summary>
/// The player's display settings, saved in LocalData under their SettingKey names.
/// </summary>
public static class Setting
{
    /// <summary>The player's game settings as the settings window changes them; it sends them on close.</summary>
    public static GameSettingData newSettingData = new GameSettingData();

    /// <summary>Applies the saved frame rate (60 by default) and map fog (on by default) on entering the 3D world.</summary>
    public static void JoinTo3DScreen()
    {
        Application.targetFrameRate = LocalData.ReadInt(SettingKey.targetFps.ToString(), 60);
        RenderSettings.fog = LocalData.ReadInt(SettingKey.mapFog.ToString(), 1) != 0;
        Debug.Log("[Setting.JoinTo3DScreen] fps " + Application.targetFrameRate + ", fog " + RenderSettings.fog);
    }
}
