/*
 * Receives mobile NPC messages from the server and passes them to MobileNPCManager.main, which
 * handles creating, moving, killing, reviving and controlling these NPCs. Each handler parses a
 * small protocol object and forwards its NPC ID along with any extra data. Movement for a single
 * NPC can be frozen through its MobileNPCMovement component. NPC creation is the only case that
 * depends on the current game module.
 */
using Quest;
using SocktProtocol;
using SocktProtocol.WcNpcControl;
using UnityEngine;
using FenreLin;

/// <summary>
/// 客户端接收来自服务器的npc数据
/// </summary>
public class SocketHandlerWcNpcControl : SocketMessageHandler
{
    void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.createNpc1, AddMobileNPCs);
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.npcMove1, MobileNPCMove);
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.killedNpc, KillMobileNPC);
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.haveNpcRevive, NpcRevive);
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.forbidden, Forbidden);
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.cancelControl, CancelControl);
        SocketManager.Instance.RegisterMsgCallBack(WcNpcControl.haveNpcControl, DealHaveANPCControl);
    }

    /// <summary>
    /// 添加流动npc
    /// </summary>
    /// <param name="json"></param>
    bool AddMobileNPCs(MsgObject txt)
    {
        AgreeCreateNPC json = txt.ReadObject<AgreeCreateNPC>();
        if (json != null)
        {
            // In the InstanceGame01 module, the whole creation reply is dispatched as a
            // CreateNPCPriateMobile event instead of being added through MobileNPCManager.
            if (ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.InstanceGame01)
            {
                EventDispatcher.Instance.DispatchEvent("CreateNPCPriateMobile", json);
            }
            else
            {
                MobileNPCManager.main.AddMobileNPCs(json.create_data);
            }
        }
        return true;
    }

    /// <summary>
    /// 流动的NPC移动
    /// </summary>
    /// <param name="json"></param>
    bool MobileNPCMove(MsgObject txt)
    {
        Movement json = txt.ReadObject<Movement>();
        // Replies with a null or empty movement list are dropped, so MobileNPCMove only ever
        // receives at least one movement entry.
        if (json != null && json.data != null && json.data.Count > 0)
        {
            MobileNPCManager.main.MobileNPCMove(json.npc_id, json.data);
        }
        return true;
    }

    /// <summary>
    /// NPC被击败了,及时删除它
    /// </summary>
    /// <param name="json"></param>
    bool KillMobileNPC(MsgObject txt)
    {
        KillNpc json = txt.ReadObject<KillNpc>();
        if (json != null)
        {
            // The NPC object is destroyed first, with false as the second argument, and only then
            // is OnNPCBeKilled told about the same ID.
            MobileNPCManager.main.DestroyMobileNPC(json.npc_id, false);

            MobileNPCManager.main.OnNPCBeKilled(json.npc_id);
        }
        return true;
    }

    /// <summary>
    /// npc复活
    /// </summary>
    bool NpcRevive(MsgObject txt)
    {
        ReviveNPC json = txt.ReadObject<ReviveNPC>();
        if (json != null)
        {
            // Passes the NPC type, chunk position and model ID to the manager's resurrection wait,
            // together with the NPC ID.
            MobileNPCManager.main.WaitingResurrection(json.npc_id, json.type, json.GetChunkPos(), json.model_id);
        }
        return true;
    }

    bool ResetNpc(MsgObject txt)
    {
        MobileNPCManager.main.Clear();
        // Requests for the message range are added only inside the UpdateConfig callback, so they
        // run after the configuration update finishes rather than right after Clear.
        MobileNPCManager.main.UpdateConfig(() =>
        {
            MobileNPCManager.main.AddRequests(MapManager.main.GetMessgeRange(), EditTerrain.serverChunkSize);
        });
        return true;
    }

    /// <summary>
    /// 管理端设置禁止上传所有NPC移动信息及位置消息
    /// </summary>
    bool Forbidden(MsgObject txt)
    {
        ForbiddenUpload json = txt.ReadObject<ForbiddenUpload>();
        if (json != null)
        {
            // Nothing happens if the NPC is not loaded or has no MobileNPCMovement component;
            // otherwise the duration goes to its Forbidden method.
            GameObject npc = MobileNPCManager.main.GetMobileNPC(json.npc_id);
            if (npc != null)
            {
                MobileNPCMovement movement = npc.GetComponent<MobileNPCMovement>();
                if (movement != null)
                {
                    movement.Forbidden(json.duration);
                }
            }
        }
        return true;
    }
    bool CancelControl(MsgObject txt)
    {
        // The KillNpc type is reused here only to read npc_id.
        KillNpc k = txt.ReadObject<KillNpc>();
        if (k != null)
        {
            MobileNPCManager.main.CancelControl(k.npc_id);
        }
        return true;
    }

    bool DealHaveANPCControl(MsgObject obj)
    {
        ReceiveANpcControlClass r = obj.ReadObject<ReceiveANpcControlClass>();
        if (r != null)
        {
            MobileNPCManager.main.DealHaveANPCControl(r.npc_id, r.model_id);
        }
        return true;
    }
}
