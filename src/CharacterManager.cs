using System.Collections.Generic;
using SocktProtocol.WcUserLevel;
using SocktProtocol.WcUserPos;
using UnityEngine;
using ZenretecPlayerSpace;

/// <summary>
/// Holds the other players' avatars in the 3D world, each a child object named after its user id,
/// and the users' levels. An avatar stands where its user joined and goes where its user moves.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    public static CharacterManager main;

    private readonly Dictionary<int, LevelData_Receive> levels = new Dictionary<int, LevelData_Receive>();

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

    /// <summary>The avatar of a user, or null when the user has none here; the local player's is CharacterControl's.</summary>
    public ZenretecPlayer GetZenretecPlayer(int id)
    {
        if (CharacterControl.hasInstance && CharacterControl.main.me != null && UserManager.current != null && id == UserManager.current.ID)
        {
            return CharacterControl.main.me;
        }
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

    /// <summary>Another user's avatar, where the user is; the local player has none here.</summary>
    public void AddCharacter(MoveData data)
    {
        if (UserManager.current != null && data.user_id == UserManager.current.ID)
        {
            return;
        }
        ZenretecPlayer player = GetZenretecPlayer(data.user_id);
        if (player == null)
        {
            GameObject avatar = new GameObject(data.user_id.ToString(), typeof(CharacterController), typeof(ZenretecPlayer), typeof(ZenretecBody));
            avatar.layer = LayerMask.NameToLayer("Zenretec");
            avatar.transform.SetParent(transform);
            player = avatar.GetComponent<ZenretecPlayer>();
            Avatar3D.BuildAvatar.Instance.GetUserAttribute(data.user_id, attribute =>
            {
                if (player != null)
                {
                    player.Attribute = attribute;
                    player.Body.Initialize(attribute);
                }
            });
            Debug.Log("[CharacterManager.AddCharacter] user " + data.user_id + " at " + data.GetCurrentPosition());
        }
        player.transform.position = data.GetCurrentPosition();
        player.transform.eulerAngles = data.GetRotation();
    }

    /// <summary>Removes a user's avatar: at once when immediate, else at the end of the frame.</summary>
    public void DestroyCharacter(int userId, bool immediate)
    {
        Transform avatar = transform.Find(userId.ToString());
        if (avatar == null)
        {
            return;
        }
        Debug.Log("[CharacterManager.DestroyCharacter] user " + userId);
        avatar.SetParent(null);
        if (immediate)
        {
            DestroyImmediate(avatar.gameObject);
        }
        else
        {
            Destroy(avatar.gameObject);
        }
    }

    /// <summary>Moves a user's avatar: data is [state, x, y, z, angle x, angle y, angle z].</summary>
    public void SomeoneMove(int userId, float[] data)
    {
        ZenretecPlayer player = GetZenretecPlayer(userId);
        if (player == null || data == null || data.Length < 4 || player == (CharacterControl.hasInstance ? CharacterControl.main.me : null))
        {
            return;
        }
        player.transform.position = new Vector3(data[1], data[2], data[3]);
        Debug.Log("[CharacterManager.SomeoneMove] user " + userId + " to " + player.transform.position);
        if (data.Length >= 7)
        {
            player.transform.eulerAngles = new Vector3(data[4], data[5], data[6]);
        }
    }

    /// <summary>Sends the local player's state bs now (an emote that the others play).</summary>
    public void SendBehaviourState(SynchronizationBehavior.BehaviourState bs)
    {
        ZenretecMovement movement = CharacterControl.hasInstance && CharacterControl.main.me != null ? CharacterControl.main.me.GetComponent<ZenretecMovement>() : null;
        if (movement == null)
        {
            return;
        }
        movement.SetAddData(SynchronizationBehavior.SpecialEvent.ParameterBehaviour, null, null, bs);
        movement.SendData();
        movement.CancelSpecialEvent(SynchronizationBehavior.SpecialEvent.ParameterBehaviour);
    }

    /// <summary>Another user comes down from the sky at the given position.</summary>
    public void SomeOneOnParachute(ResetPos data)
    {
        ZenretecPlayer player = GetZenretecPlayer(data.user_id);
        if (player != null)
        {
            player.transform.position = Joined.ToVector3(data.user_pos);
        }
    }

    /// <summary>The player's shadow ("Shadow" under the avatar) takes the size of what the player stands on.</summary>
    public void DoZenretecShadow(ZenretecPlayer player, bool mySelf)
    {
        if (player == null)
        {
            return;
        }
        Transform shadow = player.transform.Find("Shadow");
        if (shadow == null)
        {
            shadow = new GameObject("Shadow").transform;
            shadow.SetParent(player.transform);
            shadow.localPosition = Vector3.zero;
        }
        CharacterController cc = player.GetComponent<CharacterController>();
        float size = cc != null ? cc.radius * 2f : 1f;
        shadow.localScale = new Vector3(size, 1f, size);
    }

    /// <summary>The level kept for a user: level 1 with no experience until one is set.</summary>
    public LevelData_Receive GetLevelDataFromLocal(int userId)
    {
        LevelData_Receive data;
        if (!levels.TryGetValue(userId, out data))
        {
            data = new LevelData_Receive { user_id = userId, data = new int[] { 1, 0, 0, 0 } };
            levels[userId] = data;
        }
        return data;
    }

    public void SetLevelData(LevelData_Receive data)
    {
        levels[data.user_id] = data;
        ZenretecPlayer player = GetZenretecPlayer(data.user_id);
        if (player != null)
        {
            player.LevelData = data;
        }
    }
}
