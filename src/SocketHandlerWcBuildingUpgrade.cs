/*
 * Listens for building-upgrade, standalone-building donation and NPC-box messages, and turns each
 * server reply into model changes, UI tips or dispatched events. Most handlers read a protocol
 * object and branch on its code field where it has one. They then either call the building, model
 * and ranking managers or raise an EventDispatcher event for other listeners. When the local
 * player is in a room that is being upgraded, a coroutine counts down on a warning panel and then
 * leaves the room. Every handler returns true, including when the payload is null or the code is
 * not one it recognises.
 */
using DG.Tweening;
using Quest;
using QuestBranch;
using SocktProtocol;
using SocktProtocol.WcBuildingUpgrade;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZenretecBuildingCollect;
using ZenretecPickUp;
using FenreLin;
using FenreLin.Language;
using static DubaiScalffoldBehaviour;

/// <summary>
/// 英语建筑升级相关
/// 2021.1.20
/// </summary>
public partial class SocketHandlerWcBuildingUpgrade : SocketMessageHandler
{
    void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.getUpgradeableBuildings, GetUpgradeableBuildings);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.getBuildingProgress, GetBuildingProgress);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.upgrade, UpgradeBuilding);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.inside, UpgradeBuildingInside);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.finished, UpgradeBuildingEnd);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.getUpgradeProgress, GetUpgradeProgress);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.startUpgrade, StartUpgrade);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.completedUpgrade, CompletedUpgrade);
        SocketManager.Instance.RegisterMsgCallBack(WcBuildingUpgrade.checkUpgreadeProcess, CompletedUpgreadeAnimation);
        SocketManager.Instance.RegisterMsgCallBack(WcAloneBuilding.getBuildingProgress, GetDubaiBuildingProgress); //杜拜
        SocketManager.Instance.RegisterMsgCallBack(WcAloneBuilding.donate, ReceiveDonateBack);//杜拜
        SocketManager.Instance.RegisterMsgCallBack(WcBranchQuest.saveItemToBox, OnPutItemInNPCBox);
    }

    /// <summary>
    /// Only a code of 200 has any effect: the bag is requested again from Shop3DManager, a tip is
    /// shown, and the reply object is dispatched to quest listeners. Other codes are ignored
    /// silently.
    /// </summary>
    bool OnPutItemInNPCBox(MsgObject msgData)
    {
        if (msgData != null)
        {
            var rq = msgData.ReadObject<QuestPutItemInNPCBoxData>();
            if (rq != null)
            {
                var code = rq.code;
                if (code == 200)
                {
                    Shop3DManager.Instance.GetBagData();
                    PopupEx.ShowTips("recycle item success", PopupTxtColor.white, PopupBgColor.black);
                    EventDispatcher.Instance.DispatchEvent(QuestPutItemIntoNPCChestType.putItemIntoChest.ToString(), rq);
                }
            }
        }
        return true;
    }

    bool ReceiveDonateBack(MsgObject msgData)
    {
        if (msgData != null)
        {
            var rq = msgData.ReadObject<RequestDuBaiBuildingUpGrade>();
            if (rq != null)
            {
                // Code 300 and any code not listed produce no effect; only 200 shows a tip and
                // only 201 raises the scaffold upgrade event.
                switch (rq.code)
                {
                    case 300://参数错误
                        break;
                    case 200://200捐钱成功
                        PopupEx.ShowTips("<color=#ffa500ff>" + LanguangeEx.Lang(this, "DONATE_SUCCEED") + "</color>", PopupTxtColor.white, PopupBgColor.black);
                        break;
                    case 201://至少一次点击任务建筑升级
                        // The event carries only the model ID and level taken from the reply.
                        ScalffoldInfo info = new ScalffoldInfo { id = rq.model_id, level = rq.level };
                        EventDispatcher.Instance.DispatchEvent(CommonEventType.DEBAI_SCALFFOLD_UPGRADE, info);
                        break;
                }
            }
        }
        return true;
    }

    bool GetDubaiBuildingProgress(MsgObject msgData)
    {
        if (msgData != null)
        {
            var rq = msgData.ReadObject<RequestDuBaiBuildingProcess>();
            if (rq != null)
            {
                EventDispatcher.Instance.DispatchEvent(CommonEventType.UPDATE_DUBAI_BUILDING_UPGRADE, rq);
            }
        }
        return true;
    }

    /// <summary>
    /// 获取可升级的建筑
    /// </summary>
    bool GetUpgradeableBuildings(MsgObject txt)
    {
        UpgradeableBuildings json = txt.ReadObject<UpgradeableBuildings>();
        if (json != null)
        {
            // The ranking refresh comes after the building update, in the same order as in
            // GetBuildingProgress.
            BuildingManager.main.UpdateBuildings(json.buildings);
            PayRankingManager.Instance.UpdateBuilding();
        }
        return true;
    }
    /// <summary>
    /// 建筑捐献
    /// </summary>
    bool GetBuildingProgress(MsgObject txt)
    {
        DonateCoinsResult json = txt.ReadObject<DonateCoinsResult>();
        if (json != null)
        {
            // Code 200 applies the new progress. Codes 403 and 404 each open the
            // BuildingUpgradeTips panel on CentreLayer with a localized message, for not enough
            // coins and building not found. Other codes do nothing.
            if (json.code == 200)
            {
                BuildingManager.main.UpdateBuilding(json);
                PayRankingManager.Instance.UpdateBuilding();
            }
            else if (json.code == 403)
            {
                // Both error branches load the same panel and differ only in the language key
                // passed to OpenPlane.
                BuildingUpgradeTips bt = UIManager.Instance.LoadPlane(PanelEnum.BuildingUpgradeTips, "CentreLayer", false).GetComponent<BuildingUpgradeTips>();
                if (bt != null)
                {
                    bt.OpenPlane(LanguangeEx.Lang(this, "UPGRADE_NO_ENOUGH_COINS"));
                }
            }
            else if (json.code == 404)
            {
                BuildingUpgradeTips bt = UIManager.Instance.LoadPlane(PanelEnum.BuildingUpgradeTips, "CentreLayer", false).GetComponent<BuildingUpgradeTips>();
                if (bt != null)
                {
                    bt.OpenPlane(LanguangeEx.Lang(this, "NO_FIND_BUILDING"));
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 升级完成
    /// </summary>
    /// <param name="txt"></param>
    /// <returns></returns>
    bool UpgradeBuilding(MsgObject txt)
    {
        BuildingUpgrade json = txt.ReadObject<BuildingUpgrade>();
        if (json != null)
        {
            // Old models are destroyed before the replacement models are added, so the two sets
            // are never present at the same time.
            ModelManager.main.DestroyModels(json.old_model_ids);
            ModelManager.main.AddModels(json.new_model_ids);
        }
        return true;
    }

    bool UpgradeBuildingInside(MsgObject txt)
    {
        BuildingUpgradeInside json = txt.ReadObject<BuildingUpgradeInside>();
        // The warning only runs for the room the local player is currently in, matched by room ID;
        // upgrades of other rooms are ignored here.
        if (json != null && json.room_id == RoomManager.main.ID)
        {
            // Five is the countdown length, in seconds, handed to MoveUserOutside.
            StartCoroutine(MoveUserOutside(json.building_type, json.level, 5));
        }
        return true;
    }

    bool UpgradeBuildingEnd(MsgObject txt)
    {
        BuildingUpgradeEnd json = txt.ReadObject<BuildingUpgradeEnd>();
        if (json != null)
        {
            // Uses the upgrade model manager rather than main to remove the upgrade animation
            // identified by animation_id.
            ModelManager.upgrade.DeleteUpgrade(json.animation_id);
        }
        return true;
    }

    /// <summary>
    /// Counts down from time to 1, one second per step, and rewrites the panel text at each step.
    /// With time 5 the player sees 5, 4, 3, 2, 1 over about five seconds; then the panel is
    /// destroyed and RoomManager.main.Quit leaves the room. name fills the first placeholder of the
    /// warning text and the coloured number fills the second.
    /// </summary>
    IEnumerator MoveUserOutside(string name, int level, int time)
    {
        UIManager.Instance.LoadPlane(PanelEnum.BuildingUpgradeWarning, "CentreLayer");
        for (int i = time; i > 0; i--)
        {
            string t = "<size=50><color=cyan>" + i + "</color></size>";
            UIManagerEx.Txt(UIManager.Instance, PanelEnum.BuildingUpgradeWarning, "Txt_Content", string.Format(LanguangeEx.Lang(this, "BUILDING_UPGRADE_WARNING"), name, t));
            yield return new WaitForSeconds(1f);
        }
        UIManager.Instance.DestroyPlane(PanelEnum.BuildingUpgradeWarning);
        RoomManager.main.Quit();
    }
    /// <summary>
    /// 刷新建筑升级进度
    /// </summary>
    bool GetUpgradeProgress(MsgObject netData)
    {
        // The whole progress object is passed unchanged to the upgrade manager.
        UpgradeInfo json = netData.ReadObject<UpgradeInfo>();
        if (json != null)
        {
            //按理来说，这个东西，不应该写在建筑升级里面，但是也没有指定的类，所以就写在这里了，如果有时间，可以考虑优化一下
            ModelManager.upgrade.SetUpgradeProgress(json);
        }
        return true;
    }
    //开建筑
    bool StartUpgrade(MsgObject netData)
    {
        UpgradeMessage json = netData.ReadObject<UpgradeMessage>();
        if (json != null)
        {
            // Start and completion notices have the same shape: the building type fills the
            // placeholder of the localized text shown as a tip.
            string str = string.Format(LanguangeEx.Lang(this, "BUILDING_START_UPGRADE"), json.building_type);
            PopupEx.ShowTips(this, str);
        }
        return true;
    }
    //建完啦
    bool CompletedUpgrade(MsgObject netData)
    {
        UpgradeMessage json = netData.ReadObject<UpgradeMessage>();
        if (json != null)
        {
            string str = string.Format(LanguangeEx.Lang(this, "BUILDING_FINISH_UPGRADE"), json.building_type);
            PopupEx.ShowTips(this, str);
        }
        return true;
    }
}
