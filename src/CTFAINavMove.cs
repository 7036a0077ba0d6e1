/*
 * Drives a NavMeshAgent-controlled opponent in the capture-the-flag mode. Each frame Update picks
 * one behaviour by priority: low health first, then the local player being near, then carrying the
 * flag, and otherwise heading for the capture point. UpdateAIBehaviour turns that choice into a
 * destination and an animation state. CheckHealStation keeps its own cache of blood stations in
 * step with CTFBufferStationManager and steers toward the nearest one. InitAIMove must run before
 * StartMove, which arms the per-frame logic; ResetAIState pauses everything and ResetPos resumes
 * it one second later.
 */
using System.Collections.Generic;
using CTFGameSpace;
using UnityEngine;
using UnityEngine.AI;
using ZenretecPlayerSpace;

public class CTFAINavMove:MonoBehaviour
{
    public enum AIBehaviourState
    {
        None,
        Capture,
        Attack,
        LookingForBuff,
        Back
    }
    /// <summary>
    /// Back and Capture are only applied on entry, so this value keeps them from re-setting the
    /// same destination every frame.
    /// </summary>
    private AIBehaviourState currenState;

    /// <summary>
    /// Used only when it holds exactly two entries: index 0 is the return target for Back and index
    /// 1 the target for Capture.
    /// </summary>
    public Transform[] destPos = new Transform[0];
    public NavMeshAgent AIAgent;
    private CTFZenretecUseProps AIProps;
    private CTFPlayerBehaviour AIPlayerBehaviour;

    private const float FOLLOWDISTANCE = 8f;

    /// <summary>
    /// Counts FollowPlayerBehaviour calls. Attack is re-applied every frame, so reaching
    /// ATTACKINTERVAL (10) uses a prop about every tenth frame while attacking.
    /// </summary>
    private int attackCount = 0;
    private bool isStartMove = false;
    /// <summary>
    /// Last animation state applied, combined with the next one to form the state machine key.
    /// </summary>
    private SynchronizationBehavior.BehaviourState newState;

    /// <summary>
    /// Station ID to position, for stations whose next buffer is the blood type and whose buff
    /// object exists.
    /// </summary>
    Dictionary<int, Vector3> healStaionDic = new Dictionary<int, Vector3>();

    float minDistance = 1000f;

    /// <summary>
    /// currentStaionID is the nearest cached station from the latest scan. lastStaionID is the one
    /// already sent to the agent, or -1 when a new destination may be set.
    /// </summary>
    int currentStaionID = -1;
    int lastStaionID = -1;

    int ATTACKINTERVAL = 10;

    Vector3 blueBasePos = new Vector3(1119.67f, 102.62f, -1151.88f);

    private int userID;

    private Animator[] _anima;
    /// <summary>
    /// Fetched lazily from ZenretecBody and cached once non-null; if the body is absent, the lookup
    /// repeats on the next access.
    /// </summary>
    Animator[] anima
    {
        get
        {
            if (_anima == null)
            {
                ZenretecBody body = GetComponent<ZenretecBody>();
                if (body != null)
                {
                    _anima = body.anima;
                }
            }
            return _anima;
        }
    }

    /// <summary>
    /// Writes the integer for the key "&lt;previous&gt;_&lt;next&gt;", e.g. "Idle_Run", to the
    /// "state" parameter of every non-null animator. newState advances only when animators exist,
    /// so later keys start from the last state actually applied.
    /// </summary>
    void SetAnimaInteger(SynchronizationBehavior.BehaviourState _state)
    {
        if (anima != null)
        {
            int newAnimaInteger = SynchronizationBehavior.StateMachine.GetStateMachineInt(newState + "_" + _state);
            for (int i = 0; i < anima.Length; i++)
            {
                if (anima[i])
                {
                    anima[i].SetInteger("state", newAnimaInteger);
                }
            }
            newState = _state;
        }
    }

    void OnDestroy()
    {
        destPos=null;
        AIAgent=null;
        _anima=null;
        AIProps=null;
        AIPlayerBehaviour=null;

        if (healStaionDic != null)
        {
            healStaionDic.Clear();
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    public void InitAIMove(UnityEngine.AI.NavMeshAgent agent, Transform[] dest)
    {
        AIAgent = agent;
        destPos = dest;
    } 

    /// <summary>
    /// Resets to None so the first UpdateAIBehaviour call is never skipped by its repeat guard, and
    /// holds the agent still until a destination is chosen.
    /// </summary>
    public void StartMove()
    {
        if (AIAgent == null)
            return;
        AIPlayerBehaviour = GetComponent<CTFPlayerBehaviour>();
        AIProps = GetComponent<CTFZenretecUseProps>();
        currenState = AIBehaviourState.None;
        SetAnimaInteger(SynchronizationBehavior.BehaviourState.Idle);
        AIAgent.Stop();
        isStartMove = true;
    }

    /// <summary>
    /// Runs every frame while LookingForBuff. It first syncs the cache: a station is added when its
    /// next buffer is blood and the buff object exists, and removed otherwise. It then picks the
    /// closest entry, e.g. with stations 12 and 30 units away the 12-unit one becomes
    /// currentStaionID.
    /// </summary>
    void CheckHealStation()
    {
        minDistance = 1000f;

        SetAnimaInteger(SynchronizationBehavior.BehaviourState.Run);

        foreach (var tempBuff in CTFBufferStationManager.Instance.stationDic)
        {
            if (tempBuff.Value.nextBuffer != null)
            {
                if (tempBuff.Value.nextBuffer.buff_type == (int)CTFBufferDataType.blood && tempBuff.Value.buffObj != null)
                {
                    if (!healStaionDic.ContainsKey(tempBuff.Key))
                    {
                        healStaionDic.Add(tempBuff.Key, tempBuff.Value.transform.position);
                    }
                }
                else
                {
                    if (healStaionDic.ContainsKey(tempBuff.Key))
                    {
                        healStaionDic.Remove(tempBuff.Key);
                    }
                }
            }
            else
            {
                if (healStaionDic.ContainsKey(tempBuff.Key))
                {
                    healStaionDic.Remove(tempBuff.Key);
                }
            }
        }

        foreach (var tempHeal in healStaionDic)
        {
            if (Vector3.Distance(transform.position, tempHeal.Value) < minDistance)
            {
                minDistance = Vector3.Distance(transform.position, tempHeal.Value);
                currentStaionID = tempHeal.Key;
            }
        }

        // The station targeted earlier has left the cache, so a new destination is allowed.
        if (lastStaionID != -1 && !healStaionDic.ContainsKey(lastStaionID))
        {
            lastStaionID = -1;
        }

        // A destination is set only when none has been chosen yet or the chosen station has left
        // healStaionDic (lastStaionID is -1), so the agent does not re-target every frame. Update clears both IDs while the path is
        // unfinished.
        if (currentStaionID != -1 && lastStaionID == -1 && lastStaionID != currentStaionID && healStaionDic.ContainsKey(currentStaionID))
        {
            lastStaionID = currentStaionID;
            AIAgent.SetDestination(healStaionDic[currentStaionID]);
        }

    }

    /// <summary>
    /// Within 4 units the agent stops and turns toward the player at its own height, rotating only
    /// about the vertical axis; farther away it runs to the player.
    /// </summary>
    public void FollowPlayerBehaviour(Vector3 playerPos)
    {
        if (Vector3.Distance(transform.position, playerPos) < 4)
        {
            SetAnimaInteger(SynchronizationBehavior.BehaviourState.Idle);
            AIAgent.Stop();
            transform.LookAt(new Vector3(playerPos.x, transform.position.y, playerPos.z));
        }
        else
        {
            SetAnimaInteger(SynchronizationBehavior.BehaviourState.Run);
            AIAgent.SetDestination(playerPos);
        }
        attackCount++;
        if (attackCount >= ATTACKINTERVAL && AIProps != null)
        {
            AIProps.Use(playerPos + Vector3.up * 0.5f);
            attackCount = 0;
        }
    }

    private void UpdateAIBehaviour(AIBehaviourState nextState)
    {
        // Attack and LookingForBuff fall through on every call so they track the moving player and
        // the station list; Back and Capture have fixed targets and are set once per entry.
        if (currenState == nextState && (nextState == AIBehaviourState.Back || nextState == AIBehaviourState.Capture))
        {
            return;
        }

        currenState = nextState;

        // Undoes the Stop from StartMove or FollowPlayerBehaviour and gives rotation back to the
        // agent after LookAt.
        AIAgent.Resume();
        AIAgent.updateRotation = true;

        switch (currenState)
        {
            case AIBehaviourState.Attack:
                FollowPlayerBehaviour(CTFPlayerManager.Instance.myZenretec.transform.position);
                break;
            case AIBehaviourState.Back:
                // Returns to destPos[0] while it is active in the hierarchy, otherwise to
                // blueBasePos.
                if (destPos.Length == 2)
                {
                    if (destPos[0].gameObject.activeInHierarchy)
                    {
                        AIAgent.SetDestination(destPos[0].transform.position);
                    }
                    else
                    {
                        AIAgent.SetDestination(blueBasePos);
                    }
                }
                SetAnimaInteger(SynchronizationBehavior.BehaviourState.Run);
                break;
            case AIBehaviourState.Capture:
                if (destPos.Length == 2)
                    AIAgent.SetDestination(destPos[1].transform.position);
                SetAnimaInteger(SynchronizationBehavior.BehaviourState.Run);
                break;
            case AIBehaviourState.LookingForBuff:
                CheckHealStation();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (AIAgent != null && destPos != null && isStartMove)
        {
            // The branch order sets priority: HP at or below 50 beats a nearby player, which beats
            // carrying the flag.
            if (AIPlayerBehaviour != null && AIPlayerBehaviour.MyHp <= 50)
            {
                UpdateAIBehaviour(AIBehaviourState.LookingForBuff);
            }
            else if (Vector3.Distance(transform.position, CTFPlayerManager.Instance.myZenretec.transform.position) < FOLLOWDISTANCE)
            {
                UpdateAIBehaviour(AIBehaviourState.Attack);
            }
            else if (AIPlayerBehaviour != null && AIPlayerBehaviour.IsHaveFlag)
            {
                UpdateAIBehaviour(AIBehaviourState.Back);
            }
            else
            {
                UpdateAIBehaviour(AIBehaviourState.Capture);
            }

            if (AIAgent.pathPending)
            {
                //如果寻路中，还未生成地图，不进行停止判断
                return;
            }

            float remainingDistance = AIAgent.remainingDistance;
            if (remainingDistance == Mathf.Infinity || remainingDistance - AIAgent.stoppingDistance > float.Epsilon
                || AIAgent.pathStatus != NavMeshPathStatus.PathComplete)
            {
                remainingDistance = AIAgent.remainingDistance;

                if (AIBehaviourState.LookingForBuff == currenState)
                {
                    currentStaionID = -1;
                    lastStaionID = -1;
                    minDistance = 1000f;
                }
            }
        }

    }

    /// <summary>
    /// Disables the agent and clears the state. Invoke finds ResetPos by name, so the string must
    /// change if that method is renamed.
    /// </summary>
    public void ResetAIState()
    {
        AIAgent.Stop();
        isStartMove = false;
        currenState = AIBehaviourState.None;
        SetAnimaInteger(SynchronizationBehavior.BehaviourState.Idle);
        AIAgent.enabled = false;
        Invoke("ResetPos", 1);
    }

    /// <summary>
    /// Clears the old path before resuming. ResetAIState left currenState at None, so the Capture
    /// request is applied, not skipped.
    /// </summary>
    void ResetPos()
    {
        AIAgent.enabled = true;
        AIAgent.ResetPath();
        AIAgent.Resume();
        isStartMove = true;
        UpdateAIBehaviour(AIBehaviourState.Capture);
    }

}
