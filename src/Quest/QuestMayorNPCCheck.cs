/*
 * Shows or hides a mayor NPC quest trigger on a placed model according to a quest target shared by
 * all instances of this class. Start registers the instance, reads the model id from the object's
 * name and asks the server whether the current user uses that model, with OnCheckUseModelOver
 * recording the answer. SetData stores the target; Update then enables the trigger for target type
 * 50013 and disables it for other types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SocktProtocol;

namespace Quest
{
    public class QuestMayorNPCCheck : MonoBehaviour
    {
        public bool isMayorNPC = true;
        public int modleID;
        public FindMayorNPCTrigger trigger;
        public static List<QuestMayorNPCCheck> farmList = new List<QuestMayorNPCCheck>();
        /// <summary>
        /// 任務中
        /// </summary>
        public static int quest_id;
        /// <summary>
        /// 任務目標資料
        /// </summary>
        public static QuestTarget data { get; private set; }
        //當前目標index
        public static int targetIndex;

        //當前安裝模型id是否存在於當前使用模型列表
        bool isMyCityBuilding;

        private void Start()
        {
            farmList.Add(this);
            // The id comes from the text after the last underscore, so "Mayor_21" gives 21;
            // failure leaves 0.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            // Until the reply arrives isMyCityBuilding is false and Update skips this instance.
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }

        public void OnDestroy()
        {
            // The data and list are static, so each instance removes only itself; the data is
            // cleared once the last instance is gone.
            if (farmList != null) farmList.Remove(this);
            trigger = null;
            // The shared target is cleared only after the last instance removes itself.
            if (farmList == null || farmList.Count == 0) data = null;
        }

        /// <summary>
        /// 設定任務內容
        /// </summary>
        public static void SetData(QuestTarget data_, int id = 0, int index = -1)
        {
            // The target ends as data_; passing null hides every registered trigger still
            // assigned.
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果沒有任務
            if (data == null)
            {
                //找所有觸發
                for (int i = 0; i < farmList.Count; i++)
                {
                    //隱藏觸發
                    if (farmList[i].trigger != null) farmList[i].trigger.gameObject.SetActive(false);
                }
            }
        }

        void Update()
        {
            // A missing target or an unconfirmed model leaves the trigger unchanged.
            if (data != null && isMyCityBuilding)
            {
                //接任務
                if (data.target_type == 50013 && isMayorNPC)
                {
                    // Not enabled while the village battle module is running.
                    if (!trigger.gameObject.activeSelf && ZenretecGame.ChildModule != MainGameChildModule.VillageBattle) trigger.gameObject.SetActive(true);
                }
                //關閉
                else
                {
                    // The trigger closes only while QuestReceiveProcess.canCloseTrigger is true.
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy) trigger.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 檢查此模型現在是否有在使用
        /// </summary>
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel useModel = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt);
            // The model counts as in use only for a parsed reply with error 200.
            if (useModel != null && useModel.error == 200)
            {
                isMyCityBuilding = true;
            }
            else
            {
                isMyCityBuilding = false;
            }
        }
    }
}
