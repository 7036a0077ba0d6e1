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
        public bool Rent;
        public bool isDebug;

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

        /// <summary>The cars of this kind that can be rented (Resources/Config/CarRentalConfig).</summary>
        public List<CarRentalData> GetCarRentalData(MelvaVo.ItemKind kind)
        {
            TextAsset config = Resources.Load<TextAsset>("Config/CarRentalConfig");
            return config == null ? null : Json.DeserializeJson<List<CarRentalData>>(config.text).FindAll(car => car.type == kind);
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

        /// <summary>Ready or not, the other way round.</summary>
        public void ChangeState()
        {
            state = GetState() ? TeamMemberState.normal : TeamMemberState.ready;
        }

        public void ChangeState(TeamMemberState state)
        {
            this.state = state;
        }

        /// <summary>Whether the member is ready.</summary>
        public bool GetState()
        {
            return state == TeamMemberState.ready;
        }
    }
}
