using UnityEngine;

/// <summary>
/// A swing of the world: a player gets on (and sits on it, going where it goes), the rider's moves
/// swing it (data[0] is its angle), and the player gets down.
/// </summary>
public class Swing : MonoBehaviour
{
    public ZenretecPlayer rider;

    public void GetOn(ZenretecPlayer player)
    {
        if (player != null)
        {
            rider = player;
            player.transform.position = transform.position;
        }
    }

    public void GetDown(ZenretecPlayer player)
    {
        if (player != null && player == rider)
        {
            rider = null;
        }
    }

    public void UpdateMovement(int userId, float[] data)
    {
        if (rider != null && CharacterManager.main != null && CharacterManager.main.GetZenretecPlayer(userId) == rider && data != null && data.Length > 0)
        {
            transform.localEulerAngles = new Vector3(data[0], 0f, 0f);
        }
    }

    void LateUpdate()
    {
        if (rider != null)
        {
            rider.transform.position = transform.position;
        }
    }
}
