using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Collections;
using System;
using CustomData;
using Map = CustomData.Map;
using LuaInterface;
using LuaFramework;
using FenreLin.Language;
using FenreLin.UI;
#if UNITY_IOS
using Lua.Task;
#endif
using UnityEngine.UI;
using CustomData.PHP;

/// <summary>
/// 沃奇的
/// </summary>
public class Zenretec3DControl : MonoBehaviour
{
    private int dissolveSize = 10;
    public int MaxDistance = 200;
    public int DissolveSize { get { return dissolveSize; } set { dissolveSize = value; } }
    public static Zenretec3DControl main;
    public GameObject outDoor, inDoor;
    private bool initialized = false;
    private float lastRequestTime = 0f;
    private const int MAX_REQUEST_COUNT = 5;
    private const float REQUEST_INTERVAL = 2f;
    public static CustomData.Map.WorldPos pos;
    public bool IsOutDoor { get { if (outDoor != null && outDoor.activeInHierarchy) return true; return false; } }
    void Awake()
    {
        main = this;
        ZenretecCreate.main.IsNewCommerMode = false;
        outDoor.SetActive(false);

        if (SocketConnection.Instance)
        {
            SocketConnection.Instance.addConnectionEvent(OnConnectionState);
        }
    }

    public static CustomData.Map.WorldPos CurrentArea
    {
        get
        {

            if (ZenretecCreate.main != null && ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.BattleRoyale)
            {
                if (BattleRoyaleManager.Instance.roomInfo != null)
                    return new CustomData.Map.WorldPos(-10, BattleRoyaleManager.Instance.roomInfo.room_id, -1);
            }

            if (RoomManager.main == null)
                return new CustomData.Map.WorldPos(-1, 0, -1);
            if (RoomManager.main.TYPE == CustomData.Map.MapType.WorldMap)
            {
                if (RoomManager.main.ID == 0)
                {
                    if (MapManager.Reference != null)
                    {
                        return MapManager.GetNearestChunkPos(MapManager.Reference.position, MapManager.areaSize);
                    }
                    else
                    {
                        return new CustomData.Map.WorldPos(-1, 0, -1);
                    }
                }
                else
                {
                    return new CustomData.Map.WorldPos(-1, 0, RoomManager.main != null ? RoomManager.main.ID : -1);
                }
            }
            else
            {
                return new CustomData.Map.WorldPos(-1, 0, RoomManager.main.ID);
            }
        }
    }
    void Update()
    {
        pos = CurrentArea;
    }
    void Start()
    {
        ZenretecCreate.main.SetUILayoutLandscape();
        inDoor.SetActive(false);
        ZenretecCreate.main.SetCurrentModule();

        ZenretecButtonEx.AddMouseEvent(UIManagerLuaEx.GetGameObject(UIManager.Instance, "MainPlane", "BtnBack"), this, UIEventType.mouseClick, BackToLastLayer);
        UpdateConfig();
    }
    void OnConnectionState(SocketStatus status, string errorMsg, Exception ex)
    {
        switch (status)
        {
            case SocketStatus.Disconnected:
            case SocketStatus.ConnectError:
            case SocketStatus.ConnectFail:

                UIManager.Instance.LoadPlane(PanelEnum.ServerReconnectPlane, LayerEnum.CentreLayer, false);
                break;
        }

        switch (status)
        {
            case SocketStatus.Connected:
                UIManager.Instance.DestroyPlane(PanelEnum.ServerReconnectPlane, false);
                Debug.Log("[Zenretec3DControl.OnConnectionState] network reconnect:" + initialized);
                if (!initialized)
                {
                    UpdateConfig();
                }
                break;
        }

    }

    private void UpdateConfig()
    {
        SingletonBehaviour<FenreLin.AppMain.AppView>.Instance.ShowUI(LanguangeEx.Lang(this, "SOCKET_TEST"), false, 0);
        initialized = false;
        var data = new SendCarPartScoresData();
        PhpManager.main.GetGaragePartsModify(data, (string txt) =>
        {
            if (txt != null && txt != "")
            {
                var list = Json.DeserializeJson<List<CarPartModify>>(txt);
                ItemManager.main.InitPartModify(list);
            }
        });
        ItemManager.main.InitData(() =>
        {
            PropManager.Instance.InitData(() =>
            {
                SingletonBehaviour<FenreLin.AppMain.AppView>.Instance.ShowUI(LanguangeEx.Lang(this, "SOCKET_TEST"), false, 0);
                Debug.LogFormat("==> Send join request:{0},new user:{1}", UserManager.current.ID, ZenretecCreate.main.IsNewUserTaskMode);

                if (ZenretecCreate.main.IsNewUserTaskMode)
                {
                    var netData = new SocktProtocol.WcUserPos.JoinRoom(UserManager.current.ID, 15, 1);
                    SocketManager.Instance.SendNetworkMessage(netData, WcUserPos.joinRoom, Join3DWorldResult);
                }
                else
                {
                    var netData = new SocktProtocol.WcUserPos.Join(UserManager.current.ID);
                    netData.cmd = "WcUserPos.join1";
                    SocketManager.Instance.SendNetworkMessage(netData, WcUserPos.join1, Join3DWorldResult);   // Send 後，Server會做回應，在接Server的回應前，都會存在一個暫時的call back funcation暫存，那TD。
                }


                Setting.JoinTo3DScreen();
            }
            );

        });
    }

    void OnDestroy()
    {

        if (SocketConnection.Instance)
        {
            SocketConnection.Instance.removeConnectionEvent(OnConnectionState);
        }

        SocketManager.Instance.SendNetworkMessage(new SocktProtocol.WcUserPos.Leave(UserManager.current.ID));
        main = null;
        outDoor = inDoor = null;
    }

    private void BackToLastLayer(GameObject obj)
    {
        ZenretecCreate.main.BackToLastLayer();
    }

    bool Join3DWorldResult(MsgObject netDatastr)
    {
        Debug.Log("==> Join3DWorld: " + netDatastr);
        ModelManager.ResetInitState(-1);
        if (initialized) return true;
        Debug.Log("==> Join3DWorld: user=" + UserManager.current.ID);
        SocktProtocol.WcUserPos.Joined data = netDatastr.ReadObject<SocktProtocol.WcUserPos.Joined>(true);
        if (data == null)
        {
            data = new SocktProtocol.WcUserPos.Joined();
            data.SetUserPos(Vector3.zero);
        }
        if (data != null)
        {
            Vector3 position = data.GetUserPos();
            Vector3 angles = data.GetUserAngles();
            CameraController.main.SetTarget(position, false);
            CameraController.main.Rotation(angles);
            if (data.room_type == (uint)Map.MapType.WorldMap)
            {
                outDoor.SetActive(true);
                var dtl = new SocktProtocol.WcUserPos.MoveData();
                dtl.user_id = UserManager.current.ID;
                dtl.SetCurrentPosition(position);
                dtl.SetRotation(angles);
                MapManager.main.StartLoadingMap(dtl);
            }
            else
            {
                if (CTFUIManager.hasInstance)
                    CTFUIManager.Instance.ExitCTFWaiting();
                inDoor.SetActive(true);
                if (CTFUIManager.hasInstance)
                    CTFUIManager.Instance.ExitCTFWaiting();
                RoomManager.main.Enter((Map.MapType)data.room_type, data.room_id, data.room_level);
            }
            StartCoroutine(RequestUnreadMessages());
        }
        else
        {
            Debug.LogError("[Join] Server data error!!!");
        }

        initialized = true;
        return true;
    }
    bool Update3DWorld(MsgObject netDatastr)
    {
        Debug.Log("Update3DWorld:" + UserManager.current.ID);
        SocktProtocol.WcUserPos.Joined joined = netDatastr.ReadObject<SocktProtocol.WcUserPos.Joined>(true);
        if (joined != null)
        {
            if (joined.room_type == (int)Map.MapType.WorldMap)
            {
                MapManager.main.UpdateMap(true);
            }
            else
            {
                RoomManager.main.RequestUsersInRoom();
            }
            StartCoroutine(RequestUnreadMessages());
        }
        return true;
    }

    private IEnumerator RequestUnreadMessages()
    {
        yield return new WaitForSeconds(3);
        SocketManager.Instance.SendNetworkMessage(new SocktProtocol.WcWorldSystemMessage.RequestUnreadSpoil());
    }

    public void UpdateMap()
    {
        if (initialized)
        {
            SocketManager.Instance.SendNetworkMessage(new SocktProtocol.WcUserPos.Join(UserManager.current.ID), WcUserPos.join1, Update3DWorld);
        }
    }

    public void Zenretec3DPause(bool ispause)
    {
        OnApplicationPause(ispause);
    }

    private void SettingForPlayVideo(string key)
    {
        string platform = LanguangeEx.Lang(LanguageManager.Instance, PanelEnum.SettingPlane, "VideoUsedType");
        Debug.Log("------------------------------- platform ：" + platform);
        if (!string.IsNullOrEmpty(platform) && platform != "-1")
        {
            string luaData = LanguangeEx.Lang(LanguageManager.Instance, PanelEnum.SettingPlane, key);
            Debug.Log("------------------------------- setting ：" + luaData);
            if (platform == "0")
            {
                Util.DoLuaString(luaData);
            }
            else if (platform == "1" && ZenretecKeyBoard.CHROME_BOOK)
            {
                Util.DoLuaString(luaData);
            }
        }
    }



    private void OnApplicationPause(bool ispause)
    {
        
        if (ispause)
        {
            if (initialized)
            {
                Debug.Log("------------------------------- pause!");
                SettingForPlayVideo("VideoPuasePatch");
                if (MobileNPCManager.main != null)
                    MobileNPCManager.main.Clear();
                if (CharacterManager.main != null)
                    CharacterManager.main.Clear(false);
                if (MapManager.main != null)
                    MapManager.main.IsPause = true;
                SocketManager.Instance.SendNetworkMessageIgnoreLongin(new SocktProtocol.WcUserPos.Leave(UserManager.current.ID), true);
            }
        }
        else
        {
            Debug.Log("------------------------------- false pause!");
            SettingForPlayVideo("VideoResetPatch");
            if (MapManager.main != null)
                MapManager.main.IsPause = false;
            UpdateMap();
        }
    }
}
