/*
 * Keeps the local player's experience and level in step with the server. Experience updates
 * dispatch a progress ratio, store the second experience value in the locally cached level data,
 * and show the amount gained. Level-up replies for the local player replace the player's level
 * data and announce the new level through a tip, a sound, a chat message and a quest event.
 */
using SocktProtocol;
using SocktProtocol.WcUserLevel;
using Quest;
using UnityEngine;
using FenreLin;
using FenreLin.Language;

/// <summary>
/// 玩家更新经验
/// 升级时处理升级通知
/// </summary>
public class SocketHandlerWcUserLevel : MonoBehaviour
{
    void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcUserLevel.userUpdateExp, UserUpdateExp);
        SocketManager.Instance.RegisterMsgCallBack(WcUserLevel.userLevelUp, SomeoneLevelUp);
    }

    /// <summary>
    /// 更新经验值
    /// </summary>
    bool UserUpdateExp(MsgObject txt)
    {
        UpdateExp json = txt.ReadObject<UpdateExp>();
        if (json != null)
        {
            // The bar value is a float ratio of current experience to the next-level experience;
            // for example, 30 of 120 gives 0.25.
            EventDispatcher.Instance.DispatchEvent(UserEventType.USEREVENT_UPDATE_XP, (float)json.GetXP() / (float)json.GetUpLevelXP());
            LevelData_Receive levelData = CharacterManager.main.GetLevelDataFromLocal(UserManager.current.ID);
            // Only index 1 of the cached level data is overwritten before the data is stored back.
            levelData.data[1] = json.GetXP2();
            CharacterManager.main.SetLevelData(levelData);
            // A positive text_id also sends a system message to the server, built from that ID and
            // the experience gained.
            if (json.text_id > 0)
            {
                SendSystemMessageToOtherPlayer msg = new SendSystemMessageToOtherPlayer()
                {
                    item_id = "0",
                    local_str = PanelEnum.systemMessageTips.ToString() + "_" + json.text_id,
                    msg_array = new string[] { "EXP_INCREASED", "OtherKey", json.GetAddXP().ToString() },
                    
                };
                SocketManager.Instance.SendNetworkMessage(msg);
            }

            TipsManager.Instance.ShowXp(json.GetAddXP());
        }
        return true;
    }

    /// <summary>
    /// 升级
    /// </summary>
    bool SomeoneLevelUp(MsgObject txt)
    {
        LevelData_Receive json = txt.ReadObject<LevelData_Receive>();
        // Level-ups of other users are ignored entirely.
        if (json != null && json.user_id == UserManager.current.ID)
        {
            ZenretecPlayer player = CharacterManager.main.GetZenretecPlayer(json.user_id);
            if (player != null)
            {
                player.LevelData = json;
                player.Body.levelData = json;
            }
            EventDispatcher.Instance.DispatchEvent(UserEventType.USEREVENT_UPDATE_LEVEL, json.GetLevel());
            // After a level-up the ratio uses the total XP getter, not the next-level getter used
            // in UserUpdateExp.
            EventDispatcher.Instance.DispatchEvent(UserEventType.USEREVENT_UPDATE_XP, (float)json.GetXP() / (float)json.GetTotalXP());

            string str = string.Format(LanguangeEx.Lang(this, "LEVEL_UP"), json.GetLevel());
            PopupEx.ShowTips(this, str, StringType.positive);
            PlaySound.Play2DSound(SoundURLConfig.Instance.POSITIVE, false);

            ChatManager.Instance.SystemMessage(0, str, false);

            EventDispatcher.Instance.DispatchEvent(QuestCheckPlayerLevelType.playerlevel.ToString(), json.GetLevel());
        }
        return true;
    }
}
