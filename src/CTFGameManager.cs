using System;
using CTFGameSpace;
using UnityEngine;

/// <summary>
/// The capture-the-flag game; GameID is the room being played, -1 outside a game. On the CTF
/// scene's start, once the item and prop tables are read, it asks the server to start the game
/// (WcUserInstance.CTFGameStart); the reply, the room, starts the players and, outside training,
/// the moves' UDP (CTFUDPManager). Supplies the server drops (WcUserInstance.supplyCreate) become chests;
/// a supply someone ate (WcCTFBuffState.newAddBuff) goes out to the chests (someOneEatSupplyOutput).
/// </summary>
public class CTFGameManager : SingletonBehaviour<CTFGameManager>
{
    public static int GameID = -1;

    public static event Action<CTFCommanderSupply> someOneEatSupplyOutput;

    /// <summary>The training game (scene CTFTrainMode), against the computer's players.</summary>
    public bool isTrainMode;

    public string supplyChestPath = "Models/CTF/SupplyChest";

    void Start()
    {
        if (ZenretecCreate.main != null)
        {
            ZenretecCreate.main.SetCurrentModule();
            isTrainMode = ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.CTFTrainMode;
        }
        SocketManager.Instance.RegisterMsgCallBack(WcUserInstance.CTFGameStart, OnGameStart);
        SocketManager.Instance.RegisterMsgCallBack(WcUserInstance.supplyCreate, OnSupplyCreate);
        SocketManager.Instance.RegisterMsgCallBack(WcCTFBuffState.newAddBuff, OnSupplyEaten);
        // The players take their props from the item and prop tables, so the game starts once they are read.
        ItemManager.main.InitData(() =>
        {
            PropManager.Instance.InitData(() =>
            {
                SocketManager.Instance.SendNetworkMessage(new CTFStart(GameID));
            });
        });
    }

    protected override void OnDestroy()
    {
        if (SocketManager.Instance != null)
        {
            SocketManager.Instance.UnRegisterMessageHandler(WcUserInstance.CTFGameStart);
            SocketManager.Instance.UnRegisterMessageHandler(WcUserInstance.supplyCreate);
            SocketManager.Instance.UnRegisterMessageHandler(WcCTFBuffState.newAddBuff);
        }
        GameID = -1;
        base.OnDestroy();
    }

    bool OnGameStart(MsgObject msg)
    {
        CTFPlayerRoomData room = msg.ReadObject<CTFPlayerRoomData>();
        if (room != null && room.user_info != null)
        {
            GameID = room.room_id;
            CTFUIManager.Instance.roomData = room;
            Debug.Log("[CTFGameManager] game " + GameID + ", team " + room.Faction + ", " + room.user_info.Count + " players");
            CTFPlayerManager.Instance.StartGame(room);
            if (!isTrainMode && GetComponent<CTFUDPManager>() == null)
            {
                gameObject.AddComponent<CTFUDPManager>();
            }
        }
        return true;
    }

    bool OnSupplyCreate(MsgObject msg)
    {
        CTFCommanderSupply supply = msg.ReadObject<CTFCommanderSupply>();
        GameObject model = ResourceManager.Load<GameObject>(supplyChestPath, false);
        if (supply != null && model != null)
        {
            GameObject chest = Instantiate(model);
            chest.name = "Supply" + supply.number;
            if (supply.position != null && supply.position.Count >= 3)
            {
                chest.transform.position = new Vector3(supply.position[0], supply.position[1], supply.position[2]);
            }
            chest.GetComponent<CTFSupplyChest>().InitSupplyChest(supply);
            Debug.Log("[CTFGameManager] supply " + supply.number + " at " + chest.transform.position + " for " + supply.life_time + "s");
        }
        return true;
    }

    bool OnSupplyEaten(MsgObject msg)
    {
        CTFCommanderSupply supply = msg.ReadObject<CTFCommanderSupply>();
        if (supply != null)
        {
            Debug.Log("[CTFGameManager] supply " + supply.number + " eaten");
            if (someOneEatSupplyOutput != null)
            {
                someOneEatSupplyOutput(supply);
            }
        }
        return true;
    }
}
