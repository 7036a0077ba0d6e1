/*
 * Chat, citizen-list, friend and team message types for the socket protocol. Request types set
 * their cmd string in the constructor, and the server fills the fields of the response types.
 * ReciveCitizenList is the reply to SendCitizenList, and its GetAll flattens the online and
 * offline lists into CityData records. List fields start empty in some classes and null in others,
 * so callers must know which default applies before iterating. Finalizers on the list-holding
 * types just clear their references.
 */
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using SocktProtocol.Chat3D;

namespace SocktProtocol
{
    /// <summary>
    /// 接收系统消息Callback
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveSystemMessage : Cmd
    {
        public string msg;
    }

    /// <summary>
    /// "WcCityGroupMessage.cityUserList1"
    /// 获取玩家城市所有居民列表
    /// 输入:无
    /// </summary>
    [MessagePackObject(true)]
    public class SendCitizenList : Cmd
    {
        public SendCitizenList()
        {
            // The request has no fields of its own beyond cmd.
            cmd = "WcCityGroupMessage.cityUserList1";
        }

    }

    /// <summary>
    /// "WcCityGroupMessage.cityUserList1.CALLBACK"
    /// 获取玩家城市所有居民列表
    /// 输出:城市所有居民信息（序号，数量，　enable 显示在线　disable 显示離線　上线的会排在前面）
    /// </summary>
    [MessagePackObject(true)]
    public class ReciveCitizenList : Cmd
    {
        /// <summary>
        /// Initialized empty, so a response without either key still leaves a list that GetAll can
        /// loop over.
        /// </summary>
        public List<CitizenUserData> online = new List<CitizenUserData>();
        public List<CitizenUserData> not_online = new List<CitizenUserData>();

        ~ReciveCitizenList()
        {
            if (online != null)
                online = null;
            if (not_online != null)
                not_online = null;
        }

        /// <summary>
        /// Concatenates online citizens first and offline ones after, copying id and name into a
        /// new CityData with isOnline set by the source list. With two online and one offline
        /// entry, the result has three items and the first two are marked online. Each call returns
        /// a fresh list.
        /// </summary>
        public List<CityData> GetAll()
        {
            List<CityData> all = new List<CityData>();
            for (int i = 0; i < online.Count; i++)
            {
                all.Add(new CityData(online[i].id, online[i].name, true));
            }
            for (int k = 0; k < not_online.Count; k++)
            {
                all.Add(new CityData(not_online[k].id, not_online[k].name, false));
            }
            return all;
        }
    }

    /// <summary>
    /// 在線玩家
    /// "WcCityGroupMessage.cityUserList1"
    /// 获取玩家城市所有居民列表
    /// 输入:无
    /// </summary>
    [MessagePackObject(true)]
    public class CityData
    {
        public int citizenId;
        public string nickname;
        public bool isOnline;
        public CityData()
        {
        }
        public CityData(int id, string userName, bool isOnline)
        {
            this.citizenId = id;
            this.nickname = userName;
            this.isOnline = isOnline;
        }
    }

    /// <summary>
    /// 在线玩家
    /// "WcCityGroupMessage.cityUserList1.CALLBACK"
    /// 获取玩家城市所有居民列表
    /// 输出:城市所有居民信息（序号，数量，）
    /// </summary>
    [MessagePackObject(true)]
    public class CitizenUserData :Cmd
    {
        public string name;
        public int id;
    }
    /// <summary>
    /// 玩家上线回调消息
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveCitizenIsOnline : Cmd
    {
        public int user_id;                 // 玩家id
        public string user_name;                // 玩家名
        public int state;                   // 1上线 0下线
    }
    /// <summary>
    /// woogiconnect的玩家对象
    /// </summary>
    [MessagePackObject(true)]
    public class ZenretecConnectUserData
    {
        public int user_id;
        public string user_name;
        public bool online;

        public ZenretecConnectUserData() { }

        public ZenretecConnectUserData(int userId, string nickname, bool online)
        {
            this.user_id = userId;
            this.user_name = nickname;
            this.online = online;
        }
    }
    /// <summary>
    /// 接受WoogiConect玩家列表
    /// </summary>
    [MessagePackObject(true)]
    public class GetZenretecConnectUserList : Cmd
    {
        /// <summary>
        /// Starts empty rather than null, unlike TeamData.data and ReadHistoryMsgs.list.
        /// </summary>
        public List<ZenretecConnectUserData> list = new List<ZenretecConnectUserData>();
        ~GetZenretecConnectUserList()
        {
            if (list != null) 
                list = null;
        }
    }
    /// <summary>
    /// 接受WoogiConnect玩家的上线下线
    /// </summary>
    [MessagePackObject(true)]
    public class GetZenretecConnectUserOnline : Cmd
    {
        /// <summary>
        /// An int here, unlike the bool online of ZenretecConnectUserData.
        /// </summary>
        public int online;
        public int id;
        public string nickname;
    }
    [MessagePackObject(true)]
    public class ReceiveOtherChatMessage : Cmd
    {
        public int id;                  //messages ID <-int64
        public ChatMessageType type;    //public:0, private:1, group:2 <-uint32
        public string message;          //message content <-string
        public int sender;              //sender ID <-int64
        public string client_id;         //sender name  <-string
        public int target;              //reciever ID <-int64
        public string time;             //message time 
        public int state;               //submit:1, done:2, fail:3 <-uint32
        public int message_id;		 //messages num

    }

    /// <summary>
    /// 取得聊天历史对话时间
    /// "WcCityGroupMessage.getReadTime"
    /// </summary>
    [MessagePackObject(true)]
    public class SendCityChatHistoryTime : Cmd
    {
        public int city_id;            //发送者当前所在城市
        public string end_time;        //当前历史对话的最后时间
        public SendCityChatHistoryTime()
        {

        }
        /// <summary>
        /// Only this constructor sets cmd, so an instance built with the parameterless one carries
        /// no command name.
        /// </summary>
        public SendCityChatHistoryTime(int city_id, string messageTime)
        {
            this.city_id = city_id;
            this.end_time = messageTime;
            this.cmd = "WcCityGroupMessage.getReadTime";
        }

    }
    /// <summary>
    /// 重新載入群組歷史訊息
    /// "GroupMessage.readAll1"
    /// </summary>
    [MessagePackObject(true)]
    public class SendTeamChatReadMessage : Cmd
    {
        public int group_id;
        /// <summary>
        /// The only constructor requires a group id and sets cmd, so this type has no parameterless
        /// constructor.
        /// </summary>
        public SendTeamChatReadMessage(int group_id)
        {
            this.group_id = group_id;
            this.cmd = "GroupMessage.readAll1";
        }
    }

    /// <summary>
    /// 髒話回調
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveBadWordCallback : Cmd
    {
        public int warning;
    }

    [MessagePackObject(true)]
    public class TeamInfo
    {
        public string team_name; //名字
        public int team_id; //玩家队组的关联编号
        public int group_id; //队组的实体编号
    }

    [MessagePackObject(true)]
    public class TeamData : Cmd
    {

        /// <summary>
        /// Null by default, so a response without data leaves it null. Check before use.
        /// </summary>
        public List<TeamInfo> data = null;

        ~TeamData()
        {
            if (data != null)
                data = null;
        }
    }

    [MessagePackObject(true)]
    public class GroupHistoryMsg : Cmd
    {
        public List<int> group_ids; //数组列表
        public GroupHistoryMsg()
        {

        }
        /// <summary>
        /// Asks for the history of every group in ids with one command. The list is stored by
        /// reference, so later changes to it by the caller show up in this message.
        /// </summary>
        public GroupHistoryMsg(List<int> ids)
        {
            this.cmd = "WcCityGroupMessage.readMessage3";
            this.group_ids = ids;
        }
    }

    [MessagePackObject(true)]
    public class ReadHistoryMsgs : Cmd
    {

        /// <summary>
        /// Null by default, like TeamData.data.
        /// </summary>
        public List<ReceiveChatMessage> list = null;
        ~ReadHistoryMsgs()
        {
            if (list != null)
                list = null;
        }
    }

    /// <summary>
    /// Holds separate history lists for private, team and new-friend messages. All three start
    /// null.
    /// </summary>
    public class PhoneChatHistoryMsgs : Cmd
    {
        ~PhoneChatHistoryMsgs()
        {
            if (privates != null)
                privates = null;
            if (team != null)
                team = null;
            if (newFriends != null)
                newFriends = null;
        }
        public List<ReceiveChatMessage> privates, team, newFriends;
    }

    public class GroupsInfo
    {
        public int id;
        public string group_name;
    }

    [MessagePackObject(true)]
    public class SendSystemMessageToOtherPlayer : Cmd
    {
        /// <summary>
        /// The constructor sets cmd, so every instance carries the local-message command name
        /// unless it is overwritten.
        /// </summary>
        public SendSystemMessageToOtherPlayer()
        {
            this.cmd = "WcUserLocalMessage.sendMessageToLocal";
        }
        public string[] msg_array;
        public string item_id;
        /// <summary>
        /// Defaults to an empty string so the field is not null when the caller never sets it.
        /// </summary>
        public string local_str = "";
        public string nickname;
    }

    [MessagePackObject(true)]
    public class OnlineFriends : Cmd
    {
        /// <summary>
        /// IDs are strings here, while OnlineOrOffline and FriendRequest use int ids.
        /// </summary>
        public string[] id;
    }
    [MessagePackObject(true)]
    public class OnlineOrOffline : Cmd
    {
        public int id;
        public bool isOnline;
    }

    [MessagePackObject(true)]
    public class FriendRequest : Cmd
    {
        public int sender;
        public int target;
        public string sender_name;
        public string target_name;
        /// <summary>
        /// Online flags for sender and target are ints here, unlike the bool in OnlineOrOffline.
        /// </summary>
        public int sender_online;
        public int target_online;
        public double time;
    }

    [MessagePackObject(true)]
    public class LuaBackDoorFunction : Cmd
    {
        public string func;
    }

    public class FriendTimeData
    {
        public int user_id;
        public double time;
    }

    [MessagePackObject(true)]
    public class QuestChatData : Cmd
    {
        //接收此任务的玩家ID
        public List<int> user_ids = new List<int>();
    }
}
