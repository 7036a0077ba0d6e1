/*
 * Declares plain data holders for a track-and-field match: one entry per player, the room setup
 * that gathers those entries into a list, reward amounts and live ranking rows. None of these
 * types has methods, so all filling and reading happens in callers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MiniTrackFieldGame
{
    public class TrackFieldPlayerInfo
    {
        public int userId;
        /// <summary>
        /// This is an int flag, not a bool.
        /// </summary>
        public int is_robot;
        public string udp_server;
        public TrackFieldType gameType;
        public TrackFieldMode gameMode;
        public CharacterSpace.RoleAttribute playerInfo;
        public float score;
    }
    public class TFgameConfigData
    {
        public int roomID;                                      //房间ID
        public int playerNumber;                                //玩家人数
        public TrackFieldMode gameMode;                     //游戏模式
        public TrackFieldType gameType;                     //游戏类型
        public TrackFieldMapType mapType;                           //地图类型
        public Vector3 myPos;                                   //玩家位置
        public Vector3 myOrientation;
        /// <summary>
        /// Created empty along with the object, so players can be added without a null check.
        /// </summary>
        public List<TrackFieldPlayerInfo> palyerInfoList = new List<TrackFieldPlayerInfo>();//玩家数据
    }

    public class AthleticsAnswerRewardData
    {
        /// <summary>
        /// coins and xp are strings while the item amounts are ints, so using the first two as
        /// numbers needs parsing.
        /// </summary>
        public string coins;
        public string xp;
        public string item1;
        public int amount1;
        public string item2;
        public int amount2;
        public string item3;
        public int amount3;
    }

    public class AthleticRealRankingData
    {
        public int userId;
        public string name;
        public float dis;
        public int ranking;
        public int pathId;
        public bool isFinish;
        public float totalDis;
    }
}
