/*
 * Row structs for local storage: a chat UI entry with id, type and update time, and a user
 * relationship with a new-data flag and time.
 */
using UnityEngine;
using SQLite;

namespace SQLiteProtocol
{
    public struct ChatUIDataSQLite
    {
        public int id;
        public int type;
        public double update_time;
    }
    public struct UsersRelationship
    {
        /// <summary>
        /// 玩家id
        /// </summary>
        public int userId;
        /// <summary>
        /// 是否有新数据
        /// </summary>
        public bool isNewInformation;
        /// <summary>
        /// 更新时间
        /// </summary>
        public double updateTime;
    }
}
