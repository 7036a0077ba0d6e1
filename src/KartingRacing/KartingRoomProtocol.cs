using System.Collections.Generic;
using MessagePack;

namespace KartingRacing
{
    /// <summary>A room of the room list: its host, map, laps, cars (kind and level), people and game server ("ip&amp;port").</summary>
    [MessagePackObject(true)]
    public class RaceRoomInformation
    {
        public int id;
        public int type;
        public int level;
        public RoomState state;
        public string server_id;
        public List<string> server_idLs = new List<string>();
        public int map_id;
        public int round;
        public int people_number;
        public int current_people;
        public int user_id;
        public string user_name;

        public int GetvehicleLevel()
        {
            return level;
        }
    }

    /// <summary>The room list's reply (WcRacingConf.getAvailableRoomList).</summary>
    [MessagePackObject(true)]
    public class ResponseRoomListData : Cmd
    {
        public List<RaceRoomInformation> list = new List<RaceRoomInformation>();
    }

    /// <summary>Asks for the room list.</summary>
    [MessagePackObject(true)]
    public class RequestRoomListClass : Cmd
    {
    }

    /// <summary>Joins a room with a car (rent 1: a rented one).</summary>
    [MessagePackObject(true)]
    public class RequestJoinRoomClass : Cmd
    {
        public int room_id;
        public int vehicle_id;
        public int rent;
        public string user_name;
    }

    /// <summary>A join's reply: its code (200 joined) and the room.</summary>
    [MessagePackObject(true)]
    public class ResponseJoinRoomData : Cmd
    {
        public int code;
        public ResponseJoinRoomClass data;
    }

    /// <summary>The room joined: the members already in it, its map, laps and people, whether the car is rented.</summary>
    [MessagePackObject(true)]
    public class ResponseJoinRoomClass
    {
        public bool rent;
        public List<TeamMenberData> room_detail = new List<TeamMenberData>();
        public int mapId;
        public int round;
        public int people_number;
    }

    /// <summary>A user who joined the room.</summary>
    [MessagePackObject(true)]
    public class ResponseNewUserJoinClass : Cmd
    {
        public int user_id;
        public string user_name;
        public int vehicle_id;
    }

    /// <summary>A user who left the room.</summary>
    [MessagePackObject(true)]
    public class UserLeaveRoomClass : Cmd
    {
        public int room_id;
        public int user_id;
    }

    /// <summary>A member's state (ready or not): sent for the user, received for each member.</summary>
    [MessagePackObject(true)]
    public class UserUpdateStatusClass : Cmd
    {
        public int room_id;
        public int user_id;
        public TeamMemberState state;
    }

    /// <summary>The room's new host.</summary>
    [MessagePackObject(true)]
    public class NewHostInRoom : Cmd
    {
        public int host_id;
    }

    /// <summary>A member's new car.</summary>
    [MessagePackObject(true)]
    public class RequestSwitchVehicleData : Cmd
    {
        public int User_id;
        public int vehicle_id;
    }

    /// <summary>The host starts the race of the room.</summary>
    [MessagePackObject(true)]
    public class StartGameClass : Cmd
    {
        public int room_id;
    }

    /// <summary>The team screen's room: map, laps, game server and its tunnels, host and members.</summary>
    public class RoomAndTeamDetail
    {
        public int mapId;
        public int round;
        public string serverId;
        public List<string> serverIdLs = new List<string>();
        public int hostId;
        public List<TeamMenberData> teamMenberList = new List<TeamMenberData>();
    }

    /// <summary>A car that can be rented for a room of its kind.</summary>
    public class CarRentalData
    {
        public int item_id;
        public MelvaVo.ItemKind type;
    }
}

namespace KartingRacing
{
    /// <summary>Creates a room: map, laps, people, the cars' kind and level, and the host's car.</summary>
    [MessagePackObject(true)]
    public class RequestCreateRoomClass : Cmd
    {
        public int map_id;
        public int round;
        public int people_number;
        public int type;
        public int level;
        public int vehicle_id;
        public string user_name;
    }

    /// <summary>A create's reply: its code (200 made) and the room.</summary>
    [MessagePackObject(true)]
    public class ResponseCreateRoomData : Cmd
    {
        public int code;
        public RaceRoomInformation data;
    }
}
