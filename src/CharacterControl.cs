using System.Collections;
using System.Linq;
using NormeRa;
using SocktProtocol.WcUserPos;
using SynchronizationBehavior;
using UnityEngine;
using ZenretecPlayerSpace;

/// <summary>
/// The local player in the 3D world: its avatar (me), which the map follows, walked by the
/// Horizontal and Vertical axes while input is on; each move, and the stop after it, is sent to
/// the server (WcUserPos.move1; in a CTF game outside training, over the game's UDP) at most every
/// sendInterval seconds. The server may put the player back somewhere (a reset on the ground, or
/// from the sky).
/// </summary>
public class CharacterControl : SingletonBehaviour<CharacterControl>
{
    public float speed = 4f;
    public float sendInterval = 0.2f;

    public ZenretecPlayer me;

    /// <summary>The avatar's prop use and behaviour, as the scene's avatar has them (a module's own kinds).</summary>
    public System.Type usePropsType = typeof(ZenretecUseProps);
    public System.Type behaviourType = typeof(ZenretecBehaviour);
    public bool inputEnable = true;
    public bool OpenFly;

    private float lastSend;
    private Vector3 lastSent;
    private BehaviourState lastState = BehaviourState.Idle;
    private BehaviourState behaviourState = BehaviourState.Idle;
    public float parachuteSpeed = 5f;

    /// <summary>Called with the user's id when the local player has landed from the parachute.</summary>
    public static UnityEngine.Events.UnityAction<int> playerUseParachuteOver;
    private float landY;

    void Awake()
    {
        Instance = this;
        GameObject avatar = new GameObject("MyZenretec", typeof(CharacterController), typeof(ZenretecPlayer), typeof(ZenretecBody), typeof(AudioSource), typeof(ZenretecMovement), usePropsType, behaviourType, typeof(PlayerProps));
        avatar.layer = LayerMask.NameToLayer("MyZenretec");
        avatar.transform.SetParent(transform);
        new GameObject("Model", typeof(Animator)).transform.SetParent(avatar.transform);
        me = avatar.GetComponent<ZenretecPlayer>();
        MapManager.Reference = me.transform;
        if (UserManager.current != null)
        {
            Avatar3D.BuildAvatar.Instance.GetUserAttribute(UserManager.current.ID, attribute =>
            {
                if (me != null)
                {
                    me.Attribute = attribute;
                }
            });
        }
        lastSent = me.transform.position;
    }

    protected override void OnDestroy()
    {
        if (MapManager.Reference == (me == null ? null : me.transform))
        {
            MapManager.Reference = null;
        }
        base.OnDestroy();
    }

    void Update()
    {
        if (me == null)
        {
            return;
        }
        BehaviourState state = BehaviourState.Idle;
        moving = false;
        if (inputEnable)
        {
            Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
            if (move != Vector3.zero)
            {
                state = BehaviourState.Run;
                moving = true;
                me.GetComponent<CharacterController>().Move(move.normalized * speed * Time.deltaTime);
                me.transform.eulerAngles = new Vector3(0f, (float)(System.Math.Atan2(move.x, move.z) * 180.0 / System.Math.PI), 0f);
            }
        }
        if (state != behaviourState)
        {
            // A state of its own (sitting, drinking) lasts until the player moves or stops.
            behaviourState = state;
            me.Behavior.State = state;
            Debug.Log("[CharacterControl] state " + me.Behavior.State);
        }
        if (me.isOnParachute)
        {
            Land();
        }
        Vector3 pos = me.transform.position;
        if ((pos != lastSent || state != lastState) && Time.realtimeSinceStartup - lastSend >= sendInterval)
        {
            lastSend = Time.realtimeSinceStartup;
            lastSent = pos;
            lastState = state;
            Vector3 angles = me.transform.eulerAngles;
            // The special events' data (a drink, a drone ride) goes along after the position.
            float[] added = me.GetComponent<ZenretecMovement>().GetAddedData();
            float[] data = new float[] { (float)state, pos.x, pos.y, pos.z, angles.x, angles.y, angles.z };
            data = added.Length == 0 ? data : data.Concat(added).ToArray();
            // In a CTF game outside training the moves go over the game's UDP, which its start began.
            if (CTFGameManager.GameID != -1 && !CTFGameManager.Instance.isTrainMode)
            {
                CTFUDPManager.Instance.SendMoveData(new System.Collections.Generic.List<float[]> { data });
            }
            else
            {
                SocketManager.Instance.SendNetworkMessage(new Movement(data));
            }
        }
    }

    private bool moving;

    /// <summary>Whether the stick moved the player in the last frame.</summary>
    public bool InMovement(bool includeJump)
    {
        return moving;
    }

    /// <summary>Whether the transform is the local player's avatar.</summary>
    public bool IsMyself(Transform target)
    {
        return me != null && target == me.transform;
    }

    /// <summary>The player's interval between hits, from the prop's cooldown (no buff changes it).</summary>
    public float HandleHitIntervalTime(float time)
    {
        return time;
    }

    /// <summary>The local player takes the item (an empty one: nothing) in the hand or rides it.</summary>
    public void SetUseProp(MelvaVo.ItemData item, System.Action<bool> callback)
    {
        me.Props.SetUseProp(item, true, true, callback);
    }

    /// <summary>The server put the player back at a position.</summary>
    public void ResetResult(ResetPos data)
    {
        me.transform.position = Joined.ToVector3(data.user_pos);
    }

    /// <summary>The server put the player back in the sky over a position: the player falls from 50 above it.</summary>
    public void ResetSkyResult(ResetPos data)
    {
        landY = Joined.ToVector3(data.user_pos).y;
        me.transform.position = Joined.ToVector3(data.user_pos) + new Vector3(0f, 50f, 0f);
        me.Props.SetUseParachute(true);
    }

    /// <summary>Under the parachute the player sinks at parachuteSpeed; on the ground it lands.</summary>
    private void Land()
    {
        Vector3 pos = me.transform.position;
        pos.y = Mathf.Max(landY, pos.y - parachuteSpeed * Time.deltaTime);
        me.transform.position = pos;
        if (pos.y <= landY)
        {
            me.Props.OnParachuteLand();
            me.Props.DestroyUserParachute();
            Debug.Log("[CharacterControl] landed at " + pos);
            if (playerUseParachuteOver != null && UserManager.current != null)
            {
                playerUseParachuteOver(UserManager.current.ID);
            }
        }
    }

    /// <summary>A debuff takes the player's input for duration seconds.</summary>
    public IEnumerator Debuff(DebuffType debuff, int duration)
    {
        Debug.Log("[CharacterControl.Debuff] " + debuff + " for " + duration + "s");
        inputEnable = false;
        yield return new WaitForSeconds(duration);
        inputEnable = true;
    }
}
