/*
 * Sets up and runs the race scene. Awake clears the finished flag and subscribes to
 * RaceResetTrigger. The Start coroutine reads the room's map and members and spawns a kart for
 * each member. It hooks up UDP only when the room has a server id, waits startDelay, then starts
 * the lap clock and hands control to the local car. After that, FixedUpdate sends the local car's
 * pose every syncInterval steps and SyncRace applies incoming poses to the other cars. OnDestroy
 * undoes the subscription, destroys the UDP object and clears the statics.
 */
using System.Collections;
using System.Collections.Generic;
using KartingRacing;
using RaceSpace;
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The racers of the race scene: a car for each member of the room (the user's own on layer
/// MyZenretec, the others on Zenretec) at the start points, the race's UDP (the own car's place
/// goes out, the others' places come in), the start after startDelay seconds, and the reset zone's
/// reset of the own car.
/// </summary>
public class RacePlayerManager : MonoBehaviour
{
    public static RacePlayerManager main;
    public static UnityAction<int> userLeaveHandler;
    public static GameObject mySelfCar;

    public bool isReady;
    public RaceMode raceMode = RaceMode.Racing;
    public Dictionary<int, GameObject> RacePlayers = new Dictionary<int, GameObject>();

    public Transform[] startPoints;
    public float startDelay = 3f;
    /// <summary>Every how many fixed steps the own car's place goes out.</summary>
    public int syncInterval = 5;

    private int steps;

    void Awake()
    {
        main = this;
        RaceManager.Instance.IsGameFinished = false;
        RaceResetTrigger.resetOutput += ResetCar;
    }

    IEnumerator Start()
    {
        KartingRoomControl room = KartingRoomControl.Instance;
        MapData map = room.GetMapDataById(room.MapId);
        // With no map data the default RaceMode.Racing stays in force.
        if (map != null)
        {
            raceMode = map.type;
        }
        // An empty member list gets the current user added, so the local car is always spawned and
        // mySelfCar is set.
        if (room.MenberList.Count == 0)
        {
            room.MenberList.Add(new TeamMenberData { user_id = UserManager.current.ID, user_name = UserManager.current.Login_Name });
        }
        for (int i = 0; i < room.MenberList.Count; i++)
        {
            // Start points are reused by index modulo their count. With 3 points, the fourth
            // member (i = 3) starts on point 0, on top of the first car. startPoints must not be
            // empty.
            CreateCar(room.MenberList[i], startPoints[i % startPoints.Length]);
        }
        if (room.ServerId != null)
        {
            // The delegate is assigned before StartConnect, so SyncRace is in place when the
            // connection starts.
            SocketUDP.Instance.syncRaceDelegate = SyncRace;
            SocketUDP.Instance.StartConnect();
        }
        yield return new WaitForSeconds(startDelay);
        Debug.Log("[RacePlayerManager] start: " + room.MenberList.Count + " racers, " + raceMode);
        // The lap clock starts on the same step as the local car gets control, so lap time counts
        // from the release.
        RoadPointProcess.Instance.lapTime.lapStartTime = Time.realtimeSinceStartup;
        isReady = true;
        SetPlayerControlState(UserManager.current.ID, true);
    }

    void CreateCar(TeamMenberData member, Transform startPoint)
    {
        GameObject car = Instantiate(Resources.Load<GameObject>("Models/Karting/Kart"));
        car.name = member.user_id.ToString();
        car.transform.SetParent(transform);
        car.transform.position = startPoint.position;
        car.transform.rotation = startPoint.rotation;
        bool mine = member.user_id == UserManager.current.ID;
        // The layer separates the local car from the others; RacePropsTrigger only reacts to the
        // MyZenretec layer.
        int layer = LayerMask.NameToLayer(mine ? "MyZenretec" : "Zenretec");
        car.layer = layer;
        // Passing true includes inactive children, so parts enabled later carry the right layer
        // too.
        foreach (Transform part in car.GetComponentsInChildren<Transform>(true))
        {
            part.gameObject.layer = layer;
        }
        CarUserControl control = car.GetComponent<CarUserControl>();
        control.UserId = member.user_id;
        control.VehicleId = member.vehicle_id;
        // Only the local car gets the skills controller and becomes mySelfCar and
        // RoadPointProcess.TestCar.
        if (mine)
        {
            car.AddComponent<RaceSkillsController>();
            mySelfCar = car;
            RoadPointProcess.TestCar = car.transform;
        }
        RacePlayers[member.user_id] = car;
    }

    public void SetPlayerControlState(int userId, bool state)
    {
        GameObject car;
        if (RacePlayers.TryGetValue(userId, out car))
        {
            car.GetComponent<CarUserControl>().IsControl = state;
        }
    }

    void FixedUpdate()
    {
        // Because of short-circuiting, steps only advances once the race is ready and the socket
        // exists. syncInterval must be positive. With 5, the pose goes out on every fifth fixed
        // step, which is 10 times a second at a 50 Hz fixed step.
        if (!isReady || mySelfCar == null || !SocketUDP.hasInstance || ++steps % syncInterval != 0)
        {
            return;
        }
        RaceSyncInformation info = new RaceSyncInformation();
        info.position = mySelfCar.transform.position;
        info.eulerAngles = mySelfCar.transform.eulerAngles;
        info.speed = mySelfCar.GetComponent<Rigidbody>().velocity.magnitude;
        // The payload is the 29-byte RaceSyncInformation packet.
        SocketUDP.Instance.SendMsg(UserManager.current.ID, info.getBytes());
    }

    void SyncRace(int userId, int counter, RaceSyncInformation info)
    {
        GameObject car;
        // Echoes of the user's own id and unknown ids are dropped. Remote cars are snapped to the
        // received position and angles.
        if (userId != UserManager.current.ID && RacePlayers.TryGetValue(userId, out car))
        {
            car.transform.position = info.position;
            car.transform.eulerAngles = info.eulerAngles;
        }
    }

    void ResetCar(int userId)
    {
        // Resets raised for other users' cars are ignored here.
        if (userId == UserManager.current.ID)
        {
            Debug.Log("[RacePlayerManager] reset to the last checkpoint");
            RoadPointProcess.Instance.OnReset();
        }
    }

    void OnDestroy()
    {
        // The handler is removed from the static event so a destroyed manager is not called by
        // later resets.
        RaceResetTrigger.resetOutput -= ResetCar;
        if (SocketUDP.hasInstance)
        {
            Destroy(SocketUDP.Instance.gameObject);
        }
        RaceManager.Instance.Dispose();
        main = null;
        mySelfCar = null;
        userLeaveHandler = null;
    }
}
