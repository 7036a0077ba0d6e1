/*
 * Handles item pickups and the delivery of unclaimed spoils. A pickup reply rewards only the local
 * player but removes the reward object on every client. Unclaimed spoils arrive as text entries
 * that a coroutine grants one per second.
 */
using Quest;
using SocktProtocol;
using SocktProtocol.WcUserGet;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenretecPickUp;
using FenreLin;
using FenreLin.Language;

/// <summary>
/// 玩家采集相关
/// </summary>
public class SocketHandlerWcUserGet : SocketMessageHandler
{
    void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcUserGet.collectItem, Collect);
        SocketManager.Instance.RegisterMsgCallBack(WcWorldSystemMessage.getUnreadSpoil, GetUnreadSpoil);
    }
    /// <summary>
    /// 捡到物品
    /// </summary>
    bool Collect(MsgObject txt)
    {
        ReceiveCollect json = txt.ReadObject<ReceiveCollect>();
        if (json != null)
        {
            // Only the collecting player's client moves the item to the backpack and raises the
            // dig-mine quest event; the DestroyReward call below runs for all users.
            if (json.user_id == UserManager.current.ID)
            {
                Vector3 pos = PickUpManager.main.GetRewardPosition(json.reward_key);
                Shop3DManager.Instance.HarvestToBackpack(json.item_id, pos, LanguangeEx.Lang(this, "RECEIVED_SOMETHING"), json.amount);
                EventDispatcher.Instance.DispatchEvent(QuestDigMineIn3dWorld.digMine.ToString(), json);

            }
            PickUpManager.main.DestroyReward(json.reward_key);
        }
        return true;
    }
    /// <summary>
    /// 收割未收割的物品
    /// </summary>
    bool GetUnreadSpoil(MsgObject txt)
    {
        SocktProtocol.WcWorldSystemMessage.ReceiveUnreadSpoil json = txt.ReadObject<SocktProtocol.WcWorldSystemMessage.ReceiveUnreadSpoil>();
        if (json != null)
        {
            StartCoroutine(Harvest(json.data));
        }
        return true;
    }
    /// <summary>
    /// Each entry is split on '_' and used only when it has exactly two parts; for example, "12_3"
    /// passes 12 and 3 to Shop3DManager.Harvest. Entries with any other number of parts are skipped
    /// without waiting. An entry whose part fails int.Parse is logged and still takes the
    /// one-second wait.
    /// </summary>
    IEnumerator Harvest(string[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            string[] packet = list[i].Split('_');
            if (packet.Length == 2)
            {
                try
                {
                    Shop3DManager.Instance.Harvest(int.Parse(packet[0]), LanguangeEx.Lang(this, "RECEIVED_SOMETHING"), int.Parse(packet[1]));
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                }
                yield return new WaitForSeconds(1.0f);
            }
        }
    }
}
