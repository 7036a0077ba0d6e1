/*
 * Registers five attack-related server messages on Awake and turns each one into a call on the
 * static AttackControl class. Every handler parses the payload into its protocol object, does
 * nothing when parsing yields null, and passes the getter values on unchanged. Damage, debuffs,
 * asset loss, catch enabling and hatred loss are therefore all applied by AttackControl rather
 * than here.
 */
using FenreLin;
using DG.Tweening;
using SocktProtocol;
using SocktProtocol.WcAttack;
using UnityEngine;
using FenreLin.Language;
using NormeRa;

/// <summary>
/// 处理与攻击有关的socket数据
/// </summary>
public class SocketHandlerWcAttack : SocketMessageHandler
{
    private void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcAttack.attack, AttackResult);
        SocketManager.Instance.RegisterMsgCallBack(WcAttack.getHurt, GetHurt);
        SocketManager.Instance.RegisterMsgCallBack(WcAttack.lossSomething, LossSomething);
        SocketManager.Instance.RegisterMsgCallBack(WcAttack.enableCatch, EnableCatch);
        SocketManager.Instance.RegisterMsgCallBack(WcAttack.loseHatred, HatredLosed);
    }
    
    /// <summary>
    /// 处理攻击结果数据
    /// </summary>
    bool AttackResult(MsgObject txt)
    {
        // A Hurt payload carries both sides of the hit: the attacker and the target are each
        // identified by a type plus an ID, followed by the damage value.
        Hurt json = txt.ReadObject<Hurt>();
        if (json != null)
        {
            AttackControl.CompleteAttack(json.GetAttackerType(), json.GetAttackerID(), json.GetTargetType(), json.GetTargetID(), json.GetHurtValue());
        }
        // Returns true whether or not the payload parsed.
        return true;
    }
    /// <summary>
    /// 被攻击
    /// </summary>
    bool GetHurt(MsgObject txt)
    {
        // Unlike AttackResult, this payload also carries a debuff type and its duration, which go
        // in as the last two arguments of BeAttacked.
        DebuffHurt json = txt.ReadObject<DebuffHurt>();
        if (json != null)
        {
            AttackControl.BeAttacked(
                                json.GetAttackerType(), 
                                json.GetAttackerID(), 
                                json.GetTargetType(), 
                                json.GetTargetID(), 
                                json.GetHurtValue(), 
                                json.GetDebuffType(), 
                                json.GetDebuffDuration());
        }
        return true;
    }
    /// <summary>
    /// 损失资产
    /// </summary>
    bool LossSomething(MsgObject txt)
    {
        SocktProtocol.WcAttack.Loss json = txt.ReadObject<SocktProtocol.WcAttack.Loss>();
        if (json != null)
        {
            AttackControl.LossProperty(json.coins, json.item_list);
        }
        return true;
    }
    /// <summary>
    /// 使怪物可抓取
    /// </summary>
    bool EnableCatch(MsgObject txt)
    {
        AttackMessage json = txt.ReadObject<AttackMessage>();
        if (json != null)
        {
            AttackControl.EnableCatch(json.npc_id, json.msg);
        }
        return true;
    }
    /// <summary>
    /// 失去仇恨值
    /// </summary>
    bool HatredLosed(MsgObject txt)
    {
        NPC npc = txt.ReadObject<NPC>();
        if (npc != null)
        {
            AttackControl.LoseHatred(npc.npc_id);
        }
        return true;
    }
}
