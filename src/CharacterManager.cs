using UnityEngine;

/// <summary>
/// Holds the other players' avatars in the 3D world, each a child object named after its user id.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    public static CharacterManager main;

    void Awake()
    {
        main = this;
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>The avatar of a user, or null when the user has none here.</summary>
    public ZenretecPlayer GetZenretecPlayer(int id)
    {
        Transform avatar = transform.Find(id.ToString());
        return avatar == null ? null : avatar.GetComponent<ZenretecPlayer>();
    }

    /// <summary>Removes every avatar: at once when immediate, else at the end of the frame.</summary>
    public void Clear(bool immediate)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GameObject avatar = transform.GetChild(i).gameObject;
            avatar.transform.SetParent(null);
            if (immediate)
            {
                DestroyImmediate(avatar);
            }
            else
            {
                Destroy(avatar);
            }
        }
    }
}
