/*
 * Controls the entrances and elevators of one station whose model data is looked up by this
 * object's name. Initialize runs on Start and on every OnEnable. It hides the signs shown earlier,
 * reloads the data, and requests the open directions and the elevator config. Each returned
 * direction is a child name: the child is shown and its BalloonSign is set up. Elevator updates
 * from the socket reach an elevator by its position in elevatorList.
 */
using UnityEngine;
using System.Collections.Generic;
using SocktProtocol.Balloon;
using SocktProtocol.WcWorldChunk;
public class FireBalloonStation : MonoBehaviour {

    public List<BalloonSign> stations = new List<BalloonSign>();
    private SocktProtocol.WcWorldChunk.ModelData data;
    public List<FireBalloonElevator> elevatorList = new List<FireBalloonElevator>();

    void Awake()
    {
        if (SocketManager.HasInstance)
            SocketManager.Instance.RegisterMsgCallBack(BalloonMove.updateElevator, ReceiveUpdateElevator);
    }

    private void Start()
    {
        Initialize();
    }

    /// <summary>
    /// 收到电梯状态更新的消息
    /// </summary>
    private bool ReceiveUpdateElevator(MsgObject msgData)
    {
        FireBalloonElevatorUpdateConfig config = msgData.ReadObject<FireBalloonElevatorUpdateConfig>(true);
        if (config != null)
        {
            if (elevatorList != null)
            {
                // elevator_id counts from 1, so id 3 updates elevatorList[2]; ids below 1, ids
                // past the list end and updates for other stations are ignored.
                if (config.elevator_id - 1 >= 0 && config.station_id == data.id)
                {
                    if (config.elevator_id - 1 < elevatorList.Count)
                    {
                        if (elevatorList[config.elevator_id - 1] != null)
                        {
                            elevatorList[config.elevator_id - 1].UpdateElevatorConfig(config);
                        }
                    }
                }
            }
        }
        // Returns true whether or not an elevator was updated.
        return true;
    }

    void OnEnable()
    {
        Initialize();
    }

    void OnDestroy()
    {
        data = null;
        if (stations != null)
        {
            stations.Clear();
        }
    }

    /// <summary>
    /// 初始化，用于设置所有的入口都隐藏进行
    /// </summary>
    void Initialize()
    {
        // Each sign sits under a direction child, so its parent is hidden to close that entrance
        // before the new directions arrive.
        for (int i = 0; i < stations.Count; i++)
        {
            stations[i].Clear();
            stations[i].transform.parent.gameObject.SetActive(false);
        }
        stations.Clear();

        if (ModelManager.main != null)
        {
            // Without model data, no directions or elevator config are requested.
            data = ModelManager.main.GetModelData(transform.name);
        }
        else
        {
            data = null;
        }

        if (data != null)
        {
            //获取开启方向
            PhpManager.main.GetOpeningSituation(data.id, GetOpeningOver);
        }

        //设置电梯基础配置
        InitElevator();
    }

    /// <summary>
    /// 初始化电梯
    /// </summary>
    void InitElevator()
    {
        if (elevatorList != null)
        {
            if (data != null)
            {
                // Elevators get the station id first; their config is applied later when the
                // request returns.
                for (int i = 0; i < elevatorList.Count; i++)
                {
                    if (elevatorList[i] != null)
                    {
                        elevatorList[i].InitElevator(data.id);
                    }
                }
                PhpManager.main.GetFireBalloonStationElevatorConfig2(data.id, (string txt) =>
                {
                    FirBallonElevatorConfigData config = null;
                    // An empty reply still reaches every elevator, as a null config.
                    if (!string.IsNullOrEmpty(txt))
                    {
                        config = Json.DeserializeJson<FirBallonElevatorConfigData>(txt, false, false);
                    }
                    for (int i = 0; i < elevatorList.Count; i++)
                    {
                        if (elevatorList[i] != null)
                        {
                            elevatorList[i].InitElevatorConfig(config);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// 获取新的开启方向
    /// </summary>
    void GetOpeningOver(string txt)
    {
        // A reply of exactly "409" opens nothing; any other text must parse to a string array.
        if (txt != "409")
        {
            string[] openDir = Json.DeserializeJson<string[]>(txt, false, false);
            if (openDir != null)
            {
                OpenNewDirection(openDir);
            }
        }
    }

    /// <summary>
    /// 开启新的方向
    /// </summary>
    public void OpenNewDirection(string[] openDir)
    {
        for (int i = 0; i < openDir.Length; i++)
        {
            // Each entry is passed to transform.Find, and names with no matching child are
            // skipped.
            Transform direction = SetStation(openDir[i], true);
            if (direction != null)
            {
                BalloonSign station = direction.GetComponentInChildren<BalloonSign>();
                if (station != null)
                {
                    station.Init(data.id, data.city_id);
                    // The Contains check keeps a repeated direction from being listed twice.
                    if (!stations.Contains(station))
                    {
                        stations.Add(station);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 设置入口
    /// </summary>
    /// <param name="dir">方向</param>
    /// <param name="enable">是否显示</param>
    Transform SetStation(string dir, bool enable)
    {
        Transform t = transform.Find(dir);
        if (t != null)
        {
            t.gameObject.SetActive(enable);
        }
        return t;
    }

    /// <summary>
    /// 根据电梯id获取电梯
    /// </summary>
    public FireBalloonElevator GetStationElevatorById(int id)
    {
        if (elevatorList != null)
        {
            for (int i = 0; i < elevatorList.Count; i++)
            {
                // Matches on the elevatorId field, not on list position as the update handler
                // does.
                if (elevatorList[i].elevatorId == id)
                {
                    return elevatorList[i];
                }
            }
        }
        return null;
    }
}
