/*
 * Tracks the local car's progress around a loop of checkpoints, counts laps and lap times, and
 * ends the player's race once the lap count passes the configured total. Trigger objects report
 * each hit through SetLastPoint. That method accepts only a forward step of one or two
 * checkpoints, or the wrap from the last checkpoint to the first. In multiplayer, Start registers
 * socket callbacks for race-end and ranking messages. The first finisher's end message starts a
 * countdown to TimeOutAndGameOver, and the ranking message marks the game finished and opens a
 * ranking panel. OnReset puts TestCar back on the last accepted checkpoint.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using KartingRacing;
using RaceSpace;

public class RoadPointProcess : MonoBehaviour
{
    public Transform[] PointArray;
    public Transform lastPoint;
    /// <summary>
    /// The car that OnReset moves; it is static, so it is shared by every instance and cleared by
    /// OnDestroy.
    /// </summary>
    public static Transform TestCar;

    public bool isSingleMode;
    public bool isFinish;
    /// <summary>
    /// Set in Awake; trigger objects call SetLastPoint through it.
    /// </summary>
    public static RoadPointProcess Instance;

    /// <summary>
    /// -1 means no checkpoint has been accepted yet, so the first accepted index must be 0 or 1
    /// (-1+1 or -1+2).
    /// </summary>
    private int lastCarIndex = -1;
    private bool isGetLastPoint;
    /// <summary>
    /// The lap being driven, starting at 1; it grows on each wrap, and the race ends when it
    /// exceeds allCircleNum.
    /// </summary>
    public int circleNum=1;
    /// <summary>
    /// Replaced in Start: it becomes 1 in single mode, or the room's Round in multiplayer after the
    /// two-second wait.
    /// </summary>
    public int allCircleNum=2;

    public LapTimeCounter lapTime = new LapTimeCounter();
    private void Awake()
    {
        Instance = this;

    }

    void OnDestroy()
    {
        lapTime = null;
        Instance = null;
        PointArray = null;
        TestCar = lastPoint = null;
    }

    IEnumerator Start()
    {
        // Defers the setup to the next frame, so the singletons used below are read only after the
        // first frame's Awake and Start calls.
        yield return null;
        if (!isSingleMode)
        {
            SocketManager.Instance.RegisterMsgCallBack(WcRacing.racingEnd, HaveSomeOneGetEndPoint);
            SocketManager.Instance.RegisterMsgCallBack(WcRacing.getRanking, ReceiveRacingRankingData);
        }
        else
        {
            allCircleNum = 1;
            RacingGameUI.instance.UpdateLap(1, 1);
        }
        yield return new WaitForSeconds(2);
        if (!isSingleMode)
        {
            // The multiplayer lap total and lap display are set only here, two seconds after
            // start.
            allCircleNum=KartingRacing.KartingRoomControl.Instance.Round;
            RacingGameUI.instance.UpdateLap(circleNum, allCircleNum);
        }
        for (int i = 0; i < PointArray.Length; i++)
        {
            // "d3" pads each index, so 7 becomes "007", which int.Parse in SetLastPoint reads back
            // as 7.
            PointArray[i].name = i.ToString("d3");
        }
    }
    /// <summary>
    /// Builds the finish tip panel under the RacingUI object when it is found and passes it the
    /// reward data; it returns true even when the data or the prefab is missing.
    /// </summary>
    bool ReceiveRacingRewardData(MsgObject netDataModel)
    {
        SocktProtocol.ReceiveRacingRewardsData data = netDataModel.ReadObject<SocktProtocol.ReceiveRacingRewardsData>();
        if (data != null)
        {
            GameObject gameObj = ResourceManager.Load<GameObject>("Panel/RacingFinishTip");
            if (gameObj != null)
            {
                gameObj = Instantiate(gameObj);

                GameObject racingUI = GameObject.Find("RacingUI");
                if (racingUI != null)
                {
                    gameObj.transform.SetParent(racingUI.transform);
                }

                // SetParent keeps the world position, so the local position and scale are reset
                // after parenting to place the panel in RacingUI.
                gameObj.transform.localPosition = Vector3.zero;
                gameObj.transform.localScale = Vector3.one;
                RacingFinishTip racingFinishPanle = gameObj.GetComponent<RacingFinishTip>();
                if (racingFinishPanle != null)
                {
                    racingFinishPanle.IntiReward(data);
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 收到对战结束，有玩家通过终点点的socket消息
    /// </summary>
    bool HaveSomeOneGetEndPoint(MsgObject obj)
    {
        // Once the ranking message has set IsGameFinished, any later end message is only logged.
        if (!RaceManager.Instance.IsGameFinished)
        {
            SomeOneGetEndPoint data = obj.ReadObject<SomeOneGetEndPoint>();
            if (data != null)
            {
                Debug.Log(data.message + " get the end point and get the ranking:" + data.ranking);
                // Only the first finisher's message ranks players and starts the countdown, whose
                // length is allCircleNum*30 (3 laps give 90).
                if (data.ranking == 1)
                {
                    RaceRankController.main.RankAllPlayers();
                    CarGameStartTime.Instance.MillisecondTimer(allCircleNum*30,TimeOutAndGameOver);
                }
            }
        }
        else
        {
            Debug.LogError("RoadPointProcess->HaveSomeOneGetEndPoint->:First you receive the ranking data, then you receive the game end data ");
        }
        return true;
    }

    //这个方法给了那些没赛完车的人用
    public void TimeOutAndGameOver()
    {
        Debug.LogError("Get the results+++++++++++++++++");
        RaceRankController.main.RankAllPlayers();
        // Check runs before the lap time is sent, here and when finishing in SetLastPoint.
        lapTime.Check();//计算时间记录
        SocketManager.Instance.SendNetworkMessage(lapTime, WcRacing.setBestTime);//发送计时
        TimeOutRequestClass timeOutdata = new TimeOutRequestClass();
        timeOutdata.room_id = KartingRoomControl.Instance.RoomId;
        // Sends the room id with timeOut; the reply is only logged.
        SocketManager.Instance.SendNetworkMessage(timeOutdata, WcRacing.timeOut, obj =>
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~" + obj.Data);
            return true;
        });
       
        
    }
    /// <summary>
    /// 接收本场对战的排名信息
    /// </summary>
    bool ReceiveRacingRankingData(MsgObject netDataModel)
    {
        RacePlayerManager.main.isReady = false;
        // Set first, so that end messages arriving afterwards are ignored by
        // HaveSomeOneGetEndPoint.
        RaceManager.Instance.IsGameFinished = true;
        SocktProtocol.ReceiveRacingRankingData rankingData = netDataModel.ReadObject<SocktProtocol.ReceiveRacingRankingData>();
        // Outside Bumper mode, players are ranked locally and the real-time list is shown when
        // data arrived.
        if (RacePlayerManager.main != null && RacePlayerManager.main.raceMode != RaceSpace.RaceMode.Bumper)
        {
            if (RaceRankController.main != null && RaceRankController.main.isDebug)
            {
                RaceRankController.main.DebugLogRankInfo();
            }
            RaceRankController.main.RankAllPlayers();
            if (rankingData != null)
            {
                RacingGameUI.instance.RealTimeRanking(rankingData.GetRankingList());
            }
        }
        
        CarGameStartTime.Instance.StopFinishTimePlane("CarGameFinishTimePlane");
        EventDispatcher.Instance.DispatchEvent(Quest.QuestBRGameCheckType.startOneGame.ToString(),new Quest.BranckQuestGameCheckData(rankingData, Quest.MiniGameTypeCheck.RaceGame));
        // Panel choice: Bumper mode gets OtherRankingPlane; otherwise more than 6 entries get the
        // big panel, 1 to 6 get the small one, and a null or empty list gets none.
        if (RacePlayerManager.main != null && RacePlayerManager.main.raceMode == RaceSpace.RaceMode.Bumper)
        {
            if (CarGameStartTime.Instance != null)
            {
                CarGameStartTime.Instance.CreateRaceRankingPlane(rankingData, raceRankingPlane.OtherRankingPlane);
            }
        }
        else if (rankingData != null && rankingData.list.Count > 0)
        {
            if (rankingData.list.Count > 6)
            {
                if (CarGameStartTime.Instance != null)
                {
                    CarGameStartTime.Instance.CreateRaceRankingPlane(rankingData, raceRankingPlane.RacingBigRankingPlane);
                }

            }
            else if (rankingData.list.Count < 7)
            {
                if (CarGameStartTime.Instance != null)
                {
                    CarGameStartTime.Instance.CreateRaceRankingPlane(rankingData, raceRankingPlane.RacingSmallRankingPlane);
                }

            }
        }

        return true;
    }
    public void SetLastPoint(Transform trans)
    {
        int _index = 0;

		// A trigger whose name is one character takes its index from its parent's name, so child
		// colliders under "005" count as checkpoint 5.
		if (trans.name.Length == 1)
        {
            _index = int.Parse(trans.parent.name);
        }
        else {
           _index = int.Parse(trans.name);
        }

        // With lastCarIndex 4, only 5 or 6 are accepted. With 20 points and lastCarIndex 19, 0 is
        // also accepted. Any other hit returns without changing state.
        if (_index != (lastCarIndex + 1) && _index != (lastCarIndex + 2))
        {
            if (!(_index == 0 && lastCarIndex != -1 && lastCarIndex == PointArray.Length - 1))
                return;
        }
        // A lap completes only on the wrap from the last index to 0; a jump such as 18 to 0 was
        // already rejected above.
        if (lastCarIndex == PointArray.Length - 1 && _index == 0)
        {
            circleNum++;
            // Lap time uses realtimeSinceStartup; the end becomes the next lap's start, and
            // best_time is replaced only by a smaller value.
            lapTime.lapEndTime=Time.realtimeSinceStartup;
            if (lapTime.best_time>lapTime.GetLapTime())
            {
                lapTime.best_time=lapTime.GetLapTime();
            }
            lapTime.lapStartTime=lapTime.lapEndTime;
            // With allCircleNum 2, the first wrap makes circleNum 2 and updates the UI; the second
            // makes it 3 and finishes.
            if (circleNum > allCircleNum)
            {
                isFinish = true;
                // Finishing disables the player's control and stops ranking. It then sends the
                // best time and the end message, whose reply goes to HaveSomeOneGetEndPoint.
                RacePlayerManager.main.SetPlayerControlState(UserManager.current.ID, false);
                RaceRankController.main.bStart = false;
                GetEndPointClass player = new GetEndPointClass();
                player.user_id = UserManager.current.ID;
                player.room_id = KartingRoomControl.Instance.RoomId;
                lapTime.Check();
                SocketManager.Instance.SendNetworkMessage(lapTime, WcRacing.setBestTime);//发送计时
                SocketManager.Instance.SendNetworkMessage(player, WcRacing.newRacingEnd, HaveSomeOneGetEndPoint);
                EventDispatcher.Instance.DispatchEvent(KartingRacingEventType.GAME_END_AND_FREE_CAMERA, null);

            }
            else {
                
            RacingGameUI.instance.UpdateLap(circleNum,allCircleNum);            
            }
        }

        // Updated for every accepted checkpoint, the finishing one included.
        lastCarIndex = _index;
        lastPoint = trans;
        isGetLastPoint = true;
    }
    public void OnFuelOver()
    {
            // Only the room id is filled in; user_id is left unset.
            GetEndPointClass player = new GetEndPointClass();
            player.room_id = KartingRoomControl.Instance.RoomId;
            SocketManager.Instance.SendNetworkMessage(player, WcRacing.fuelOver);
    }
    public void OnReset()
    {
        // There is nowhere to return to until a checkpoint has been accepted.
        if (!isGetLastPoint)
        {
            return;
        }
        // The car is moved only when it has a CarUserControl whose IsControl is set, or in single
        // mode regardless of that.
        if ((TestCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>() != null && TestCar.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().IsControl) || isSingleMode)
        {
            TestCar.position = lastPoint.position;
            TestCar.transform.rotation = lastPoint.rotation;
        }
    }
    /// <summary>
    /// Draws the checkpoint path in yellow, in array order, with no segment closing the last point
    /// back to the first.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        for (int i = 0; i < PointArray.Length; i++)
        {

            if (i != 0)
            {
                Gizmos.DrawLine(PointArray[i - 1].position, PointArray[i].position);
            }
        }
    }
}
