using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Quest;
using QuestCheck;
using SocktProtocol;

/// <summary>
/// Holds static state for the quest being accepted and hands each unmet condition to its check,
/// search point or NPC goal.
/// </summary>
public partial class QuestReceiveProcess : MonoBehaviour
{
    public class QuestID : Cmd
    {
        public int quest_id;
    }

    public static QuestConfigData data = null;
    public static List<QuestConfigData> currentProgressQuestData = new List<QuestConfigData>();
    public static string npcName = "";

    public static int DialogID = 0;
    public static int npc_city_id = 0;
    public static QuestTarget npcTarget = null;
    public static int npc_QuestID = 0;
    public static QuestTarget currenTarget = null;
    public static bool canCloseTrigger = false;

    private static QuestReceiveProcess instance;
    public static QuestReceiveProcess Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on demand on the CentreLayer canvas, so this getter never returns null
                // while that canvas exists.
                instance = UIManager.Instance.GetCanvas<Canvas>("CentreLayer").gameObject.AddComponent<QuestReceiveProcess>();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    private static List<QuestFindItemTigger> findItemList = new List<QuestFindItemTigger>();

    public static bool canAcceptQuest = false;

    private void Awake()
    {
        // Closing the quest panel here keeps it from showing under the accept flow.
        UIManager.Instance.DestroyPlane(PanelEnum.QuestPanel);
        if (data == null)
        {
            // With no quest chosen yet, falls back to config entry 1.
            data = QuestProcess.configData.GetData(1);
        }
    }

    public static void ClearData()
    {
        npcName = "";
        DialogID = 0;
        npc_city_id = 0;
        npcTarget = null;
        npc_QuestID = 0;
        questState = false;
        currenTarget = null;
        currenTargetType = 0;
        NPC_TargetData = null;
        canCloseTrigger = false;
        getnpcName = "";
    }
    /// <summary>
    /// Picks the quest with the given ID only if it is in START status and starts the accept loop;
    /// returns false when config is not loaded or no such quest matches.
    /// </summary>
    public static bool CheckOpen(int nextQuestId = 0)
    {
        if (QuestProcess.configData == null)
        {
            return false;
        }
        for (int i = 0; i < QuestProcess.configData.data.Count; i++)
        {
            var item = QuestProcess.configData.data[i];
            if (null != item.StatusData && item.StatusData.status == QuestStatus.START && item.id == nextQuestId)
            {
                data = item;
                if (Instance != null)
                {
                    OnUI_Receive();
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Static state outlives the component, so it is reset here so that a new instance does not
    /// inherit the old quest, callback or NPC target.
    /// </summary>
    private void OnDestroy()
    {
        getnpcName = "";
        data = null;
        instance = null;
        callback = null;
        npcTarget = null;
        currenTarget = null;
        NPC_TargetData = null;
        if (currentProgressQuestData != null)
        {
            currentProgressQuestData.Clear();
        }
    }

    /// <summary>
    /// Called with the target Image passed as an object; a TweenAlpha fades the sprite in,
    /// otherwise it is shown at full white.
    /// </summary>
    public static void DownloadSuccess(Texture2D texture, object showPostion)
    {
        Image img = showPostion as Image;
        if (img != null && texture != null)
        {
            img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            var tweenalpha = img.GetComponent<TweenAlpha>();
            if (tweenalpha != null)
            {
                tweenalpha.isPlay = true;
            }
            else
            {
                img.color = Color.white;
            }
        }
    }

    /// <summary>
    /// canAcceptQuest is reset before the loop starts so that an earlier reply cannot end the new
    /// loop at once.
    /// </summary>
    static void OnUI_Receive()
    {
        canAcceptQuest = false;
        instance.GetComponent<MonoBehaviour>().StartCoroutine(ReceiveAcceptQuest());
    }

    /// <summary>
    /// Resends acceptQuest every 30 seconds until NetGet_Start sets canAcceptQuest. Both branches
    /// send the same ID, because the else branch runs only when data.id equals the last entry of
    /// questListread.
    /// </summary>
    static IEnumerator ReceiveAcceptQuest()
    {
        while (true)
        {
            if (canAcceptQuest == true)
            {
                break;
            }
            // Throws if questListread is empty.
            if (data.id != QuestProcess.questListread[QuestProcess.questListread.Count - 1].quest_id)
            {
                QuestID mgs = new QuestID();
                mgs.quest_id = data.id;
                SocketManager.Instance.SendNetworkMessage(mgs, WcQuestSystem.acceptQuest, NetGet_Start);
            }
            else
            {
                QuestID mgs = new QuestID();
                mgs.quest_id = QuestProcess.questListread[QuestProcess.questListread.Count - 1].quest_id;
                SocketManager.Instance.SendNetworkMessage(mgs, WcQuestSystem.acceptQuest, NetGet_Start);
            }
            yield return new WaitForSeconds(30);
        }
    }

    public static bool NetGet_Start(MsgObject jsonModel)
    {
        // Set before the ID check, so even a reply for another quest stops the resend loop.
        canAcceptQuest = true;
        var msg = jsonModel.ReadObject<NetGetStartRes>();
        int hadGetID = msg.quest_id;
        if (data.id != hadGetID)
        {
            Debug.Log("server data is erro,please check ");
            return true;
        }
        // Only a reply for the current quest moves it to PROGRESS and sets up its conditions.
        data.StatusData.status = QuestStatus.PROGRESS;
        QuestPropertyProcess.data = data;
        // The property panel opens only when canSelectTask is not 1.
        if (data.canSelectTask != 1)
        {
            QuestPropertyProcess.fromPanel = QuestPropertyProcess.FromPanle.ReceiveQuestPanel;
            UIManager.Instance.LoadPlane(PanelEnum.QuestPropertyPanel, "CentreLayer");
        }
        QuestTipProcess.Instance.UpdateCount();
        ReceiveQuest(data);
        return true;
    }

    /// <summary>
    /// Only conditions whose target_amount is above the current progress at that index get a
    /// handler; finished ones are skipped.
    /// </summary>
    public static void ReceiveQuest(QuestConfigData data)
    {
        if (data.conditions != null)
        {
            for (int index = 0; index < data.conditions.Length; index++)
            {
                if (data.conditions[index].target_amount > data.StatusData.GetConditions(index))
                {
                    if (data.conditions[index].target_type == 50001 ||
                         data.conditions[index].target_type == 50002)
                    {
                        QuestFarmCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50004)
                    {
                        QuestPowerCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50007)
                    {
                        QuestPropsNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50011)
                    {
                        QuestFoodStoreNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50008)
                    {
                        QuestStoreNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50006)
                    {
                        QuestPuzzleNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50009)
                    {
                        CreateFindQuestItemTigger(data, index);
                    }
                    else if (data.conditions[index].target_type == 50005)
                    {
                        QuestBarberCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50010)
                    {
                        QuestRaceNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50014)
                    {
                        QuestSeedStroeNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50013)
                    {
                        QuestMayorNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50016)
                    {
                        QuestExplorerNpcCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50012)
                    {
                        QuestBallonNPCCheck.SetData(data.conditions[index], data.id, index);
                    }
                    else if (data.conditions[index].target_type == 50015)
                    {
                        CreateFindQuestItemTigger(data, index);
                    }
                    else if (data.conditions[index].target_type == 210001)
                    {
                        CreateFindQuestItemTigger(data, index);
                    }
                    else if (data.conditions[index].target_type == 50017)
                    {
                        CreateFindQuestNPCTigger(data, index, data.conditions[index].target_extra);
                    }

                    // 场外自动寻路
                    else if (data.conditions[index].target_type == 50003)
                    {
                        // The guide text is split on ':' and needs at least six parts; parts 2 to
                        // 5 become the goods array for the room prompt.
                        var findTaskData = data.guide.Split(':');
                        if(findTaskData.Length > 5)
                        {
                            PointToModel.QuestModel = true;
                            PointToModel.GoodsStrArray = new string[4] { findTaskData[2], findTaskData[3], findTaskData[4], findTaskData[5] };
                            FindQuestTrigger.data = data.conditions[index];
                            FindQuestTrigger.QuestID = data.id;
                            EventDispatcher.Instance.DispatchEvent(CommonEventType.ENTER_ROOM_TIPS);
                        }
                    }
                    // 与npc对话任务
                    else if (data.conditions[index].target_type == 60001 || data.conditions[index].target_type == 60002 || data.conditions[index].target_type == 60003 || data.conditions[index].target_type == 60004)
                    {
                        // Only one NPC talk goal is kept, so a later 600xx condition in the same
                        // quest overwrites an earlier one.
                        npcName = data.conditions[index].target_npc;
                        npc_city_id = data.conditions[index].target_city;
                        // A city of -1 means the local player's current city.
                        if (npc_city_id == -1)
                        {
                            npc_city_id = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID).Attribute.city_id;
                        }
                        DialogID = data.conditions[index].target_dialog;

                        npc_QuestID = data.id;
                        npcTarget = data.conditions[index];
                        currenTarget = data.conditions[index];
                        currenTargetType = data.conditions[index].target_type;
                        QuestReceiveProcess.NPC_TargetData = data;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The last NPC name a trigger was made for. It stops a repeat call for the same NPC from
    /// adding a second trigger; ClearData and OnDestroy reset it.
    /// </summary>
    static string getnpcName = "";
    /// <summary>
    /// info is "name_x_y_z"; the trigger is parented to the named NPC model and placed at that
    /// local offset.
    /// </summary>
    private static void CreateFindQuestNPCTigger(QuestConfigData data, int index, string info)
    {
        string path = "Models/NPCS/QuestNPC/FindOtherQuestNPCTigger";
        var npcModel = OtherQuestNPC.GetNpcModel(GetNPCName(info));
        if (npcModel != null && getnpcName != GetNPCName(info))
        {
            getnpcName = GetNPCName(info);
            var template = ResourceManager.Load<GameObject>(path, false);
            if (template != null)
            {
                GameObject go = Instantiate(template);
                if (go != null)
                {
                    go.transform.SetParent(npcModel.transform);
                    go.transform.localPosition = GetNPCpositon(info);
                    go.SetActive(true);
                    var findItem = go.GetComponent<FinOtherQuestNPCTigger>();
                    if (findItem != null)
                    {
                        findItem.InitTiggerData(data, index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 创建寻找任务点
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    private static void CreateFindQuestItemTigger(QuestConfigData data, int index)
    {
        string path = "Models/NPCS/QuestNPC/FindQuestItemTigger";
        if (data != null && data.conditions[index] != null)
        {
            // One search point per quest ID: if this quest already has one, even for another
            // condition index, nothing new is made.
            if (getItemDataByID(data.id) != null)
            {
                return;
            }
            // target_extra must hold "id_x_y_z"; with a missing or unreadable coordinate, no point
            // is created.
            if (data.conditions[index].target_extra.Contains("_"))
            {
                var infos = data.conditions[index].target_extra.Split('_');
                if (infos != null)
                {
                    float ositon_x = 0;
                    float ositon_y = 0;
                    float ositon_z = 0;
                    if(infos.Length <= 1 || !float.TryParse(infos[1], out ositon_x))
                    {
                        return;
                    }
                    if (infos.Length <= 2 || !float.TryParse(infos[2], out ositon_y))
                    {
                        return;
                    }
                    if (infos.Length <= 3 || !float.TryParse(infos[3], out ositon_z))
                    {
                        return;
                    }
                    var template = ResourceManager.Load<GameObject>(path, false);
                    if (template != null)
                    {
                        GameObject go = Instantiate(template);
                        if (go != null)
                        {
                            // The trigger has no parent, so localPosition here is a world
                            // position.
                            go.transform.localPosition = new Vector3(ositon_x, ositon_y, ositon_z);
                            go.SetActive(true);
                            var findItem = go.GetComponent<QuestFindItemTigger>();
                            if (findItem != null)
                            {
                                findItem.InitTiggerData(data, index, infos[0]);
                                findItemList.Add(findItem);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取任务点数据
    /// </summary>
    /// <param name="questId"></param>
    /// <returns></returns>
    private static QuestFindItemTigger getItemDataByID(int questId)
    {
        if (findItemList != null)
        {
            for (int i = 0; i < findItemList.Count; i++)
            {
                if (findItemList[i] != null && findItemList[i].questId == questId)
                {
                    return findItemList[i];
                }
            }
        }
        return null;
    }

    private static string GetNPCName(string info)
    {
        if (info.Contains("_"))
        {
            var datas = info.Split('_');
            if (datas != null && datas.Length > 0)
            {
                return datas[0];
            }
        }
        return "";
    }

    /// <summary>
    /// Returns Vector3.zero unless all three coordinates parse.
    /// </summary>
    private static Vector3 GetNPCpositon(string info)
    {
        Vector3 position = new Vector3();
        if (info.Contains("_"))
        {
            var datas = info.Split('_');
            if (datas != null && datas.Length > 0)
            {
                int result = 0;
                // Throws if info has fewer than four '_' parts.
                if (float.TryParse(datas[1], out position.x))
                {
                    result++;
                }
                if (float.TryParse(datas[2], out position.y))
                {
                    result++;
                }
                if (float.TryParse(datas[3], out position.z))
                {
                    result++;
                }
                if (result >= 3)
                {
                    return position;
                }
            }
        }
        return Vector3.zero;
    }

    public static System.Action callback;
    /// <summary>
    /// 任务类型切换，number、type转换
    /// </summary>
    public static int currenTargetType = 0;
    public static QuestConfigData NPC_TargetData = null;
    /// <summary>
    /// Writes the saved condition type back into the NPC target and refreshes npcName from it;
    /// npcTarget must have been set by ReceiveQuest.
    /// </summary>
    public static void ChangeNPCTargetType()
    {
        npcTarget.target_type = currenTargetType;
        npcName = npcTarget.target_npc;
    }
}
