/*
 * Shows or hides this object's quest trigger while the shared quest target has target type 50012.
 * Start registers the instance in a static list, takes its model ID from the GameObject name, and
 * asks PhpManager whether the current user uses that model; the callback stores the answer.
 * SetData sets the one target that every instance reads in Update.
 */
using UnityEngine;
using System.Collections.Generic;
using SocktProtocol;
using SocktProtocol.WcWorldChunk;

namespace Quest
{
    public class QuestBallonNPCCheck : MonoBehaviour
    {
        public static List<QuestBallonNPCCheck> farmList = new List<QuestBallonNPCCheck>();
        public int modleID;
        public bool isBallonNPC = true;
        public FindBallonNPCTrigger trigger;
        public static int quest_id;
        public static int targetIndex;
        /// <summary>
        /// Set only by OnCheckUseModelOver, so Update does nothing here until the server has
        /// answered.
        /// </summary>
        private bool isMyCityBuilding;
        public static QuestTarget data
        {
            get; private set;
        }

        private void Start()
        {
            farmList.Add(this);
            // Parses the text after the last underscore, so "Npc_17" gives 17. With no underscore
            // the whole name is parsed, and a failed parse leaves modleID at 0.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }

        /// <summary>
        /// Removes this instance from the shared static list; the shared target is cleared once
        /// the last instance is gone.
        /// </summary>
        public void OnDestroy()
        {
            trigger = null;
            if (farmList != null)
            {
                farmList.Remove(this);
            }
            if (farmList == null || farmList.Count == 0)
                data = null;
        }

        public static void SetData(QuestTarget data_, int id = 0, int index = -1)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            // A null target hides every registered trigger at once, because Update skips all work
            // while data is null.
            if (data == null)
            {
                for (int i = 0; i < farmList.Count; i++)
                {
                    if (farmList[i].trigger != null)
                        farmList[i].trigger.gameObject.SetActive(false);
                }
            }
        }

        void Update()
        {
            if (data != null && isMyCityBuilding)
            {

                if (data.target_type == 50012 && isBallonNPC)
                {
                    if (!trigger.gameObject.activeSelf && ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                    {
                        trigger.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                    {
                        trigger.gameObject.SetActive(false);
                    }
                }

            }
        }

        /// <summary>
        /// Only a parsed response with error 200 marks the model as the user's; any other code or
        /// unparsable text clears the flag.
        /// </summary>
        private void OnCheckUseModelOver(string txt)
        {
            UseModel useModelData = Json.DeserializeJson<UseModel>(txt);
            if (useModelData != null && useModelData.error == 200)
            {
                isMyCityBuilding = true;
                return;
            }
            isMyCityBuilding = false;
        }
    }
}
