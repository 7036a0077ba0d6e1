/*
 * The room list comes from KartingRacingCommunication.GetRoomList and is drawn into a pool of
 * RaceRoomItem rows that is reused on each refresh. A successful create passes through JoinTeam,
 * which hides the list and shows the team screen. While the user is in a room, the socket handlers
 * registered in Awake keep TeamMember up to date from server pushes. The buttons only send
 * requests; for example, Ready changes no local state and waits for the server's userUpdateStatus
 * to come back. The startGame message copies the team into KartingRoomControl and then loads the
 * Racing scene.
 */
using System.Collections;
using System.Collections.Generic;
using FenreLin.Language;
using MelvaVo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace KartingRacing
{
    /// <summary>
    /// The karting rooms: the room list (a RaceRoomItem a room; the backpack is asked for, for the
    /// user's karts), a new room with the user's kart,
    /// and, once in a room, its team (TeamMember): who joins, is ready and leaves, the host, the
    /// user's ready, leave and (for the host, when all are ready) the start, which takes everyone
    /// in the room to the race (scene Racing).
    /// </summary>
    public class KartingRoomPanel : Window
    {
        public GameObject roomItemPrefab;
        public Transform roomListParent;
        public TeamMember team;
        public Button btnCreate;
        public Button btnRefresh;
        public Button btnReady;
        public Button btnStart;
        public Button btnLeave;

        private readonly List<RaceRoomItem> roomItems = new List<RaceRoomItem>();

        void Awake()
        {
            // The shared colour table is filled only when its dictionary is still empty, so a
            // second panel does not refill it.
            if (RGBColor.RGBColorDic.Count == 0)
            {
                RGBColor.Init();
            }
            btnCreate.onClick.AddListener(CreateRoom);
            btnRefresh.onClick.AddListener(Refresh);
            btnReady.onClick.AddListener(Ready);
            btnStart.onClick.AddListener(StartGame);
            btnLeave.onClick.AddListener(Leave);
            // These handlers are registered in Awake, before Start sends any request, so pushes
            // for joins, leaves, state changes and host changes reach the team screen.
            SocketManager.Instance.RegisterMsgCallBack(WcRacingRoom.newUserJoinRoom, obj => { team.Join(obj.ReadObject<ResponseNewUserJoinClass>()); return true; });
            SocketManager.Instance.RegisterMsgCallBack(WcRacingRoom.userLeaveRoom, obj => { team.Leave(obj.ReadObject<UserLeaveRoomClass>().user_id); return true; });
            SocketManager.Instance.RegisterMsgCallBack(WcRacingRoom.userUpdateStatus, obj =>
            {
                UserUpdateStatusClass data = obj.ReadObject<UserUpdateStatusClass>();
                team.UpdateMenber(data.user_id, data.state);
                return true;
            });
            SocketManager.Instance.RegisterMsgCallBack(WcRacingRoom.newHostControlRoom, obj =>
            {
                Debug.Log("[KartingRoomPanel] the host is " + team.UpdateRaceRoomHost(obj.ReadObject<NewHostInRoom>()));
                return true;
            });
            // StartGame only sends the request. The race loads only when the server's startGame
            // message arrives here.
            SocketManager.Instance.RegisterMsgCallBack(WcRacingRoom.startGame, OnStartGame);
        }

        protected override void Start()
        {
            // The team screen stays hidden until JoinTeam. The backpack is requested now so that
            // CreateRoom can look up the user's karts.
            team.gameObject.SetActive(false);
            Shop3DManager.Instance.GetBagData();
            Refresh();
        }

        void Refresh()
        {
            KartingRacingCommunication.Instance.GetRoomList(list =>
            {
                // All rows are cleared first, then the first list.Count rows are filled. A row is
                // created only when i reaches the pool size. For example, 3 rows and 5 rooms reuse
                // rows 0 to 2 and add rows 3 and 4; 5 rows and 2 rooms leave rows 2 to 4 as Clear
                // left them.
                foreach (RaceRoomItem item in roomItems)
                {
                    item.Clear();
                }
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == roomItems.Count)
                    {
                        GameObject go = Instantiate(roomItemPrefab);
                        go.name = "RaceRoomItem_" + i;
                        go.transform.SetParent(roomListParent, false);
                        roomItems.Add(go.GetComponent<RaceRoomItem>());
                    }
                    roomItems[i].gameObject.SetActive(true);
                    roomItems[i].Init(list[i]);
                }
                Debug.Log("[KartingRoomPanel] " + list.Count + " rooms");
            });
        }

        /// <summary>The team screen of the room joined.</summary>
        public void JoinTeam(ResponseJoinRoomClass data, int hostId, ItemData itemdata, string serverId, List<string> serverIdLs, bool isCreate)
        {
            // RoomId was already set by KartingRacingCommunication when the server accepted the
            // room. This stores the server, map and laps beside it.
            KartingRoomControl room = KartingRoomControl.Instance;
            room.ServerId = serverId;
            room.MapId = data.mapId;
            room.Round = data.round;
            roomListParent.gameObject.SetActive(false);
            team.gameObject.SetActive(true);
            // A null serverIdLs becomes an empty list.
            team.Init(new RoomAndTeamDetail { mapId = data.mapId, round = data.round, serverId = serverId, serverIdLs = serverIdLs ?? new List<string>(), hostId = hostId, teamMenberList = data.room_detail });
            Debug.Log("[KartingRoomPanel] in room " + room.RoomId + " with " + data.room_detail.Count + (isCreate ? " (new)" : ""));
        }

        /// <summary>A room of the user's kart (else a rented one): map 1, 2 laps, 4 people.</summary>
        void CreateRoom()
        {
            ItemData car = default(ItemData);
            List<FenbeNex.BagItemData> karts;
            // The first Gokart in the backpack is used. If there is none, car stays default,
            // IsNull makes Rent true, and the first Gokart in CarRentalConfig is taken instead.
            if (Shop3DManager.GetBagDataList().TryGetValue(ItemKind.Gokart, out karts))
            {
                car = ItemManager.main.GetItemDataById(karts[0].item_id);
            }
            KartingRoomControl.Instance.Rent = car.IsNull;
            if (car.IsNull)
            {
                car = ItemManager.main.GetItemDataById(KartingRoomControl.Instance.GetCarRentalData(ItemKind.Gokart)[0].item_id.ToString());
            }
            KartingRacingCommunication.Instance.CreateRoom(1, 2, 4, car, (ok, code, info) =>
            {
                if (!ok)
                {
                    // The failure tip shows the server's code, or 0 when no reply could be read.
                    PopupEx.ShowTips(this, LanguangeEx.Lang(this, "CREATE_ROOM_FAIL") + " " + code, StringType.warning);
                    return;
                }
                // The create reply is a RaceRoomInformation, so the creator's team is built here:
                // the user alone as a not-ready member, the user as host, and the room's one
                // server as the server list.
                var data = new ResponseJoinRoomClass { mapId = info.map_id, round = info.round, people_number = info.people_number };
                data.room_detail.Add(new TeamMenberData { user_id = UserManager.current.ID, user_name = info.user_name, vehicle_id = int.Parse(car.id), state = TeamMemberState.normal });
                JoinTeam(data, UserManager.current.ID, car, info.server_id, new List<string> { info.server_id }, true);
            });
        }

        void Ready()
        {
            int me = UserManager.current.ID;
            // This is a toggle: ready becomes normal, and any other state becomes ready.
            TeamMemberState state = team.GetStateById(me) == TeamMemberState.ready ? TeamMemberState.normal : TeamMemberState.ready;
            KartingRacingCommunication.Instance.UpdateStatus(KartingRoomControl.Instance.RoomId, state);
        }

        void StartGame()
        {
            // Only the host can start; clicks from other members do nothing.
            if (team.hostId != UserManager.current.ID)
            {
                return;
            }
            // The start is allowed only when GetUnReady returns no one.
            if (team.GetUnReady().Count > 0)
            {
                PopupEx.ShowTips(this, LanguangeEx.Lang(this, "NOT_ALL_READY"), StringType.warning);
                return;
            }
            KartingRacingCommunication.Instance.StartGame(KartingRoomControl.Instance.RoomId);
        }

        void Leave()
        {
            // The leave request is sent, and the screen goes back to the list right away without
            // waiting for a reply.
            KartingRacingCommunication.Instance.LeaveRoom(KartingRoomControl.Instance.RoomId);
            team.Clear();
            team.gameObject.SetActive(false);
            roomListParent.gameObject.SetActive(true);
            Refresh();
        }

        bool OnStartGame(MsgObject obj)
        {
            // The members are copied into KartingRoomControl before the scene change, so the race
            // can still read them after this panel is destroyed.
            KartingRoomControl.Instance.MenberList = team.GetMember();
            Debug.Log("[KartingRoomPanel] the race of room " + KartingRoomControl.Instance.RoomId + " starts");
            StartCoroutine(LoadRace());
            return true;
        }

        /// <summary>The race's scene comes once this frame is over, as Unity loads a scene.</summary>
        IEnumerator LoadRace()
        {
            yield return new WaitForEndOfFrame();
            // The panel is removed through UIManager first, then the scene named "Racing" is
            // loaded.
            UIManager.Instance.DestroyPlane(PanelEnum.KartingRoomPanel);
            SceneManager.LoadScene("Racing");
        }
    }
}
