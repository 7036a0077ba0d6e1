using UnityEngine;

/// <summary>
/// The friend list that a photo is shared with; it keeps the photo it was opened for.
/// </summary>
public class QuestShareFriendListPlane : MonoBehaviour
{
    public ScreenShotData shotData;

    public void InitFriendListPlane(ScreenShotData data)
    {
        shotData = data;
    }
}
