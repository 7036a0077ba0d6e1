using System;
using System.Collections.Generic;

namespace KartingRacing
{
    /// <summary>
    /// The karting rooms' requests over the game socket: the room list, create, join, the user's
    /// state, leave and the host's start. A join or a create that the server takes sets the room
    /// of KartingRoomControl.
    /// </summary>
    public class KartingRacingCommunication : Singleton<KartingRacingCommunication>
    {
        public void GetRoomList(Action<List<RaceRoomInformation>> callback)
        {
            SocketManager.Instance.SendNetworkMessage(new RequestRoomListClass(), WcRacingConf.getAvailableRoomList, obj =>
            {
                ResponseRoomListData data = obj.ReadObject<ResponseRoomListData>();
                callback(data == null ? new List<RaceRoomInformation>() : data.list);
                return true;
            });
        }

        /// <summary>A new room (the user its host, with this car); callback(ok, code, the room).</summary>
        public void CreateRoom(int mapId, int round, int peopleNumber, MelvaVo.ItemData car, Action<bool, int, RaceRoomInformation> callback)
        {
            var request = new RequestCreateRoomClass { map_id = mapId, round = round, people_number = peopleNumber, type = (int)car.kind, level = car.level, vehicle_id = int.Parse(car.id), user_name = UserManager.current.Login_Name };
            SocketManager.Instance.SendNetworkMessage(request, WcRacingRoom.createRoom, obj =>
            {
                ResponseCreateRoomData data = obj.ReadObject<ResponseCreateRoomData>();
                bool ok = data != null && data.code == 200;
                if (ok)
                {
                    KartingRoomControl.Instance.RoomId = data.data.id;
                }
                callback(ok, data == null ? 0 : data.code, ok ? data.data : null);
                return true;
            });
        }

        /// <summary>Joins the room with this car (rent 1: rented); callback(ok, code, the room).</summary>
        public void JoinRoom(int roomId, int vehicleId, int rent, Action<bool, int, ResponseJoinRoomClass> callback)
        {
            var request = new RequestJoinRoomClass { room_id = roomId, vehicle_id = vehicleId, rent = rent, user_name = UserManager.current.Login_Name };
            SocketManager.Instance.SendNetworkMessage(request, WcRacingRoom.joinRoom, obj =>
            {
                ResponseJoinRoomData data = obj.ReadObject<ResponseJoinRoomData>();
                bool ok = data != null && data.code == 200;
                if (ok)
                {
                    KartingRoomControl.Instance.RoomId = roomId;
                }
                callback(ok, data == null ? 0 : data.code, ok ? data.data : null);
                return true;
            });
        }

        public void UpdateStatus(int roomId, TeamMemberState state)
        {
            SocketManager.Instance.SendNetworkMessage(new UserUpdateStatusClass { room_id = roomId, user_id = UserManager.current.ID, state = state }, WcRacingRoom.updateStatus);
        }

        public void LeaveRoom(int roomId)
        {
            SocketManager.Instance.SendNetworkMessage(new UserLeaveRoomClass { room_id = roomId, user_id = UserManager.current.ID }, WcRacingRoom.leaveRoom);
        }

        public void StartGame(int roomId)
        {
            SocketManager.Instance.SendNetworkMessage(new StartGameClass { room_id = roomId }, WcRacingRoom.startGame);
        }
    }
}
