/*
 * Ranks every racer and drives the rank display, the wrong-way warning and the automatic reset.
 * Road trigger events feed UpdatePlayersCurrentRaceInfo, which advances each user's node index,
 * lap count and finish rank in allPlayersRankDic. Every 51st physics step, FixedUpdate runs
 * IsInWrongDirection and then RankAllPlayers, which measures distances from each car's last node,
 * sorts the entries and pushes the result to RacingGameUI. On mobile, a wrong-way state starts a
 * five-second countdown that resets the car unless the warning clears first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KartingRacing;
using UnityEngine;
using UnityEngine.Events;

public class RaceRankController : MonoBehaviour {
    /// <summary>
    /// 频率（n）
    /// </summary>
    private int FRAME_FREQUENCY = 50;

    public bool bStart = true;
    public bool isDebug = true;
    /// <summary>
    /// 玩家进度信息字典（<userId,currentInfo>）
    /// </summary>
    private Dictionary<int, PlayersCurrentRaceInfo> allPlayersRankDic;

    private int frameCount;

    private WaitForEndOfFrame wait = new WaitForEndOfFrame();

    public static RaceRankController main;

    /// <summary>
    /// Node whose heading the local car is compared with; set by RoadTrriger.wrongWayOutput, or by
    /// IsInWrongDirection from the last road point.
    /// </summary>
    private Transform myLastCheckTransform;
    /// <summary>
    /// Sorted order from the previous RankAllPlayers run; it stays null until the first run and is
    /// compared with each new order.
    /// </summary>
    private List<KeyValuePair<int, PlayersCurrentRaceInfo>> lists;
    private bool isChangeRank;
    private bool isCheckRank;
    /// <summary>
    /// Shared finish counter: each finisher takes the next value, so the first car to finish gets
    /// Rank 1.
    /// </summary>
    private int rank;

    public void DebugLogRankInfo() {
        List<KeyValuePair<int, PlayersCurrentRaceInfo>> list = new List<KeyValuePair<int, PlayersCurrentRaceInfo>>(allPlayersRankDic);
        list.Sort(Comparion);
        foreach (var item in list) {
            Debug.Log("user_id:" + item.Key + "___RankInfo__:" + "Rank:" + item.Value.Rank + "CircleCount:" + item.Value.CircleCount + "Pos:" + item.Value.Pos + "Distance:" + item.Value.Distance);
        }
    }

    void Awake() {
        main = this;
        RoadTrriger.roadNodeOutput += new UnityAction<Transform, int>(UpdatePlayersCurrentRaceInfo);
        RoadTrriger.wrongWayOutput += new UnityAction<Transform>(WrongWayOutput);
        // Stays disabled unless the room's map data exists and its mode is not Bumper; the event
        // handlers subscribed above still run while the component is disabled.
        enabled = false;
        if (KartingRoomControl.Instance != null && KartingRoomControl.Instance.GetMapDataById(KartingRoomControl.Instance.MapId) != null) {
            enabled = KartingRoomControl.Instance.GetMapDataById(KartingRoomControl.Instance.MapId).type != RaceSpace.RaceMode.Bumper;
        }
    }

    void Start() {
        // Starts with one fresh entry per room member; later joiners come through InsertPlayer,
        // and UpdateUserList removes leavers.
        allPlayersRankDic = new Dictionary<int, PlayersCurrentRaceInfo>();
        if (KartingRoomControl.Instance == null || KartingRoomControl.Instance.MenberList == null)
            return;
        foreach (TeamMenberData item in KartingRoomControl.Instance.MenberList) {
            allPlayersRankDic.Add(item.user_id, new PlayersCurrentRaceInfo());
        }
        RacePlayerManager.userLeaveHandler += UpdateUserList;
    }

    private void UpdateUserList(int userId) {
        if (allPlayersRankDic.ContainsKey(userId)) {
            // Dropping an entry changes the list length, which makes the next RankAllPlayers
            // resend the whole ranking.
            allPlayersRankDic.Remove(userId);
        }
    }

    void FixedUpdate() {
        if (Input.GetKeyDown(KeyCode.P)) {
            if(isDebug)
                DebugLogRankInfo();
        }
        if (null == RacePlayerManager.main || !RacePlayerManager.main.isReady)
            return;
        if (RacePlayerManager.main.raceMode == RaceSpace.RaceMode.Bumper) return;
        if(Application.isMobilePlatform)
            AutoCorrectDirection();
        if (FRAME_FREQUENCY == frameCount) {
            IsInWrongDirection();
            RankAllPlayers();
            frameCount = 0;
        }
        else {
            frameCount++;
        }
    }

    void OnDestroy() {
        RoadTrriger.roadNodeOutput -= new UnityAction<Transform, int>(UpdatePlayersCurrentRaceInfo);
        RoadTrriger.wrongWayOutput -= new UnityAction<Transform>(WrongWayOutput);
        RacePlayerManager.userLeaveHandler -= UpdateUserList;
        main = null;
        myLastCheckTransform = null;
        if (null != lists) {
            lists.Clear();
        }
        if (null != allPlayersRankDic) {
            allPlayersRankDic.Clear();
        }
    }

    //加入竞赛
    public void InsertPlayer(int player_id, GameObject go) {
        if (null == allPlayersRankDic) {
            allPlayersRankDic = new Dictionary<int, PlayersCurrentRaceInfo>();
        }
        // The indexer replaces any existing entry, so inserting a player again resets their
        // progress.
        allPlayersRankDic[player_id] = new PlayersCurrentRaceInfo();
        if (null != RacePlayerManager.main) {
            RacePlayerManager.main.RacePlayers[player_id] = go;
        }
    }


    /// <summary>
    /// Sorts a snapshot of all entries with Comparion and reports the local user's 1-based
    /// position. In multiplayer it sends the full order of user ids to the UI on the first run, and
    /// again whenever the length or any position differs from the previous run.
    /// </summary>
    public void RankAllPlayers() {
        UpdatePlayersDistanceFromLastCollider();
        List<KeyValuePair<int, PlayersCurrentRaceInfo>> list = new List<KeyValuePair<int, PlayersCurrentRaceInfo>>(allPlayersRankDic);
        list.Sort(Comparion);
        isChangeRank = false;
        isCheckRank = false;
        if (null != lists) {
            if (list.Count == lists.Count) {
                isCheckRank = true;
            }
            else {
                isChangeRank = true;
            }
        }
        List<int> rankList = new List<int>();
        for (int i = 0; i < list.Count; i++) {
            rankList.Add(list[i].Key);
            // The total shown beside the rank is the tracked player count in single mode and the
            // room member count otherwise.
            if (UserManager.current.ID == list[i].Key) {
                if (RoadPointProcess.Instance.isSingleMode) {
                    RacingGameUI.instance.UpdateRank(i + 1, allPlayersRankDic.Count);
                }
                else {
                    RacingGameUI.instance.UpdateRank(i + 1, KartingRoomControl.Instance.MenberList.Count);
                }

            }
            if (isCheckRank) {
                if (lists[i].Key != list[i].Key) {
                    isChangeRank = true;
                    isCheckRank = false;
                }
            }
        }

        if (null == lists && !RoadPointProcess.Instance.isSingleMode) {
            RacingGameUI.instance.RealTimeRanking(rankList);
        }
        lists = list;

        if (isChangeRank && !RoadPointProcess.Instance.isSingleMode) {
            RacingGameUI.instance.RealTimeRanking(rankList);
        }
    }

    /// <summary>
    /// Puts finished racers first in finish order, since unfinished racers keep Rank 1000. Ties
    /// then go to more laps, a higher node index and a larger signed distance. Example: two
    /// unfinished racers on lap 2 at nodes 5 and 7 sort the node-7 racer first; on the same node, a
    /// distance of 12 beats -3.
    /// </summary>
    private int Comparion(KeyValuePair<int, PlayersCurrentRaceInfo> x, KeyValuePair<int, PlayersCurrentRaceInfo> y) {
        int r = 0;
        r = x.Value.Rank.CompareTo(y.Value.Rank);
        if (r != 0) {
            return r;
        }
        r = x.Value.CircleCount.CompareTo(y.Value.CircleCount);
        if (r != 0) {
            return 0 - r;
        }
        r = x.Value.Pos.CompareTo(y.Value.Pos);
        if (r != 0) {
            return 0 - r;
        }
        r = x.Value.Distance.CompareTo(y.Value.Distance);
        return 0 - r;
    }

    /// <summary>
    /// 处理触发器，更新记录器当前位置信息
    /// </summary>
    private void WrongWayOutput(Transform trans) {
        myLastCheckTransform = trans;
    }
    /// <summary>
    /// Takes the node index from the trigger's name, or from its parent's name when the trigger
    /// name is one character; int.Parse throws if that name is not numeric.
    /// </summary>
    private void UpdatePlayersCurrentRaceInfo(Transform trans, int id) {
        PlayersCurrentRaceInfo rInfo = null;
        if (allPlayersRankDic.TryGetValue(id, out rInfo)) {
            int index = 0;
            if (trans.name.Length == 1) {
                index = int.Parse(trans.parent.name);
            }
            else {
                index = int.Parse(trans.name);
            }
            // This is stored before validation, so distance is measured from the latest trigger
            // touched even when its index is rejected below.
            rInfo.LastTransform = trans;
            // Accepts only steps of one or two nodes forward, plus the wrap from the last node to
            // 0. Example: with LastPos 3, indexes 4 and 5 pass and 2 or 6 are ignored; a new
            // player (LastPos -1) can take only 0 or 1.
            if (index != rInfo.LastPos + 1 && index != rInfo.LastPos + 2) {
                if (!(0 == index && rInfo.LastPos != -1 && rInfo.LastPos == RoadPointProcess.Instance.PointArray.Length - 1))
                    return;
            }

            // Crossing from the last node to 0 completes a lap; reaching allCircleNum laps fixes
            // the finish rank from the shared counter.
            if (rInfo.LastPos == RoadPointProcess.Instance.PointArray.Length - 1 && 0 == index) {
                ++rInfo.CircleCount;
                if (rInfo.CircleCount == RoadPointProcess.Instance.allCircleNum) {
                    rInfo.Rank = ++rank;
                }
            }
            rInfo.Pos = index;
            rInfo.LastPos = index;
        }
    }

    /// <summary>
    /// Gives each player that has a car object a distance from its last trigger node, or from
    /// RoadPointProcess.lastPoint before any node. The distance is negated when the car faces
    /// roughly opposite that node.
    /// </summary>
    private void UpdatePlayersDistanceFromLastCollider() {
        foreach (var player in allPlayersRankDic) {
            GameObject go = null;
            if (null != RacePlayerManager.main.RacePlayers && RacePlayerManager.main.RacePlayers.TryGetValue(player.Key, out go)) {
                //前往终点
                if (null != player.Value.LastTransform) {
                    float value = player.Value.LastTransform.eulerAngles.y - go.transform.eulerAngles.y;
                    // Yaw values lie in [0, 360), so a difference magnitude of 135 to 225 means
                    // roughly opposite headings. Example: node 90 and car 280 give -190, a
                    // negative distance; node 350 and car 50 give 300, which counts as the same
                    // direction.
                    if (Mathf.Abs(value) <= 225 && Mathf.Abs(value) >= 135) {
                        player.Value.Distance = -Vector3.Distance(player.Value.LastTransform.position, go.transform.position);
                    }
                    else {
                        player.Value.Distance = Vector3.Distance(player.Value.LastTransform.position, go.transform.position);
                    }
                }
                //从出发点
                else if (null != RoadPointProcess.Instance && null != RoadPointProcess.Instance.lastPoint) {
                    float value = RoadPointProcess.Instance.lastPoint.transform.eulerAngles.y - go.transform.eulerAngles.y;
                    if (Mathf.Abs(value) <= 225 && Mathf.Abs(value) >= 135) {
                        player.Value.Distance = -Vector3.Distance(RoadPointProcess.Instance.lastPoint.transform.position, go.transform.position);
                    }
                    else {
                        player.Value.Distance = Vector3.Distance(RoadPointProcess.Instance.lastPoint.transform.position, go.transform.position);

                    }
                }
            }
        }
    }
    /// <summary>
    /// 检测玩家行进方向是否错误
    /// </summary>
    private void IsInWrongDirection() {
        // Before any wrong-way trigger event, this falls back to the last road point, but only
        // when that point has no children.
        if (null == myLastCheckTransform && null != RoadPointProcess.Instance && null != RoadPointProcess.Instance.PointArray && RoadPointProcess.Instance.PointArray[RoadPointProcess.Instance.PointArray.Length - 1].childCount == 0) {
            myLastCheckTransform = RoadPointProcess.Instance.PointArray[RoadPointProcess.Instance.PointArray.Length - 1];
        }
        if (null == myLastCheckTransform || null == RacePlayerManager.mySelfCar)
            return;
        float value = myLastCheckTransform.eulerAngles.y - RacePlayerManager.mySelfCar.transform.eulerAngles.y;
        if (Mathf.Abs(value) <= 225 && Mathf.Abs(value) >= 135) {
            RacingGameUI.instance.SetWrongWayWarning(true);
            isWrongWay = true;
        }
        else {
            RacingGameUI.instance.SetWrongWayWarning(false);
            isWrongWay = false;
        }
    }
    private bool isWrongWay;


    #region 自动转向

    private void AutoCorrectDirection() {
        // ischeck stays true while a countdown runs, so only one countdown starts per wrong-way
        // episode.
        if (isWrongWay && !ischeck) {
            StopCoroutine(CorrectDirectionTimeCounter());
            StartCoroutine(CorrectDirectionTimeCounter());
        }
    }

    private bool ischeck;
    private const float CorrectTime = 5;
    /// <summary>
    /// Counts down CorrectTime seconds of real time and updates the tip once per frame. If
    /// isWrongWay clears first, the tip is hidden and no reset happens; otherwise OnReset is
    /// called. Example: after 1.3 s it shows RoundToInt(3.7) = 4 as "04".
    /// </summary>
    private IEnumerator CorrectDirectionTimeCounter() {
        ischeck = true;
        bool isSuspend = true;
        float startTime = Time.realtimeSinceStartup;
        float endTime = Time.realtimeSinceStartup;
        while (endTime - startTime < CorrectTime) {
            endTime = Time.realtimeSinceStartup;
            int num = Mathf.RoundToInt(CorrectTime - (endTime - startTime));
            RacingGameUI.instance.SetAutoResetTips(true, "Automatic Reset in " + num.ToString("d2") + "s");
            if (!isWrongWay) {
                isSuspend = false;
                ischeck = false;
                RacingGameUI.instance.SetAutoResetTips(false, null);
                break;
            }
            yield return wait;
        }
        if (isSuspend) {
            RoadPointProcess.Instance.OnReset();
            RacingGameUI.instance.SetAutoResetTips(false, null);
        }
        ischeck = false;
    }
    #endregion


    //单场玩家进度信息
    public class PlayersCurrentRaceInfo {
        /// <summary>
        /// 1000 marks an unfinished racer and sorts after every real finish rank.
        /// </summary>
        public int Rank = 1000;
        /// <summary>
        /// -1 means no node has been accepted yet.
        /// </summary>
        public int LastPos = -1;
        public int CircleCount;
        public int Pos;
        public Transform LastTransform;
        /// <summary>
        /// Final tie-break in Comparion; it is negative when the car faces roughly opposite
        /// LastTransform.
        /// </summary>
        public float Distance;
        ~PlayersCurrentRaceInfo() {
            LastTransform = null;
        }
    }
}
