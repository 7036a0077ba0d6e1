using UnityEngine;

/// <summary>
/// Shows an emoticon of the chat over the local player: the icon EmoticonsIcon/icons&lt;id+1, 4
/// digits&gt; on MainPlane's "Image_Emotion", with its sound.
/// </summary>
public static class ShortcutManager
{
    /// <summary>The emoticon shown last.</summary>
    public static int current = -1;

    public static void ShowEmtotion(int id)
    {
        current = id;
        Sprite icon = UIManager.Instance.GetIcon("EmoticonsIcon/icons" + (id + 1).ToString().PadLeft(4, '0'));
        UIManagerLuaEx.SetImage(UIManager.Instance, "MainPlane", "Image_Emotion", icon);
        PlaySound.Play2DSound(SoundURLConfig.Instance.SHORTCUT);
        Debug.Log("[ShortcutManager.ShowEmtotion] " + id);
    }
}
