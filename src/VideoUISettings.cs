using UnityEngine;

/// <summary>The settings' picture: the battle royale's shadows and the camera's view level (how far it sees).</summary>
public static class VideoUISettings
{
    public static LightShadows BRShadowType { get; private set; }
    public static int CameraLevel { get; private set; }

    public static void SetBRShadowType(LightShadows type)
    {
        BRShadowType = type;
    }

    /// <summary>Level 0 sees 100 units, each level 100 more.</summary>
    public static void SetCameraLevel(int level)
    {
        CameraLevel = level;
        if (Camera.main != null)
        {
            Camera.main.farClipPlane = 100f * (level + 1);
        }
    }
}
