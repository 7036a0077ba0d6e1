/*
 * Drives one row in a list of race rooms. Init fills the row from a RaceRoomInformation, showing
 * map, laps, vehicle icon, player count and a ping reading, and UpdateState decides whether the
 * join button can be used. A join click goes through OnJoin, which picks an owned vehicle of the
 * room's kind and level or offers a matching rental. StartJoin then collects UDP tunnels for the
 * room's server before asking KartingRacingCommunication to join. OnJoinComplete passes the
 * result, the vehicle held in itemdata and the tunnel list to the room panel, or shows a localized
 * error. Clear resets the row for reuse, after which Init must run again before joining, since the
 * room info is dropped.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using FenreLin.Language;
using MelvaVo;
using RaceSpace;
using UdpProtocol;
using FenbeNex;

namespace KartingRacing
{
    public class RaceRoomItem : MonoBehaviour
    {
        public Button btnJoin;
        public Text txtAmount;
        public Text txtDescription;
        public Text txtMap;
        public Text txtLap;
        public Image imgRaceType;
        public Text txtNetworkStata;
        /// <summary>
        /// Indexed by the numeric delay level from the ping result, so it needs one entry per
        /// level; entry 0 is the colour shown before any reading arrives.
        /// </summary>
        public Color[] networkColors;
        public Text txtCurrentState;
        public Toggle emptyState;
        public Toggle lockState;
        public Toggle progressState;
        /// <summary>
        /// Set by Init and cleared by Clear; every join and display method reads it.
        /// </summary>
        public RaceRoomInformation raceRoomInfo;
        /// <summary>
        /// The vehicle picked for the join, set by isContain or by the rental confirmation.
        /// OnJoinComplete parses its id as the local player's vehicle, so it must be filled before
        /// a join succeeds.
        /// </summary>
        ItemData itemdata;
        /// <summary>
        /// Written by UpdateState and true only while the room is waiting; OnJoin ignores clicks
        /// while it is false.
        /// </summary>
        private bool isCanJoin;
        public Material grayMaterial;
        /// <summary>
        /// Server tunnels converted to "host&amp;port" form by StartJoin. On a successful join it
        /// is handed to the room info and then set to null, so StartJoin recreates it if it is
        /// null.
        /// </summary>
        List<string> udpServerTunnelLs = new List<string>();

        private void Awake()
        {
            // Registered once per instance; OnDestroy removes it.
            btnJoin.onClick.AddListener(OnJoin);
        }

        /// <summary>
        /// Scans the bag entries whose kind equals the room's type and takes the first item whose
        /// level equals the room's vehicle level. On a match it stores that item in itemdata and
        /// returns true; otherwise itemdata stays cleared.
        /// </summary>
        private bool isContain()
        {
            itemdata.clear();
            if (KartingRoomControl.Instance.isDebug)
            {
                itemdata =ItemManager.main.GetItemDataIdByKindDefuatColor(MelvaVo.ItemKind.AWD, -1);
            }
            else
            {
                WDebug.Log((ItemKind)raceRoomInfo.type + "_" + raceRoomInfo.type);
                Dictionary<ItemKind, List<BagItemData>> temDic = Shop3DManager.GetBagDataList();
                // Both the key check and the null check are needed before indexing, because a kind
                // may be absent from the bag or map to no list.
                if (temDic.ContainsKey((ItemKind)raceRoomInfo.type) && temDic[(ItemKind)raceRoomInfo.type] != null)
                {
                    List<BagItemData> ls = temDic[(ItemKind)raceRoomInfo.type];
                    for (int i = 0; i < ls.Count; i++)
                    {
                        ItemData id = ItemManager.main.GetItemDataById(ls[i].item_id);
                        if (!id.IsNull && raceRoomInfo.GetvehicleLevel() == id.level)
                        {
                            isCanJoin = true;
                            itemdata = id;
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        bool isClickJoin = false;
        private void OnJoin()
        {
            // Reset on every click so a previous rental does not carry over; the join response
            // sets the real value.
            KartingRoomControl.Instance.Rent = false;
            if (isCanJoin)
            {
                // Guards against repeated clicks while a join or the rental prompt is pending. The
                // flag is cleared by OnJoinComplete, by cancelling the rental prompt, or when no
                // rental vehicle matches.
                if (isClickJoin)
                {
                    return;
                }
                isClickJoin = true;
                if (isContain())
                {
                    // Rent flag 0 means the player's own vehicle is used.
                    StartJoin(int.Parse(this.itemdata.id), 0);
                }
                else if (raceRoomInfo.state == RoomState.waiting)
                {
                    // Takes the first rental entry whose item level equals the room's vehicle
                    // level. For example, with a level-2 room, rentals of levels 1, 2 and 2 pick
                    // the first level-2 entry.
                    List<CarRentalData> temRentalData = KartingRoomControl.Instance.GetCarRentalData((ItemKind)raceRoomInfo.type);
                    CarRentalData rentalData = null;
                    if (temRentalData != null)
                    {
                        for (int i = 0; i < temRentalData.Count; i++)
                        {
                            ItemData id = ItemManager.main.GetItemDataById(temRentalData[i].item_id.ToString());
                            if (!id.IsNull && id.level == raceRoomInfo.GetvehicleLevel())
                            {
                                rentalData = temRentalData[i];
                                break;
                            }
                        }
                    }
                    if (rentalData != null)
                    {
                        // Confirm and cancel callbacks follow the title and message. The confirm
                        // path resolves the item again because itemdata was cleared by isContain.
                        TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.None, "16"),
                            string.Format(LanguangeEx.Lang(this, PanelEnum.CommonTips, "25"), rentalData.type.ToString()),
                            () =>
                            {
                                ItemData id = ItemManager.main.GetItemDataById(rentalData.item_id.ToString());
                                this.itemdata = id;
                                if (id.IsNull)
                                {
                                    WDebug.Log("[RaceRoomItem.OnJoin] itemData is nil, item_id =" + rentalData.item_id);
                                    PopupEx.ShowTips(this, LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL"), StringType.warning);
                                    return;
                                }
                                // Rent flag 1 marks the join as a rental.
                                StartJoin(rentalData.item_id, 1);
                            },
                            () =>
                            {
                                // Cancelling discards any partly chosen vehicle and re-enables
                                // clicking.
                                itemdata = new ItemData();
                                isClickJoin = false;
                            },
                            LanguangeEx.Lang(this, PanelEnum.CommonTips, "4"),
                            LanguangeEx.Lang(this, PanelEnum.CommonTips, "5"), true, true, true, true, 0);

                    }
                    else
                    {
                        // No rental of the right level exists, so the click is released at once
                        // and a failure tip is shown.
                        isClickJoin = false;
                        PopupEx.ShowTips(this, LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL"), StringType.warning);
                    }
                }
            }



        }

        private void StartJoin(int vehicle_id, int rent)
        {
            // The list may be null after a previous successful join handed it to the room info.
            if (udpServerTunnelLs == null)
            {
                udpServerTunnelLs = new List<string>();
            }
            else
            {
                udpServerTunnelLs.Clear();
            }
            // Announces that a join request has started, before any network call.
            EventDispatcher.Instance.DispatchEvent(KartingRacingEventType.RACE_GAME_REQUEST_JOIN_TEAM, true);
            // server_id is expected as "host&port"; any other shape skips the tunnel lookup and
            // joins directly.
            string[] service_addr = raceRoomInfo.server_id.Split('&');
            if (service_addr.Length == 2)
            {
                PhpManager.main.GetUdpServerTunnels(service_addr[0], int.Parse(service_addr[1]), (obj) =>
                {
                    WDebug.Log("StartJoin.GetUdpServerTunnels:" + (obj == null ? "null" : obj));
                    // The response is a JSON array of "host:port" strings.
                    List<string> tunnels = Json.DeserializeJson<List<string>>(obj, false, false);
                    if (tunnels != null && tunnels.Count > 0)
                    {

                        string tunnel = "";
                        int index=0;
                        for (int i = 0; i < tunnels.Count; i++)
                        {
                            tunnel = tunnels[i];
                            // The last colon is used so that only the final segment is taken as
                            // the port. For example, "a:b:7000" becomes "a:b&7000".
                            index = tunnel.LastIndexOf(":");
                            string curServerTunnel = tunnel.Substring(0, index);
                            curServerTunnel += "&" + tunnel.Substring(index + 1, tunnel.Length - (index + 1)); ;
                            udpServerTunnelLs.Add(curServerTunnel);
                            WDebug.Log(curServerTunnel);
                        }
                    }
                    // The join runs whether or not any tunnels were returned; with none, the list
                    // stays empty and OnJoinComplete keeps the original server_id.
                    KartingRacingCommunication.Instance.JoinRoom(raceRoomInfo.id, vehicle_id, rent,
                        OnJoinComplete);
                });
            }
            else
            {
                Debug.Log("Error parsing address : " + raceRoomInfo.server_id);
                KartingRacingCommunication.Instance.JoinRoom(raceRoomInfo.id, vehicle_id, rent,
                        OnJoinComplete);
            }
        }

        void OnJoinComplete(bool arg1, int arg2, ResponseJoinRoomClass data)
        {
            // Cleared first so both success and failure let the player click join again.
            isClickJoin = false;
            if (arg1)
            {
                if (udpServerTunnelLs.Count > 0)
                {
                    // The first tunnel becomes the server used for the race, and the full list is
                    // kept with it.
                    raceRoomInfo.server_id = udpServerTunnelLs[0];
                    raceRoomInfo.server_idLs = udpServerTunnelLs;
                    udpServerTunnelLs = null;
                }
                KartingRoomControl.Instance.Rent = data.rent;

                WDebug.Log("[RaceRoomItem.OnJoinComplete]Join succeed! ");
                KartingRoomPanel kartingRoomPanel = UIManager.Instance.GetPlane<KartingRoomPanel>(PanelEnum.KartingRoomPanel.ToString());

                // The joining player is added to the room member list locally, using the vehicle
                // chosen in OnJoin.
                TeamMenberData teamMenberData = new TeamMenberData();
                teamMenberData.user_id = UserManager.current.ID;
                teamMenberData.user_name = CharacterManager.main.GetZenretecPlayer(teamMenberData.user_id).Attribute.nickname;
                teamMenberData.vehicle_id = int.Parse(itemdata.id);
                data.room_detail.Add(teamMenberData);
                // Map, lap count and capacity come from the list entry rather than the join
                // response.
                data.mapId = raceRoomInfo.map_id;
                data.round = raceRoomInfo.round;
                data.people_number = raceRoomInfo.people_number;
                // The panel can be gone if the UI closed while the request was pending; the join
                // is then only logged.
                if (kartingRoomPanel != null)
                {
                    kartingRoomPanel.JoinTeam(data, raceRoomInfo.user_id, itemdata, raceRoomInfo.server_id, raceRoomInfo.server_idLs, false);
                    WDebug.Log("[RaceRoomItem.OnJoinComplete] kartingRoomPanel kartingRoomPanel  JoinTeam.");
                }
                else
                    WDebug.Log("[RaceRoomItem.OnJoinComplete] kartingRoomPanel was destroy.");

            }
            else
            {
                string errString = "";
                // Codes 400 to 408 each have their own localized message; any other code falls
                // back to a generic text with the code appended.
                switch (arg2)
                {
                    case 400: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_400"); break;
                    case 401: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_401"); break;
                    case 402: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_402"); break;
                    case 403: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_403"); break;
                    case 404: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_404"); break;
                    case 405: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_405"); break;
                    case 406: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_406"); break;
                    case 407: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_407"); break;
                    case 408: errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_408"); break;
                    default:
                        errString = LanguangeEx.Lang(this, "JOIN_RACE_GAME_FAIL_OTHER") + " error id = " + arg2;
                        break;
                }
                WDebug.Log("[CreateAndJoinRoom.JoinRoom ] other error = " + arg2 + ".........." + errString);
                PopupEx.ShowTips(this, errString, StringType.warning);
            }
        }

        public void Init(RaceRoomInformation raceRoomInfo)
        {
            this.raceRoomInfo = raceRoomInfo;
            // Clears any vehicle chosen for a previous room shown in this reused row.
            itemdata.clear();
            txtMap.text = raceRoomInfo.map_id.ToString();
            MapData mapData = KartingRoomControl.Instance.GetMapDataById(raceRoomInfo.map_id);

            // Defaults to one lap when the map is unknown or is a Bumper map, and shows the room's
            // round count otherwise.
            txtLap.text = "1";
            if (mapData != null && mapData.type != RaceMode.Bumper)
            {
                txtLap.text = raceRoomInfo.round.ToString();
            }
            // The icon shows the default-colour vehicle of the room's kind and level; if none is
            // found, the previous sprite stays.
            ItemData item = ItemManager.main.GetItemDataIdByKindDefuatColor((ItemKind)raceRoomInfo.type, raceRoomInfo.GetvehicleLevel());
            if (!item.IsNull)
            {
                imgRaceType.sprite = UIManager.Instance.GetIcon(item.GetIconPath());
            }

            UpdatePeopleAmount();

            // Reset to a placeholder with the first colour before the asynchronous reading
            // replaces it.
            txtNetworkStata.text = "-- ms";
            txtNetworkStata.color = networkColors[0];

            // Nothing after this point runs without a server id, so the placeholder text stays
            // visible and no loading indicator appears.
            if (raceRoomInfo == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(raceRoomInfo.server_id))
            {
                return;
            }
            int intip = 0;
            // The text is hidden and a loading child is shown until a ping result arrives; the
            // child must be named "loadingStyle4" under the text object.
            txtNetworkStata.enabled = false;
            txtNetworkStata.transform.Find("loadingStyle4").gameObject.SetActive(true);

            // A purely numeric server id goes to the timed polling in GetNet; otherwise the id is
            // treated as "host&port" and pinged directly.
            if (int.TryParse(raceRoomInfo.server_id, out intip))
            {
                GetNet();
            }
            else {
                string[] service_addr = raceRoomInfo.server_id.Split('&');
                if (service_addr != null&& service_addr.Length==2)
                {
                    PingUdpMgr.Instance.Ping(service_addr[0], int.Parse(service_addr[1]),delayData=> {
                        // The callback can run after the row was cleared or destroyed, so failures
                        // are caught and logged instead of being thrown.
                        try
                        {
                            txtNetworkStata.enabled = true;
                            txtNetworkStata.transform.Find("loadingStyle4").gameObject.SetActive(false);
                            int intLevel = (int)delayData.getDelayLevel();
                            txtNetworkStata.text = delayData.delay + " ms";
                            txtNetworkStata.color = networkColors[intLevel];
                        }
                        catch(Exception e)
                        {
                            Debug.LogError("[RaceRoomItem.Init]" + e.Message);
                        }
                    });

                }
                else
                {
                    // A malformed address only removes the loading indicator and leaves "-- ms"
                    // showing.
                    txtNetworkStata.enabled = true;
                    txtNetworkStata.transform.Find("loadingStyle4").gameObject.SetActive(false);
                }
            }
        }
        void GetNet()
        {
            // Schedules GetNetState after one second; CancelInvoke in OnDestroy stops any pending
            // call.
            Invoke("GetNetState", 1);
        }
        int levelInt;
        /// <summary>
        /// Polls the delay for numeric server ids, scheduling itself again through GetNet until a
        /// delay value is present. It then shows the delay in ms, coloured by its level.
        /// </summary>
        void GetNetState()
        {
            // A cleared row stops polling and removes the loading indicator.
            if (raceRoomInfo == null)
            {
                txtNetworkStata.enabled = true;
                txtNetworkStata.transform.Find("loadingStyle4").gameObject.SetActive(false);
                return;
            }
            int intip = 0;

            if (int.TryParse(raceRoomInfo.server_id, out intip))
            {
                UDPServerDelayClass delayData = null;
                UDPServerLevel delay_level_type = UDPServerLevel.unavailable;
                if (delayData != null)
                {
                    delay_level_type = delayData.getDelayLevel();
                }
                else
                {
                    GetNet();
                    return;
                }
                txtNetworkStata.enabled = true;
                txtNetworkStata.transform.Find("loadingStyle4").gameObject.SetActive(false);
                levelInt = (int)delay_level_type;
                txtNetworkStata.text = delayData.delay + " ms";
                txtNetworkStata.color = networkColors[levelInt];
            }
        }

        /// <summary>
        /// Waiting and full are worked out again from the counts rather than trusted as sent. For
        /// example, 4/4 shows full and 3/4 shows waiting; other states are passed through
        /// unchanged.
        /// </summary>
        public void UpdatePeopleAmount()
        {
            UpdateContent();
            if (raceRoomInfo.state == RoomState.waiting || raceRoomInfo.state == RoomState.full)
            {
                if (raceRoomInfo.current_people == raceRoomInfo.people_number)
                    UpdateState(RoomState.full);
                else
                    UpdateState(RoomState.waiting);
            }
            else
            {
                UpdateState(raceRoomInfo.state);
            }
        }

        void UpdateContent()
        {
            string name = raceRoomInfo.user_name;
            // Names longer than 16 characters keep their first 16 characters plus "...", so a
            // 20-character name is shown as 19 characters.
            if (name.Length > 16)
            {
                name = name.Substring(0, 16) + "...";
            }
            txtDescription.text = name;
            txtAmount.text = raceRoomInfo.current_people + "/" + raceRoomInfo.people_number;
        }

        public void UpdateState(RoomState currentState)
        {
            // Clear hides the whole row but not the button; this makes sure the button is visible
            // once a state is applied.
            if (!btnJoin.gameObject.activeSelf)
            {
                btnJoin.gameObject.SetActive(true);
            }
            // Only the progress state gets an "in " prefix, so it reads "in progress".
            txtCurrentState.text = currentState == RoomState.progress ? "in " + currentState.ToString() : currentState.ToString();
            isCanJoin = currentState == RoomState.waiting ? true : false;
            btnJoin.interactable = this.isCanJoin;
            // Full turns on the lock toggle; progress, countDown and expire turn on the progress
            // toggle; waiting turns on the empty toggle. The toggles not named here are left as
            // they are.
            if (!isCanJoin)
            {
                switch (currentState)
                {
                    case RoomState.full:
                        lockState.isOn = !isCanJoin;
                        break;
                    case RoomState.progress:
                    case RoomState.countDown:
                    case RoomState.expire:
                        progressState.isOn = !isCanJoin;
                        break;
                }
            }
            else
            {
                emptyState.isOn = isCanJoin;
            }
        }

        /// <summary>
        /// Only the host name and player count are refreshed; the join state is left as it is.
        /// </summary>
        public void ChangeHost()
        {
            UpdateContent();
        }

        /// <summary>
        /// Returns the pooled row to its blank state: empty toggle on, other toggles off, hidden,
        /// and with room data and join flags reset so a stale click cannot join the old room.
        /// </summary>
        internal void Clear()
        {
            emptyState.isOn = true;
            lockState.isOn = false;
            progressState.isOn = false;
            this.gameObject.SetActive(false);
            txtDescription.text = "";
            txtLap.text = "";
            raceRoomInfo = null;
            itemdata.clear();
            isCanJoin = false;
            isClickJoin = false;

        }

        /// <summary>
        /// Removes the click listener and any pending GetNetState call, then drops references to UI
        /// objects and data.
        /// </summary>
        void OnDestroy()
        {
            if (btnJoin != null)
            {
                btnJoin.onClick.RemoveAllListeners();
            }
            CancelInvoke();
            btnJoin = null;
            itemdata.clear();
            imgRaceType = null;
            grayMaterial = null;
            txtNetworkStata = txtMap = txtLap = txtAmount = txtDescription = txtCurrentState = null;
            raceRoomInfo = null;
            emptyState = lockState = progressState = null;
            networkColors = null;
            if (udpServerTunnelLs != null)
            {
                udpServerTunnelLs.Clear();
            }

        }



    }
}
