/*
 * Keeps this object's quest trigger in step with a shared quest target of type 50005. Start
 * registers the instance in a static list, reads its model ID from the GameObject name and asks
 * the server through PhpManager whether the current user uses it. SetData publishes the target to
 * all instances, and each Update opens or closes the trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using SocktProtocol;
using SocktProtocol.WcWorldChunk;

namespace Quest
{
    public class QuestBarberCheck : MonoBehaviour
    {
        /// <summary>
        /// Shared with SetData so that a null target can hide every instance's trigger in one pass.
        /// </summary>
        public static List<QuestBarberCheck> farmList = new List<QuestBarberCheck>();
        public int modleID;
        public bool isBarberShop = true;
        public FindBarberShopTigger trigger;
        public static int quest_id;
        public static int targetIndex;
        public static bool canCloseTrigger = false;
        private bool isMyCityBuilding;
        public static QuestTarget data
        {
            get; private set;
        }

        private void Start()
        {
            farmList.Add(this);
            // Takes the digits after the last underscore, so "Shop_5" yields 5. A failed parse
            // sets modleID to 0.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }

        /// <summary>
        /// Removes this barber instance from the list; the static target is reset once the last
        /// instance is gone.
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

                if (data.target_type == 50005 && isBarberShop)
                {
                    // Checking activeSelf means SetActive runs only on a change, and the trigger
                    // is never opened during VillageBattle.
                    if (!trigger.gameObject.activeSelf && ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                    {
                        trigger.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Closing waits for QuestReceiveProcess.canCloseTrigger, so a different target
                    // type alone does not hide an open trigger.
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                    {
                        trigger.gameObject.SetActive(false);
                    }
                }

            }
        }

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
