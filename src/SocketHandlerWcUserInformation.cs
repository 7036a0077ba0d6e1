/*
 * Forwards each user information reply as the WcUserInformation.getUserInformation event, passing
 * the parsed object on with no null check; registration happens in Start.
 */
using SocktProtocol;
using UnityEngine;
using FenreLin;


public class SocketHandlerWcUserInformation : SocketMessageHandler
{
    void Start()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcUserInformation.getUserInformation, OnComplete);
    }

    bool OnComplete(MsgObject txt)
    {
        PersonDetailData data = txt.ReadObject<PersonDetailData>();
        EventDispatcher.Instance.DispatchEvent("WcUserInformation.getUserInformation", data);
        return true;
    }
}
