/*
 * An Image subclass that holds a quest id and an icon texture; InitImage does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestIconData : Image
{
    public int quest_id;
    public Texture2D icon;

    protected override void OnDestroy()
    {
        icon = null;
        base.OnDestroy();
    }

    public void InitImage()
    {
    }
}
