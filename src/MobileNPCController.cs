/*
 * NPC controller for roaming NPCs built on a CharacterController plus a MobileNPCMovement
 * component. Start picks a random AI state or stays idle, reads HP recovery and maximum from
 * per-type tables, and fills or hides the head UI. Each frame the NPC asks MobileNPCManager to
 * remove it once it leaves the map's message range, then runs the base update. HP changes are
 * pushed to the head UI, and grounding and terrain checks are specialised for chunk terrain and
 * liquid blocks.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(MobileNPCMovement))]
public class MobileNPCController : NPCController
{
    private NpcHeadUI headUI;

    /// <summary>
    /// When useHP is set, info must already be assigned before Start runs, because its type, level
    /// and hp are read here.
    /// </summary>
    void Start()
    {
        controller = GetComponent<CharacterController>();
        ani = GetComponent<Animation>();

        // 开启随机状态AI
        if (openMoveAI)
        {
            // Selecting animation.
            RandomState();
        }
        else
        {
            CurrentState = SynchronizationBehavior.BehaviourState.Idle;
        }

        headUI = GetComponentInChildren<NpcHeadUI>();

        // Recovery rate and cap come from per-type tables; the head UI then shows "<type>
        // LV<level>" and current over maximum HP.
        if (useHP)
        {
            lastRecoveryHPTime = Time.realtimeSinceStartup;
            hpRecovery = IxreDex.TerrainMobileNPC.GetHPRecovery(info.type);
            maxHP = IxreDex.TerrainMobileNPC.GetMaxHP(info.type);

            if (headUI != null)
            {
                headUI.SetName(info.type.ToString() + " LV" + info.level);
                headUI.SetEnergy(info.hp, maxHP);
            }
        }
        else if (headUI != null)
        {
            // Without HP tracking the whole head UI object is turned off.
            headUI.gameObject.SetActive(false);
        }

        moveSpeed = baseMoveSpeed;
    }

    /// <summary>
    /// Removes the movement component and the CharacterController before the base cleanup runs.
    /// </summary>
    protected override void OnDestroy()
    {
        MobileNPCMovement mobileNpcMovement = GetComponent<MobileNPCMovement>();
        if (mobileNpcMovement != null)
        {
            Destroy(mobileNpcMovement);
        }

        Destroy(controller);
        headUI = null;
        base.OnDestroy();
    }

    /// <summary>
    /// Leaving the message range asks the manager to remove this NPC by id; base.Update still runs
    /// in the same frame.
    /// </summary>
    protected override void Update()
    {
        // 如果MobileNPC已经弹出边界范围，就scripts销毁Prefab.
        if (MobileNPCManager.main != null && MapManager.main != null && !MapManager.main.InMessageRange(transform.position))
        {
            MobileNPCManager.main.DestroyMobileNPC(info.id, true);
        }

        base.Update();
    }
    
    protected override bool IsGrounded()
    {
        // Counts as grounded if the last move hit something below, the CharacterController reports
        // ground, or World.ComeDown returns false for this position.
        return (collisionFlags & CollisionFlags.Below) != 0 || controller.isGrounded || !World.ComeDown(transform.position, true);
    }

    public override void IncreaseHP(int value)
    {
        base.IncreaseHP(value);
        if (headUI != null)
        {
            headUI.SetEnergy(info.hp, maxHP);
        }
    }

    /// <summary>
    /// Refills HP to the table maximum without calling the base method, and does nothing while info
    /// is unset.
    /// </summary>
    public override void ResetHP()
    {
        if (info != null)
        {
            info.hp = maxHP;
            if (headUI != null)
            {
                headUI.SetEnergy(info.hp, maxHP);
            }
        }
    }

    /// <summary>
    /// Returns false only when a hit on the Chunk layer within radius lands on a liquid block; a
    /// miss or a non-liquid hit returns true. The local RaycastHit named info hides the inherited
    /// info field inside this method.
    /// </summary>
    protected override bool Raycast(Vector3 start, Vector3 directon, float radius)
    {
        RaycastHit info = new RaycastHit();
        int layer = 1 << LayerMask.NameToLayer("Chunk");
        
        // 只与Terrain碰撞
        if (Physics.Raycast(start, directon, out info, radius, layer))
        {
            Block block = World.GetBlock(info.point);
            if (block != null && block.Liquid)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Routes removal through MobileNPCManager.main, which must exist when this is called.
    /// </summary>
    protected override void ToDestroyNPC(int id, bool cancelControl)
    {
        MobileNPCManager.main.DestroyMobileNPC(id, cancelControl);
    }
}
