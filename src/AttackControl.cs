using NormeRa;
using UnityEngine;

/// <summary>
/// The results of attacks that the server sends: a hurt value below 0 is damage, 0 a dodge and
/// above 0 hit points given back. An NPC's hit points change, and a player's (MyHp) where
/// CharacterManager has it; the local player sees each result that concerns them as a tip.
/// </summary>
public static class AttackControl
{
    public static void CompleteAttack(RoleType attackerType, int attackerId, RoleType targetType, int targetId, int hurt)
    {
        Debug.Log("[AttackControl.CompleteAttack] " + attackerType + " " + attackerId + " -> " + targetType + " " + targetId + ": " + hurt);
        if (targetType != RoleType.Zenretec && MobileNPCManager.main != null)
        {
            GameObject npc = MobileNPCManager.main.GetMobileNPC(targetId);
            NPCController controller = npc == null ? null : npc.GetComponent<NPCController>();
            if (controller != null)
            {
                controller.IncreaseHP(hurt);
            }
        }
        ZenretecPlayer player = targetType == RoleType.Zenretec && CharacterManager.main != null ? CharacterManager.main.GetZenretecPlayer(targetId) : null;
        if (player != null)
        {
            player.MyHp = Mathf.Max(0, player.MyHp + hurt);
            Debug.Log("[AttackControl.CompleteAttack] user " + targetId + ": HP " + player.MyHp);
        }
        if (IsMe(attackerType, attackerId) || IsMe(targetType, targetId))
        {
            PopupEx.ShowTips(hurt == 0 ? "MISS" : hurt > 0 ? "+" + hurt : hurt.ToString(), hurt < 0 && IsMe(targetType, targetId) ? StringType.error : StringType.positive);
        }
    }

    /// <summary>The local player or an NPC is hit; a debuff on the local player takes its input for duration seconds.</summary>
    public static void BeAttacked(RoleType attackerType, int attackerId, RoleType targetType, int targetId, int hurt, DebuffType debuff, int duration)
    {
        CompleteAttack(attackerType, attackerId, targetType, targetId, hurt);
        if (debuff != DebuffType.No && IsMe(targetType, targetId) && CharacterControl.hasInstance)
        {
            CharacterControl.main.StartCoroutine(CharacterControl.main.Debuff(debuff, duration));
        }
    }

    /// <summary>The local player lost coins and items.</summary>
    public static void LossProperty(int coins, string[] items)
    {
        if (UserManager.current != null && UserManager.current.gameData != null)
        {
            UserManager.current.gameData.amount_coin -= coins;
        }
        PopupEx.ShowTips("-" + coins + " coins" + (items == null || items.Length == 0 ? "" : ", " + string.Join(", ", items)), StringType.error);
    }

    /// <summary>The monster can be caught now: its controller says so.</summary>
    public static void EnableCatch(int npcId, string msg)
    {
        NPCController controller = GetNPC(npcId);
        if (controller != null)
        {
            controller.canCatch = true;
        }
        if (!string.IsNullOrEmpty(msg))
        {
            PopupEx.ShowTips(msg, StringType.positive);
        }
    }

    /// <summary>The monster stops chasing its target.</summary>
    public static void LoseHatred(int npcId)
    {
        NPCController controller = GetNPC(npcId);
        if (controller != null)
        {
            controller.Follow(null, 0f, null, SynchronizationBehavior.BehaviourState.Idle, 1f, 0f);
        }
    }

    static NPCController GetNPC(int npcId)
    {
        GameObject npc = MobileNPCManager.main == null ? null : MobileNPCManager.main.GetMobileNPC(npcId);
        return npc == null ? null : npc.GetComponent<NPCController>();
    }

    static bool IsMe(RoleType type, int id)
    {
        return type == RoleType.Zenretec && UserManager.current != null && id == UserManager.current.ID;
    }
}
