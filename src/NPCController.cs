using SocktProtocol.WcNpcControl;
using SynchronizationBehavior;
using UnityEngine;

/// <summary>
/// The base of the NPCs that walk the world: a state (idle, walking, running…) that lasts a while
/// in a direction, or a target to follow, moved through the CharacterController at moveSpeed,
/// falling while not grounded; hit points that come back every second when useHP is set.
/// </summary>
public class NPCController : MonoBehaviour
{
    private const float gravity = 9.8f;

    /// <summary>The NPC as the server created it.</summary>
    public CreateNPC info;
    public bool openMoveAI = true;
    public bool useHP = true;
    public float baseMoveSpeed = 2f;
    /// <summary>Set when the server lets the player catch it.</summary>
    public bool canCatch;

    protected CharacterController controller;
    protected Animation ani;
    protected float moveSpeed;
    protected int maxHP;
    protected int hpRecovery;
    protected float lastRecoveryHPTime;
    protected CollisionFlags collisionFlags;

    private float stateTime;
    private float speedIncrease = 1f;
    private Vector3 direction;
    private Transform followTarget;
    private float followDistance;

    public BehaviourState CurrentState { get; set; }

    /// <summary>Takes a state for time seconds, heading in direction at speedIncrease times the speed.</summary>
    public void SetMotionState(BehaviourState state, float time, Vector3 direction, float speedIncrease)
    {
        followTarget = null;
        CurrentState = state;
        stateTime = time;
        this.direction = direction;
        this.speedIncrease = speedIncrease;
    }

    /// <summary>Walks after target until within distance; a null target stops following.</summary>
    public void Follow(Transform target, float distance, System.Action arrived, BehaviourState state, float speedIncrease, float time)
    {
        followTarget = target;
        followDistance = distance;
        CurrentState = target == null ? BehaviourState.Idle : state;
        this.speedIncrease = speedIncrease;
        stateTime = time;
    }

    /// <summary>Idle or a walk in a random direction, for 2 to 6 seconds.</summary>
    protected void RandomState()
    {
        bool walk = Random.Range(0, 2) == 1;
        Quaternion turn = Quaternion.Euler(0f, Random.Range(0, 360), 0f);
        SetMotionState(walk ? BehaviourState.Walk : BehaviourState.Idle, Random.Range(2f, 6f), walk ? turn * Vector3.forward : Vector3.zero, 1f);
    }

    protected virtual void Update()
    {
        if (useHP && info != null && hpRecovery > 0 && info.hp < maxHP && Time.realtimeSinceStartup - lastRecoveryHPTime >= 1f)
        {
            lastRecoveryHPTime = Time.realtimeSinceStartup;
            IncreaseHP(hpRecovery);
        }

        Vector3 motion = Vector3.zero;
        if (followTarget != null)
        {
            Vector3 toTarget = followTarget.position - transform.position;
            toTarget.y = 0f;
            if (toTarget.magnitude > followDistance)
            {
                motion = toTarget.normalized * moveSpeed * speedIncrease * Time.deltaTime;
            }
        }
        else if (stateTime > 0f)
        {
            stateTime -= Time.deltaTime;
            if (CurrentState != BehaviourState.Idle)
            {
                motion = direction * moveSpeed * speedIncrease * Time.deltaTime;
            }
            if (stateTime <= 0f)
            {
                if (openMoveAI)
                {
                    RandomState();
                }
                else
                {
                    CurrentState = BehaviourState.Idle;
                }
            }
        }
        if (motion != Vector3.zero && !Raycast(transform.position, motion, motion.magnitude))
        {
            motion = Vector3.zero;
        }
        if (controller != null && !IsGrounded())
        {
            motion.y -= gravity * Time.deltaTime;
        }
        if (controller != null && motion != Vector3.zero)
        {
            collisionFlags = controller.Move(motion);
        }
    }

    protected virtual bool IsGrounded()
    {
        return controller.isGrounded;
    }

    /// <summary>Adds to the hit points (a negative value hurts), between 0 and the most; at 0 the NPC goes.</summary>
    public virtual void IncreaseHP(int value)
    {
        if (info == null)
        {
            return;
        }
        info.hp = Mathf.Clamp(info.hp + value, 0, maxHP);
        Debug.Log("[NPCController.IncreaseHP] " + info.id + ": " + info.hp + "/" + maxHP);
        if (info.hp == 0)
        {
            ToDestroyNPC(info.id, false);
        }
    }

    public virtual void ResetHP()
    {
    }

    /// <summary>Whether the NPC may move from start in directon by radius.</summary>
    protected virtual bool Raycast(Vector3 start, Vector3 directon, float radius)
    {
        return true;
    }

    protected virtual void ToDestroyNPC(int id, bool cancelControl)
    {
        Destroy(gameObject);
    }

    protected virtual void OnDestroy()
    {
        followTarget = null;
    }
}
