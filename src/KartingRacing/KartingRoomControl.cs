using System.Collections.Generic;
using UnityEngine;

namespace KartingRacing
{
    /// <summary>
    /// The karting room the user is in: its id, its game server's UDP address ("ip&amp;port"), its
    /// map, laps and members, for the room screens and the race. The maps come from
    /// Resources/Config/KartingMapConfig.
    /// </summary>
    public class KartingRoomControl : Singleton<KartingRoomControl>
    {
        public int RoomId;
        public string ServerId;
        public int MapId;
        public int Round;
        public List<TeamMenberData> MenberList = new List<TeamMenberData>();

        private List<MapData> maps;

        public MapData GetMapDataById(int id)
        {
            if (maps == null)
            {
                TextAsset config = Resources.Load<TextAsset>("Config/KartingMapConfig");
                maps = config == null ? new List<MapData>() : Json.DeserializeJson<List<MapData>>(config.text);
            }
            return maps.Find(map => map.id == id);
        }
    }

    /// <summary>A karting map: its id and the race it holds.</summary>
    public class MapData
    {
        public int id;
        public RaceSpace.RaceMode type;
    }

    /// <summary>A member of a karting room: the user, the car and whether the user is ready.</summary>
    public class TeamMenberData
    {
        public int user_id;
        public string user_name;
        public int vehicle_id;
        public TeamMemberState state;
    }
}
