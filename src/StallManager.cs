/*
 * Client-side booth handling: Awake makes this component the static main instance and registers
 * six socket message handlers, and OnDestroy unregisters them. Outgoing requests for booth
 * existence, removal, stock updates, purchases and creation go out through SocketManager. The
 * replies come back to the registered handlers, which add or destroy booth models and refresh
 * either the own-booth panel (ZenretecStall) or the other-booth panel (ZenretecStand), depending
 * on whether the message's user ID is the current user's. Quest timing shares currentNextQuestId:
 * a start time from the PHP service, or a reset, starts countdowns, and CheckQuestTime either
 * reports each quest condition or re-arms a countdown for the seconds left.
 */
using SocktProtocol;
using SocktProtocol.WcVendor;
using UnityEngine;
using FenreLin.Language;
using System.Collections;
using System.Collections.Generic;

public class StallManager : MonoBehaviour {
    /// <summary>
    /// The last StallManager to wake becomes main. Each handler is keyed by a WcVendor message
    /// type, and every handler returns true whatever the payload held.
    /// </summary>
    public static StallManager main; void Awake() {
        main = this;
        SocketManager.Instance.RegisterMsgCallBack(WcVendor.existVendor, ExistVendor);
        SocketManager.Instance.RegisterMsgCallBack(WcVendor.existVendor1, ExistNewVendor);
        SocketManager.Instance.RegisterMsgCallBack(WcVendor.addVendor, AddVendor);
        SocketManager.Instance.RegisterMsgCallBack(WcVendor.removeVendor, RemoveVendor);
        SocketManager.Instance.RegisterMsgCallBack(WcVendor.updateStock1, UpdateStocks);
        SocketManager.Instance.RegisterMsgCallBack(WcVendor.buy, TradeStock);
    }
    void OnDestroy() {
        // The six keys here match the six registered in Awake. Unregistering is skipped when no
        // SocketManager instance exists.
        if (SocketManager.HasInstance) {
            SocketManager.Instance.UnRegisterMessageHandler(WcVendor.existVendor);
            SocketManager.Instance.UnRegisterMessageHandler(WcVendor.existVendor1);
            SocketManager.Instance.UnRegisterMessageHandler(WcVendor.addVendor);
            SocketManager.Instance.UnRegisterMessageHandler(WcVendor.removeVendor);
            SocketManager.Instance.UnRegisterMessageHandler(WcVendor.updateStock1);
            SocketManager.Instance.UnRegisterMessageHandler(WcVendor.buy);
        }
    }

    /// <summary>
    /// Quest ID taken from the latest existVendor1 reply that carried a nonzero quest_id. A reply
    /// with 0 leaves the previous value, and it starts at 0. ExistVendor and ResetQuestStartTime
    /// read it.
    /// </summary>
    int currentNextQuestId;
    #region //=== 相关接口

    /// <summary>
    /// Reply to the existVendor1 query. If a booth exists and the reply names a main quest with a
    /// COORDINATE_VENDOR_ITEM target, that quest's start time is requested. If a booth exists and
    /// no quest ID is given, every current quest of that type is queried. If no booth exists, the
    /// quest ID is stored and the player is told to create one.
    /// </summary>
    private bool ExistNewVendor(MsgObject CmdModel) {
        ExistStall_01 data = CmdModel.ReadObject<ExistStall_01>();
        if (data != null) {
            if (data.exist != 0) {
                if (data.quest_id != 0) {
                    currentNextQuestId = data.quest_id;
                    if (QuestMainManagement.Instance != null) {
                        if (QuestMainManagement.Instance.GetMainQuestDataByID(data.quest_id) != null) {
                            //Is this quest tip task？ 
                            if (QuestMainManagement.Instance.CheckQuestTargetTypeByID(data.quest_id, QuestTargetType.COORDINATE_VENDOR_ITEM)) {
                                QuestCutTimeData cutTimeData = new QuestCutTimeData(UserManager.current.ID, currentNextQuestId);
                                PhpManager.main.SendProtocol(cutTimeData, WcQuest.getQuestStartTime, GetQuestStartTime);
                            }
                        }
                    }
                }
                else {
                    // No quest ID came with the reply, so the current main quests of the vendor
                    // target type are used instead.
                    GetQuestStartTimeData();
                }
            }
            else {
                if (data.quest_id != 0) {
                    currentNextQuestId = data.quest_id;
                }
                PopupEx.ShowTips("You don't have a booth. Need to create from backpack!", PopupTxtColor.white, PopupBgColor.black);
            }
        }
        return true;
    }

    /// <summary>
    /// Sends one getQuestStartTime request per quest in the current list, and each reply lands in
    /// GetQuestStartTime. A null or empty list sends nothing.
    /// </summary>
    void GetQuestStartTimeData() {
        if (QuestMainManagement.Instance != null) {
            List<QuestConfigData> currentList = QuestMainManagement.Instance.GetMainQuestCurrentProcessDataByTargetType(QuestTargetType.COORDINATE_VENDOR_ITEM);
            if (currentList != null) {
                for (int i = 0; i < currentList.Count; i++) {
                    QuestCutTimeData cutTimeData = new QuestCutTimeData(UserManager.current.ID, currentList[i].id);
                    PhpManager.main.SendProtocol(cutTimeData, WcQuest.getQuestStartTime, GetQuestStartTime);
                }
            }
        }
    }

    /// <summary>
    /// Distance from the booth point to each sampled corner along X and Z. The same value is added
    /// to the controller radius to place that point ahead of the character.
    /// </summary>
    public int checkRadius = 2;
    /// <summary>
    /// Placement test that stops at the first failing condition, shows its warning and returns
    /// false. The order is: character exists, not on a vehicle, in the 3D world, dirt height at
    /// four corners, height margin, free space.
    /// </summary>
    public bool CheckCreate() {
        if(CharacterControl.Instance.me==null) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "CANT_DO_THAT"), StringType.warning);
            return false;
        }
        if(CharacterControl.Instance.me.Props.OnVehicle) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_CANNOT_ONVEHICLE"), StringType.warning);
            return false;
        }
        if (RoomManager.main != null && RoomManager.main.In3DWorld == false) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "CANT_DO_THAT"), StringType.warning);
            return false;
        }
        Transform myTra = CharacterControl.main.me.transform;
        CharacterController controller = myTra.GetComponent<CharacterController>();
        // With checkRadius 2 and a controller radius of 0.5, the point lies 2.5 units ahead. Its X
        // and Z are then rounded, so the corners sampled below lie 2 units either side, a 4-by-4
        // square.
        Vector3 createPos = myTra.position + myTra.forward * (checkRadius + controller.radius);
        int posX = Mathf.RoundToInt(createPos.x);
        int posZ = Mathf.RoundToInt(createPos.z);
        int LBH = TerrainVillage.GetDirtHeight(posX - checkRadius, posZ - checkRadius);
        int LTH = TerrainVillage.GetDirtHeight(posX - checkRadius, posZ + checkRadius);
        int RBH = TerrainVillage.GetDirtHeight(posX + checkRadius, posZ - checkRadius);
        int RTH = TerrainVillage.GetDirtHeight(posX + checkRadius, posZ + checkRadius);
        // A height of -1 at any one corner rejects the spot.
        if (LBH == -1 || LTH == -1 || RBH == -1 || RTH == -1) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_ERROR_SPACE"), StringType.warning);
            return false;
        }
        // The point may stand at most 0.6 above each corner's dirt height. With all corners at 10,
        // a y of 10.5 passes and a y of 10.7 fails. Being lower than a corner is not tested here.
        if (createPos.y > LBH + 0.6f || createPos.y > LTH + 0.6f || createPos.y > RBH + 0.6f || createPos.y > RTH + 0.6f) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_CANNOT_HERE"), StringType.warning);
            return false;
        }
        // Every layer except "MyZenretec" counts as an obstacle, so colliders on that layer never
        // block placement.
        int layerMask = ~(1 << LayerMask.NameToLayer("MyZenretec"));
        // The box has half extents of 1, so it is 2 units on each side and turned with the
        // character. Its centre sits 1.2 above the point, so it spans from 0.2 to 2.2 above it.
        if (Physics.CheckBox(createPos + Vector3.up * 1.2f, Vector3.one, myTra.rotation, layerMask)) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_NO_SPACE"), StringType.warning);
            return false;
        }
        return true;
    }

    /// <summary> 查询自己是否存在摊位 </summary>
    public void ExistStall() {
        // The reply arrives as an existVendor message and is handled by ExistVendor.
        Cmd cmd = new Cmd("WcVendor.existVendor");
        SocketManager.Instance.SendNetworkMessage(cmd);
    }

    /// <summary>
    /// A resulting removeVendor message is handled by RemoveVendor.
    /// </summary>
    public void RequestRemoveStall() {
        Cmd cmd = new Cmd("WcVendor.removeVendor");
        SocketManager.Instance.SendNetworkMessage(cmd);
    }

    /// <summary> 请求更新摊位 </summary>
    public void UpdateStocks(string[] stocks, int stallID) {
        // A public overload with the same name as the private handler below. The reply arrives
        // under updateStock1 and is handled by that handler.
        RequestUpdateStallStocks cmd = new RequestUpdateStallStocks(stallID, stocks);
        SocketManager.Instance.SendNetworkMessage(cmd);
    }

    /// <summary>
    /// The result arrives as a buy message and is handled by TradeStock.
    /// </summary>
    public void BuyStock(int sid, int mid, int itemID, int amount, string unique_id) {
        RequestBuy model = new RequestBuy(sid, mid, itemID, amount,unique_id);
        SocketManager.Instance.SendNetworkMessage(model);
    }

    /// <summary>
    /// If no booth exists, a booth is created at once, and a reset of the quest start time is sent
    /// when currentNextQuestId is a vendor quest. If a booth exists, a confirm dialog opens: yes
    /// creates the booth, no does nothing, and no reset is sent on that path.
    /// </summary>
    private bool ExistVendor(MsgObject data) {
        ExistStall model = data.ReadObject<ExistStall>();
        if (model != null) {
            if (CharacterControl.main != null && CharacterControl.main.me != null) {
                Transform myTra = CharacterControl.main.me.transform;
                // The point 1.5 units ahead is fixed when the reply arrives. The dialog's lambda,
                // however, reads myTra.eulerAngles only when yes is pressed, so the booth turns
                // with the character's heading at that moment, plus 180 degrees about the vertical
                // axis.
                Vector3 createPos = myTra.position + myTra.forward * 1.5f;
                if (model.exist == 0) {
                    //判断当前任务是否是摆地摊任务 -如果是在发送摆地摊协议的时候动态修改当前的操作时间
                    if (QuestMainManagement.Instance != null) {
                        if (QuestMainManagement.Instance.GetMainQuestDataByID(currentNextQuestId) != null) {
                            //是否是这个任务提示任务  
                            if (QuestMainManagement.Instance.CheckQuestTargetTypeByID(currentNextQuestId,QuestTargetType.COORDINATE_VENDOR_ITEM)) {
                                QuestCutTimeData cutTimeData = new QuestCutTimeData(UserManager.current.ID, currentNextQuestId);
                                PhpManager.main.SendProtocol(cutTimeData, WcQuest.resetQuestStartTime, ResetQuestStartTime);
                            }
                        }
                    }
                    CreateStall(createPos, myTra.eulerAngles + Vector3.up * 180);
                }
                else {
                    TipsManager.Instance.ShowCommonTips(
                        LanguangeEx.Lang(this, "EXIST_STALL_TITLE"),
                        LanguangeEx.Lang(this, "EXIST_STALL_TXT"),
                        () => { CreateStall(createPos, myTra.eulerAngles + Vector3.up * 180); },
                        () => { },
                        LanguangeEx.Lang(this, "EXIST_STALL_YES"),
                        LanguangeEx.Lang(this, "EXIST_STALL_NO"),
                        true,
                        true
                        );
                }
            }
        }
        return true;
    }

    /// <summary> 获取前置任务的结束时间？ </summary>
    void GetQuestStartTime(string txt) {
        if (txt != null) {
            string[] tempArr = txt.Split('_');
            if (QuestMainManagement.Instance != null) {
                QuestConfigData questConfig = QuestMainManagement.Instance.GetMainQuestDataByID(int.Parse(tempArr[0]));
                if (questConfig != null) {
                    bool isCoordinateNPC = QuestMainManagement.Instance.CheckQuestTargetTypeByID(int.Parse(tempArr[0]), QuestTargetType.COORDINATE_VENDOR_ITEM);
                    if (isCoordinateNPC && questConfig.conditions != null) {
                        for (int i = 0; i < questConfig.conditions.Length; i++) {
                            if (questConfig.conditions[i].target_amount > 0) {
                                double totleTime = questConfig.conditions[i].target_amount;
                                double questEndTime = double.Parse(tempArr[1]) + totleTime;
                                CheckQuestTime(int.Parse(tempArr[0]), questEndTime);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The text is only checked for null. The quest comes from currentNextQuestId, and each
    /// countdown lasts target_amount seconds from now.
    /// </summary>
    void ResetQuestStartTime(string txt) {
        if (txt != null) {
            if (QuestMainManagement.Instance != null) {
                QuestConfigData questConfig = QuestMainManagement.Instance.GetMainQuestDataByID(currentNextQuestId);
                if (questConfig != null) {
                    bool isCoordinateNPC = QuestMainManagement.Instance.CheckQuestTargetTypeByID(currentNextQuestId,
                        QuestTargetType.COORDINATE_VENDOR_ITEM);
                    if (isCoordinateNPC && questConfig.conditions != null) {
                        // A reset times the booth anew: the countdowns of an earlier reset stop.
                        StopAllCoroutines();
                        for (int i = 0; i < questConfig.conditions.Length; i++) {
                            if (questConfig.conditions[i].target_amount > 0) {
                                double totleTime = questConfig.conditions[i].target_amount;
                                // Each qualifying condition starts its own coroutine.
                                StartCoroutine(StallCutDown(currentNextQuestId, totleTime));
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Needs a village at the position. The request carries the user ID and the village ID, and
    /// booth models are added when an addVendor message reaches AddVendor.
    /// </summary>
    void CreateStall(Vector3 pos, Vector3 angles) {
        CustomData.Map.Village village = TerrainVillage.GetVillage(pos.x, pos.y, pos.z);
        if (village == null) {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_ERROR_SPACE"), StringType.warning);
            return;
        }
        RequestCreateStall stall = new RequestCreateStall(pos, angles, UserManager.current.ID, village.id);
        SocketManager.Instance.SendNetworkMessage(stall);
    }

    bool AddVendor(MsgObject data) {
        CreateStall model = data.ReadObject<CreateStall>();
        if (model != null) {
            ModelManager.main.AddModel(model.GetModelData());
        }
        return true;
    }

    /// <summary>
    /// The model is destroyed for every recipient. The remover's own panel (ZenretecStall) is
    /// closed for the current user, and the viewer's panel (ZenretecStand) for anyone else, each
    /// only if open.
    /// </summary>
    bool RemoveVendor(MsgObject data) {
        RemoveStall model = data.ReadObject<RemoveStall>();
        if (model != null) {
            ModelManager.main.DestroyModel(model.model_id);
            if (model.user_id == UserManager.current.ID) {
                if (ZenretecStall.IsOpen) {
                    ZenretecStall.Instance.ClosePanel(model.model_id);
                }
            } else {
                if (ZenretecStand.IsOpen) {
                    ZenretecStand.Instance.ClosePanel(model.model_id);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Routing follows the same user-ID rule as RemoveVendor. When the matching panel is closed,
    /// the update is only logged and is not kept for later.
    /// </summary>
    bool UpdateStocks(MsgObject data) {
        UpdateStallStocks model = data.ReadObject<UpdateStallStocks>();
        if (model != null) {
            if (model.user_id == UserManager.current.ID) {
                if (ZenretecStall.IsOpen) {
                    ZenretecStall.Instance.UpdateStall(model.stock, model.model_id, model.user_id);
                }
                else
                    Debug.Log("<ZenretecStore>: IsOpen=false, UpdateStocks:stock" + model.stock.Length + ",model_id=" + model.model_id + ",user_id=" + model.user_id);
            }
            else {
                if (ZenretecStand.IsOpen) {
                    ZenretecStand.Instance.UpdateStall(model.stock, model.model_id, model.user_id);
                }
                else
                    Debug.Log("<ZenretecStand>: IsOpen=false,   UpdateStocks:stock" + model.stock.Length + ",model_id=" + model.model_id + ",user_id=" + model.user_id);
            }
        }
        return true;
    }

    /// <summary>
    /// The code arrives as a string. On "200" the buyer's stand panel and the seller's stall panel
    /// are refreshed, and only the seller gets a success tip. A message about a trade involving
    /// neither party is only logged.
    /// </summary>
    bool TradeStock(MsgObject data) {
        TradingResult model = data.ReadObject<TradingResult>();
        if (model != null) {
            switch (model.code) {
                case "200": {
                        // Order of the array: slot, item, amount, coins, unique ID.
                        string[] stock = new string[] {
                    model.slot_id+"",
                    model.item_id+"",
                    model.amount+"",
                    model.coins+"",
                    model.unique_id
                }; // 成功就更新库存
                        if (model.buyer_id == UserManager.current.ID) {
                            if (ZenretecStand.IsOpen) {
                                ZenretecStand.Instance.UpdateStall(stock, model.model_id, model.buyer_id, true);
                            }
                        }
                        else if (model.seller_id == UserManager.current.ID) {
                            if (ZenretecStall.IsOpen) {
                                ZenretecStall.Instance.UpdateStall(stock, model.model_id, model.seller_id, true);
                            }
                            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_BUYER_BUY_SUCCESS"), StringType.positive);
                        }
                        else {
                            Debug.Log("<TradeStock>:buyer_id=" + model.buyer_id + ",seller_id=" + model.seller_id);
                        }
                        break;
                    }
                case "401":
                    Debug.Log("<TradeStock>:Error ,You can't buy your own things.");
                    break;
                case "403":
                    PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_BUYER_NOT_ENOUGH_COINS"), StringType.error);
                    Debug.Log("<TradeStock>:Error ,Shortage of gold coins for purchasers");
                    break;
                case "503":
                    PopupEx.ShowTips(this, LanguangeEx.Lang(this, "STALL_SELLER_NOT_ENOUGH_PROPS"), StringType.error);
                    Debug.Log("<TradeStock>:Error ,Insufficient inventory (for example, when someone else just bought the same thing)");
                    break;
                default:
                    Debug.Log("<TradeStock>:Error Code=" + model.code);
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Counts real time since startup, so it is unaffected by the game's time scale, and checks
    /// once at each frame's end. For a totleTime of 300 it ends after about 300 seconds; zero or
    /// less ends at once. It then calls CheckQuestTime with the default end time of 0.
    /// </summary>
    IEnumerator StallCutDown(int quest_id, double totleTime) {
        Debug.LogError("Booth Timing Begins！！");
        float startTime = Time.realtimeSinceStartup;//任务计时 开始时间
        float endTime = Time.realtimeSinceStartup;//任务计时 结束时间
        float timeCount = 0;//任务计时时间
        while (timeCount < totleTime) {
            endTime = Time.realtimeSinceStartup;
            timeCount = endTime - startTime;//计时时间
            yield return new WaitForEndOfFrame();
        }
        CheckQuestTime(quest_id);
    }

    /// <summary>
    /// An end time of 0 or one already passed sends one checkPoint per condition, including
    /// conditions with no positive target_amount, and each reply goes to ChangeMainQuestProgress.
    /// Otherwise a countdown for the remaining seconds is started, which then returns here with end
    /// time 0.
    /// </summary>
    void CheckQuestTime(int quest_id, double questEndTime = 0) {
        double timeNow = TimeTool.DateTimeToUnixTimestamp(System.DateTime.Now);
        if (timeNow >= questEndTime) {
            FinishTaskRequest finishTaskRequest = new FinishTaskRequest();
            if (QuestMainManagement.Instance != null) {
                QuestConfigData questConfig = QuestMainManagement.Instance.GetMainQuestDataByID(quest_id);
                if (questConfig != null) {
                    bool isCoordinateNPC = QuestMainManagement.Instance.CheckQuestTargetTypeByID(quest_id, QuestTargetType.COORDINATE_VENDOR_ITEM);
                    if (isCoordinateNPC && questConfig.conditions != null) {
                        for (int i = 0; i < questConfig.conditions.Length; i++) {
                            finishTaskRequest.target_id = questConfig.conditions[i].target_id;
                            finishTaskRequest.user_id = UserManager.current.ID;
                            finishTaskRequest.target_type = questConfig.conditions[i].target_type;
                            // The reported value is one more than the target, so a target_amount
                            // of 300 sends 301.
                            finishTaskRequest.value = questConfig.conditions[i].target_amount + 1;
                            SocketManager.Instance.SendNetworkMessage(finishTaskRequest, WcQuestSystem.checkPoint, QuestMainManagement.Instance.ChangeMainQuestProgress);
                        }
                    }
                }
            }
        }
        else {
            Debug.Log("The task is in progress.  ！！");
            StartCoroutine(StallCutDown(quest_id, questEndTime - timeNow));
        }
    }
    #endregion
}
