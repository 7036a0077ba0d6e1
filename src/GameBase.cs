/*
 * Keeps a static instance that records which mini-game the local player has registered and handles
 * the server's opposite-busy socket message. On that message it closes the trivia notice or trade
 * dialog that matches the registered game and clears the registration. It then shows an error tip
 * naming the busy user, and fetches that user's attributes asynchronously when no loaded player
 * matches the sender id.
 */
using UnityEngine;
using FenreLin.Language;

public class GameBase : MonoBehaviour
{
    /// <summary>
    /// Values start at 0, so trade is 2, which is the type the busy handler compares against.
    /// </summary>
    public enum GameType { no = 0, triva, trade, video, other };

    public static GameBase instance;
    /// <summary>
    /// Defaults to no until RegistGame is called, and every busy message resets it to no.
    /// </summary>
    GameType currectGameType;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
    void Start()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcUserStatus.notifyOppositeBusyNow, CheckBusyCallback);
    }

    public bool CheckBusyCallback(MsgObject txt)
    {
        ResponseInGameClass response = txt.ReadObject<ResponseInGameClass>(true);
        if (currectGameType == GameType.triva)
        {
            TriviaGame.instance.CloseNotice("");
        }
        else if (currectGameType == GameType.trade)
        {
           TradeRequestUI.instance.HideDialog();
        }
        RemoveGameRegist();
        if (response != null)
        {
            Debug.Log(" the user [" + response.sender_id + "] in busy :gameType= [" + (GameType)response.type + "]");
            ZenretecPlayer player = CharacterManager.main.GetZenretecPlayer(response.sender_id);
            if (player != null)
            {
                // Type 2 matches GameType.trade and gets a localized trade message, while any
                // other type gets a fixed English text.
                if (response.type == 2)
                {
                    PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "TRADE_ERROR_OTHER_IS_TRADING"), player.Attribute.nickname), StringType.error);
                }
                else
                {
                    PopupEx.ShowTips(this, string.Format("Sorry,{0} is playing.", player.Attribute.nickname), StringType.error);
                }
            }
            else
            {
                // No loaded player matches the sender, so the nickname is fetched through a
                // callback. If that callback returns null, no tip is shown.
                Avatar3D.BuildAvatar.Instance.GetUserAttribute(response.sender_id, (rattribute) =>
                {
                    if (rattribute != null)
                    {
                        if (response.type == 2)
                        {
                            PopupEx.ShowTips(this, string.Format(LanguangeEx.Lang(this, "TRADE_ERROR_OTHER_IS_TRADING" ), rattribute.nickname), StringType.error);
                        }
                        else
                        {
                            PopupEx.ShowTips(this, string.Format("Sorry,{0} is playing.", rattribute.nickname), StringType.error);
                        }
                    }
                });
      
                }
             }
        return true;
    }

    public void RegistGame(GameType type)
    {
        currectGameType = type;
    }

    public void RemoveGameRegist()
    {
        currectGameType = GameType.no;
    }

    public GameType GetCurrentGame()
    {
        return currectGameType;
    }

}
