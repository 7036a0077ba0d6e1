/*
 * Request and reply for recent unread system messages about side quests opened by players. The
 * request constructor sets the command and a keys array with one entry naming the factory-machine
 * command. The reply returns its data as a string array.
 */
using MessagePack;

namespace SocktProtocol.WcWorldSystemMessage
{
    #region 获取最近received的支线任务開啟者為玩家的訊息
    /// <summary>
    /// 请求获取最近受到的开启支线任的系统消息 WcWorldSystemMessage.getUnreadSpoil
    /// </summary>
    [MessagePackObject(true)]
    public class RequestUnreadSpoil : Cmd
    {
        public RequestUnreadSpoil()
        {
            this.cmd = "WcWorldSystemMessage.getUnreadSpoil";
            this.keys = new string[] { "WcFactory.useMachine" }; //为了后端特殊处理，不要带公式
        }

        public string[] keys;
    }

    /// <summary>
    /// 接收任务已解锁的开启者消息
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveUnreadSpoil : Cmd
    {
        public string[] data;
    }


    #endregion
}
