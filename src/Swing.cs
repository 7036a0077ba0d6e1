using UnityEngine;

/// <summary>
/// A swing of the world: a player gets on (sits on it, moving with it), the rider's moves swing it
/// (data[0] is its angle), and the player gets down where the swing is.
/// </summary>
public class Swing : MonoBehaviour
{
    public ZenretecPlayer rider;

    public void GetOn(ZenretecPlayer player)
    {
        if (player == null)
        {
            return;
        }
        rider = player;
        player.transform.SetParent(transform);
        player.transform.localPosition = Vector3.zero;
    }

    public void GetDown(ZenretecPlayer player)
    {
        if (player == null || player != rider)
        {
            return;
        }
        rider = null;
        player.transform.SetParent(CharacterManager.main == null ? null : CharacterManager.main.transform);
    }

    public void UpdateMovement(int userId, float[] data)
    {
        if (rider != null && rider.name == userId.ToString() && data != null && data.Length > 0)
        {
            transform.localEulerAngles = new Vector3(data[0], 0f, 0f);
        }
    }
}
