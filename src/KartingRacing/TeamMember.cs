/*
 * Keeps the karting room panel's member list. Init, Join, Leave and the update methods change two
 * dictionaries keyed by user id: one holds each member's data and the other holds the
 * TeamMemberItem row that shows it. After each change, SetTitel refreshes the map, lap and
 * head-count texts. No method here destroys a row; a removed row is cleared and added to
 * objectPool, and CreateItemGo first reuses the row already shown for that id, then a pooled row,
 * and only then instantiates the prefab. SetTitel can start a UDP ping of the room server whose
 * callback schedules ServerDelayCheck again by name, which is why Clear calls CancelInvoke; Init
 * must run first because the other methods read info and hostId.
 */
using System;
using System.Collections.Generic;
using MelvaVo;
using FenreLin;
using FenreLin.Language;
using FenreLin.UI;
using UnityEngine;
using UnityEngine.UI;
using UdpProtocol;

namespace KartingRacing
{
    public class TeamMember : MonoBehaviour
    {
        #region 編輯器參數
        /// <summary>
        /// 隊員面板
        /// </summary>
        public PanelEnum myPanel;
        /// <summary>
        /// 隊員 Prefab
        /// </summary>
        public GameObject memberPrefab;
        /// <summary>
        /// 隊員Prefab Parent
        /// </summary>
        public Transform memberPrefabParent;
        /// <summary>
        /// 房主ID
        /// </summary>
        public int hostId;
        /// <summary>
        /// 網路顏色
        /// </summary>
        public Color[] networkColors;
        #endregion

        #region 私有参数
        /// <summary>
        /// 回收池
        /// </summary>
        public List<TeamMemberItem> objectPool = new List<TeamMemberItem>();
        /// <summary>
        /// 存放隊員
        /// </summary>
        private Dictionary<int, TeamMemberItem> menberGoDic = new Dictionary<int, TeamMemberItem>();
        /// <summary>
        /// 隊員數據資料
        /// </summary>
        private Dictionary<int, TeamMenberData> menberStateList = new Dictionary<int, TeamMenberData>();
        /// <summary>
        /// 房間資訊
        /// </summary>
        private RoomAndTeamDetail info;
        /// <summary>
        /// Last delay reported by the ping callback. A value of 999 or more counts as no usable
        /// reply: ServerDelayCheck then moves to the next entry of serverIdLs and the callback
        /// retries after 3 seconds instead of 10.
        /// </summary>
        int delay = 999;
        /// <summary>
        /// Index of the next serverIdLs entry to try; ServerDelayCheck resets it to 0 once it
        /// reaches the list's count.
        /// </summary>
        private int count = 0;
        #endregion

        #region 生命週期 OnDestroy()
        /// <summary>
        /// Only the references and collections are emptied here; the row objects held in objectPool
        /// and menberGoDic are not destroyed by this method.
        /// </summary>
        void OnDestroy()
        {
            //睡眠回收時做資料清理
            info = null;
            memberPrefab = null;
            networkColors = null;
            memberPrefabParent = null;

            if (objectPool != null)
            {
                objectPool.Clear();
            }
            if (menberGoDic != null)
            {
                menberGoDic.Clear();
            }

            if (menberStateList != null)
            {
                menberStateList.Clear();
            }
        }
        #endregion

        #region Scroll View 動態置頂 Content MinOffset

        private void Start()
        {
            RectTransform m_Rect;

            m_Rect = transform.Find("Content").GetComponent<RectTransform>();

            // Keeps the left offset and sets the bottom offset of the child named Content to 390.
            // Without a child of that name, Find returns null and this line throws.
            m_Rect.offsetMin = new Vector2(m_Rect.offsetMin.x, 390f);
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 設定房間資訊
        /// </summary>
        /// <param name="isTrue"></param>
        void SetTitel(bool isTrue = false)
        {
            // If GetMapDataById returns null, the raw map id is shown as the name and modeName
            // stays empty, so the lap text is only the round count. For round 3 on a Racing map,
            // the text is "3" followed by the language text "11".
            MapData mapData = KartingRoomControl.Instance.GetMapDataById(info.mapId);

            string mapName = info.mapId.ToString();

            string modeName = "";

            if (mapData != null)
            {
                mapName = LanguangeEx.Lang(this, PanelEnum.KartingRoomPanel, mapData.id + "_mapId");

                if (mapData.type == RaceSpace.RaceMode.Racing)
                {
                    modeName = LanguangeEx.Lang(this, PanelEnum.KartingRoomPanel, "11");
                }
                else if (mapData.type == RaceSpace.RaceMode.Bumper)
                {
                    modeName = LanguangeEx.Lang(this, PanelEnum.KartingRoomPanel, "12");
                }
            }

            //房間名稱
            UIManager.Instance.Txt(PanelEnum.KartingRoomPanel, "TxtMapName", mapName);
            //局數
            UIManager.Instance.Txt(PanelEnum.KartingRoomPanel, "TxtLap", info.round.ToString() + modeName);
            //顯示房間人數
            UIManager.Instance.Txt(PanelEnum.KartingRoomPanel, "TxtMumber", LanguangeEx.Lang(this, PanelEnum.KartingRoomPanel, "14") + GetMember().Count.ToString() + ")");

            // Only Init passes true. The ping value then shows language text "15", the ping area
            // is hidden, the loading indicator is shown, and both ping widgets take
            // networkColors[0]. An empty or unassigned networkColors throws inside the try and is
            // only logged.
            if (isTrue)
            {
                UIManager.Instance.Txt(PanelEnum.KartingRoomPanel, "TxtPingValue", LanguangeEx.Lang(this, PanelEnum.KartingRoomPanel, "15"));
                UIManager.Instance.SetActive(PanelEnum.KartingRoomPanel, "ping", false);
                UIManager.Instance.SetActive(PanelEnum.KartingRoomPanel, "loadingStyle4", true);


                try
                {
                    UIManager.Instance.GetObject<Text>(PanelEnum.KartingRoomPanel, "TxtPingValue").color = networkColors[0];
                    UIManager.Instance.GetObject<Image>(PanelEnum.KartingRoomPanel, "ImgNetworkState").color = networkColors[0];
                }
                catch (Exception e)
                {
                    Debug.Log("[TeamMember.SetTitel]" + e.Message);
                }
            }
            
            // A serverId that parses as an integer is never pinged. If ServerDelayCheck returns
            // false because serverId is not exactly two '&'-separated parts, the ping area is
            // shown again and the loading indicator is hidden.
            int IID = 0;
            if (!int.TryParse(info.serverId, out IID))
            {
                if (!ServerDelayCheck())
                {
                    UIManager.Instance.SetActive(PanelEnum.KartingRoomPanel, "ping", true);
                    UIManager.Instance.SetActive(PanelEnum.KartingRoomPanel, "loadingStyle4", false);
                } 
            }
        }

        /// <summary>
        /// While serverIdLs has entries and delay is still 999 or more, the next candidate is
        /// copied into info.serverId round-robin. With three entries and count at 3, count resets
        /// to 0, entry 0 is used and count becomes 1. Once a reply under 999 arrives, serverId
        /// stays fixed.
        /// </summary>
        bool ServerDelayCheck()
        {
            if (info.serverIdLs.Count > 0 && delay >= 999)
            {
                if(info.serverIdLs.Count <= count)
                {
                    count = 0;
                }
                info.serverId = info.serverIdLs[count];
                count++;
            }

            // serverId must have the form host&port. A port that is not numeric makes int.Parse
            // throw, and the method still returns true when the object is inactive, even though no
            // ping is sent then.
            string[] ipAndPort = info.serverId.Split('&');

            if (ipAndPort != null && ipAndPort.Length == 2)
            {
                if (this.gameObject.activeInHierarchy)
                {
                    // The callback stores the delay, swaps the loading indicator for the ping
                    // area, writes the value and picks a color by getDelayLevel as an index into
                    // networkColors. It then schedules the next check by name: 3 seconds while
                    // delay is 999 or more, otherwise 10. Because scheduling comes after the color
                    // lookups in the same try, an exception there ends the repeat.
                    PingUdpMgr.Instance.Ping(ipAndPort[0], int.Parse(ipAndPort[1]), delayData =>
                    {
                        delay = delayData.delay;
                        
                        WDebug.Log("[TeamMenber.ServerDelayCheck] " + delayData.delay);
                        
                        UIManager.Instance.SetActive(PanelEnum.KartingRoomPanel, "ping", true);
                        UIManager.Instance.SetActive(PanelEnum.KartingRoomPanel, "loadingStyle4", false);
                        try
                        {
                            // Substring(1) drops the first character of text "15" (the text shown
                            // while loading) and appends the rest after the number.
                            UIManager.Instance.Txt(PanelEnum.KartingRoomPanel, "TxtPingValue", delayData.delay + LanguangeEx.Lang(this, PanelEnum.KartingRoomPanel, "15").Substring(1));
                        }
                        catch (Exception e)
                        {
                            Debug.Log("[TeamMember(SocketUDPManager.Instance.CheckServerDelay).2.]" + e.Message);
                        }


                        try
                        {
                            UIManager.Instance.GetObject<Text>(PanelEnum.KartingRoomPanel, "TxtPingValue").color = networkColors[((int)delayData.getDelayLevel())];
                            UIManager.Instance.GetObject<Image>(PanelEnum.KartingRoomPanel, "ImgNetworkState").color = networkColors[((int)delayData.getDelayLevel())];
                            if (this.gameObject.activeInHierarchy)
                            {
                                if (delay >= 999)
                                {
                                    Invoke("ServerDelayCheck", 3f);
                                }
                                else
                                {
                                    Invoke("ServerDelayCheck", 10f);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.Log("[TeamMember(SocketUDPManager.Instance.CheckServerDelay).3.]" + e.Message);
                        }
                    });
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得隊員資訊
        /// </summary>
        /// <returns>隊員資料</returns>
        public List<TeamMenberData> GetMember()
        {
            // Returns a new list, so callers can add or remove entries without touching
            // menberStateList; order follows the dictionary's enumeration.
            return new List<TeamMenberData>(menberStateList.Values);
        }
        #endregion

        #region 房間流程方法
        /// <summary>
        /// 初始化房間，會將所有的隊員名稱條帶入
        /// </summary>
        /// <param name="data">房間資訊</param>
        public void Init(RoomAndTeamDetail data)
        {
            // Clear pools every row and cancels any pending ping before the new room is applied.
            // hostId must be set before CreateItemGo runs, because it decides which row is drawn
            // as host.
            Clear();
            hostId = data.hostId;
            menberStateList.Clear();

            this.info = data;

            for (int i = 0; i < data.teamMenberList.Count; i++)
            {
                CreateItemGo(data.teamMenberList[i]);
            }

            SetTitel(true);
            // Turns on Toggle_0 of myPanel whenever a room is initialised.
            UIEx.SetIsOn(UIManager.Instance.GetGameObject(myPanel, "Toggle_0"), true);
        }

        /// <summary>
        /// 其他人加入房間
        /// </summary>
        /// <param name="obj">加入室訊息</param>
        public void Join(ResponseNewUserJoinClass obj)
        {
            // Joining members start as waiting. A user_id that is already present replaces its
            // data and reuses its existing row inside CreateItemGo.
            TeamMenberData data = new TeamMenberData();
            data.user_id = obj.user_id;
            data.user_name = obj.user_name;
            data.vehicle_id = obj.vehicle_id;
            data.state = TeamMemberState.waiting;

            WDebug.Log("[TeamMenmber.Join] " + string.Format("userId:{0},name:{1},start:{2}",
                                                        data.user_id, data.user_name, data.state));

            CreateItemGo(data);

            // Called without true, so the loading state is skipped, but a non-numeric serverId
            // still makes SetTitel call ServerDelayCheck and send another ping.
            SetTitel();
        }

        /// <summary>
        /// 隊友離開房間
        /// </summary>
        /// <param name="id">隊友User Id</param>
        public void Leave(int id)
        {
            // An id that is not in menberStateList throws KeyNotFoundException here.
            DestroyMenber(menberStateList[id]);

            SetTitel();
        }

        /// <summary>
        /// 隊員設定狀態
        /// </summary>
        /// <param name="id">User ID</param>
        public void UpdateMenber(int id)
        {
            // Data is changed before the row is redrawn from it; both dictionaries must already
            // hold the id or the indexer throws. A host row ignores the new state (see
            // TeamMemberItem.OnChangeState).
            menberStateList[id].ChangeState();//更新資料

            menberGoDic[id].OnChangeState(menberStateList[id]);//更新顯示
            SetTitel();
        }

        public void UpdateMenber(int id,TeamMemberState state)
        {
            menberStateList[id].ChangeState(state);//更新資料

            menberGoDic[id].OnChangeState(menberStateList[id]);//更新顯示
            SetTitel();
        }

        /// <summary>
        /// 創建隊員GameObject
        /// </summary>
        /// <param name="data"></param>
        void CreateItemGo(TeamMenberData data)
        {
            WDebug.Log("[TeamMember.CreateItemGo] start create 'GameObject',id:" + data.user_id + ",name:" + data.user_name);

            if (menberStateList.ContainsKey(data.user_id))
            {
                menberStateList[data.user_id] = data;//有隊員同樣ID的話 用最新的換掉舊的
            }
            else
            {
                menberStateList.Add(data.user_id, data);
            }

            GameObject itemGo = null;

            // Row source order: the row already mapped to this id, then the head of objectPool,
            // then a new instance.
            if (menberGoDic.ContainsKey(data.user_id) && menberGoDic[data.user_id] != null)//如果已經有這名隊員就把它拿過來用
            {
                itemGo = menberGoDic[data.user_id].gameObject;
            }
            else if (objectPool.Count > 0) //回收池有
            {
                // Only the head of the pool is looked at. A null head is still removed, and itemGo
                // stays null, so a new instance is made for this call.
                if (objectPool[0] != null)
                {
                    itemGo = objectPool[0].gameObject;//如果回收池中物件不為NULL則取出來
                }
                objectPool.RemoveAt(0);
            }

            if (itemGo == null)//都沒有 直接創建
            {
                try
                {
                    // If Instantiate fails, the error is only logged: no row is mapped, but the
                    // data added above stays in menberStateList.
                    itemGo = Instantiate(memberPrefab);
                }
                catch (Exception e)
                {
                    Debug.Log("[TeamMember.CreateItemGo(catch)]" + e.Message);
                }
            }

            if (itemGo != null)//創建好GO
            {
                WDebug.Log("[TeamMember.CreateItemGo] 'GameObject' create complete,id:" + data.user_id + ",name:" + data.user_name);
                itemGo.transform.SetParent(memberPrefabParent);
                // Reused rows move to the bottom, so rows show in creation order. Position and
                // scale are reset after SetParent because a pooled row may carry an old transform.
                itemGo.transform.SetAsLastSibling();
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = Vector3.one;

                TeamMemberItem tmi = itemGo.GetComponent<TeamMemberItem>();
                tmi.Init(data, hostId == data.user_id);

                if (menberGoDic.ContainsKey(data.user_id))
                {
                    menberGoDic[data.user_id] = tmi;
                }
                else
                {
                    menberGoDic.Add(data.user_id, tmi);
                }
            }
        }

        /// <summary>
        /// 更新房主 ID
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateRaceRoomHost(NewHostInRoom obj)
        {
            // Returns the new host's name, or an empty string when no row is mapped to that id. A
            // mapped row whose id is missing from menberStateList makes the lookup throw.
            hostId = obj.host_id;

            if (menberGoDic.ContainsKey(obj.host_id) && menberGoDic[obj.host_id] != null)
            {
                menberGoDic[obj.host_id].Init(menberStateList[hostId], true);
                return menberStateList[obj.host_id].user_name;
            }
            return "";
        }

        /// <summary>
        /// 切換車輛
        /// </summary>
        /// <param name="obj"></param>
        internal void SwitchVhicle(RequestSwitchVehicleData obj)
        {
            // Unknown ids are ignored. The data is written before ChangeVehicle because the row
            // reads vehicle_id from its userData, the same TeamMenberData object stored here.
            if (menberStateList.ContainsKey(obj.User_id))
            {
                menberStateList[obj.User_id].vehicle_id = obj.vehicle_id;
            }

            if (menberGoDic.ContainsKey(obj.User_id) && menberGoDic[obj.User_id] != null)
            {
                menberGoDic[obj.User_id].ChangeVehicle();
            }
        }

        /// <summary>
        /// 隊員退場
        /// </summary>
        /// <param name="data">隊員資料</param>
        void DestroyMenber(TeamMenberData data)
        {
            // The row is cleared and pooled rather than destroyed, so CreateItemGo can reuse it
            // for the next member.
            if (menberStateList.ContainsKey(data.user_id))
            {
                menberStateList.Remove(data.user_id);
            }
            if (menberGoDic.ContainsKey(data.user_id))
            {
                TeamMemberItem target = menberGoDic[data.user_id];
                if (target != null)
                {
                    menberGoDic.Remove(data.user_id);
                    objectPool.Add(target);
                    target.Clear();
                }

            }
        }

        /// <summary>
        /// 清除隊員資訊
        /// </summary>
        public void Clear()
        {
            CancelInvoke("ServerDelayCheck");
            // Rows are copied out first so the pool can be filled while walking them; both
            // dictionaries are emptied afterwards.
            var tmp = new List<TeamMemberItem>(menberGoDic.Values);
            while (tmp.Count > 0)
            {
                var _this = tmp[0];
                tmp.RemoveAt(0);
                objectPool.Add(_this);
                _this.Clear();
            }
            menberGoDic.Clear();
            menberStateList.Clear();
        }
        #endregion


        /// <summary>
        /// Collects the ids of members whose state is normal, leaving out the host and any member
        /// in another state such as waiting.
        /// </summary>
        public List<int> GetUnReady()
        {
            List<int> list = new List<int>();

            List<TeamMenberData> tmp = new List<TeamMenberData>(menberStateList.Values);
            for (int i = 0;i < tmp.Count; i++)
            {
                if(tmp[i].state == TeamMemberState.normal && tmp[i].user_id != hostId)
                {
                    list.Add(tmp[i].user_id);
                }
            }

            return list;
        }

        public TeamMemberState GetStateById(int id)
        {
            if (menberStateList.ContainsKey(id) && menberStateList[id] != null)
            {
                return menberStateList[id].state;
            }
            // An unknown id, or a null entry, reports normal.
            return TeamMemberState.normal;
        }

        private void OnGUI()
        {
            // Debug overlay that shows the chosen serverId while WDebug logging is on.
            if(info != null && WDebug.isLog)
                GUILayout.Box(info.serverId);
        }
    }
}
