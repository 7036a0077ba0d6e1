/*
 * Paints black bars over both side edges of the screen using immediate-mode GUI. Init creates the
 * one-pixel black texture that OnGUI sets as the box background.
 */
using UnityEngine;

public class SpecialMobile
{
    private static Texture2D texture1;

    public static bool BluntBangs(out float height)
    {
        height = 0;
        string modelStr = SystemInfo.deviceModel;
        Debug.Log("[SpecialMobile.modelStr] deviceModel:" + modelStr);
        // Always returns true. The height is the safe area's left x offset in pixels, so a device
        // with no left inset yields 0 and OnGUI draws nothing.
        height = Screen.safeArea.x;
        return true;
    }

    public static void Init()
    {
        texture1 = new Texture2D(1, 1);
        for (int i = 0; i < texture1.width; i++)
        {
            for (int j = 0; j < texture1.height; j++)
            {
                texture1.SetPixel(i, j, Color.black);
            }
        }
    }

    public static void OnGUI(float width)
    {
        if (width > 0)
        {
            GUI.color = Color.black;
            GUI.skin.box.normal.background = texture1;
            GUI.Box(new Rect(0, -5, width, Screen.height + 10), "");
            GUI.Box(new Rect(Screen.width - width, -5, width, Screen.height + 10), "");
            GUI.Box(new Rect(0, -5, width, Screen.height + 10), "");
            GUI.Box(new Rect(Screen.width - width, -5, width, Screen.height + 10), "");
        }
    }
}
