/*
 * Six near-identical MonoBehaviour classes each show or hide a quest trigger object for one kind
 * of scene object, depending on the current quest target. Each instance adds itself to its class's
 * static list in Start. It then parses a numeric id from the part of its GameObject name after the
 * last underscore and gives that id to its trigger. Finally it asks the server through
 * CheckUserUseModel about that id, and the reply sets a per-instance flag. Each class keeps one
 * static QuestTarget, quest id and target index, written by SetData and shared by all of its
 * instances. Every frame, Update compares that target's type with the instance's own kind and
 * activates or hides the trigger; passing null to SetData hides the triggers of every listed
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Quest;
using SocktProtocol;

namespace QuestCheck
{
    /// <summary>
    /// Drives the trigger for the props-NPC touch target; the other five classes repeat this flow
    /// with their own trigger and target type.
    /// </summary>
    public class QuestPropsNPCCheck : MonoBehaviour
    {
        /// <summary>
        /// Overwritten in Start from the GameObject name suffix, so any inspector value is
        /// replaced; TryParse leaves 0 when the suffix is not a number.
        /// </summary>
        public int modleID;
        /// <summary>
        /// Must be assigned before Start runs, because Start and Update dereference it without a
        /// null check.
        /// </summary>
        public FindPropsNPCTigger trigger;
        /// <summary>
        /// When false, a props-NPC target never activates this trigger, and Update's hide branch
        /// applies instead.
        /// </summary>
        public bool isPropsNPC = true;

        /// <summary>
        /// Static, so one target is shared by every instance of this class; only SetData and
        /// OnDestroy write it.
        /// </summary>
        public static QuestTarget data { get; private set; }

        public static int quest_id;//当前完成的任务id
        public static int targetIndex;//当前任务索引
        /// <summary>
        /// Every started instance adds itself here, and SetData walks this list to hide triggers
        /// when the target is cleared.
        /// </summary>
        static public List<QuestPropsNPCCheck> farmList = new List<QuestPropsNPCCheck>();
        /// <summary>
        /// Stays false until the server reply arrives, so Update leaves this instance's trigger
        /// alone before then.
        /// </summary>
        bool isMyCityBuilding;
        private void Start()
        {
            farmList.Add(this);
            // Example: name "Props_12" gives LastIndexOf('_') = 5, so Substring(6) is "12" and
            // modleID becomes 12; a name with no underscore gives index -1, the whole name is
            // parsed, and a non-number yields 0.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1),out modleID);
            // The trigger gets its id here, before the server request, so it has the id even if no
            // reply ever comes.
            trigger.modleID = modleID;
            // The reply is handled by OnCheckUseModelOver, which sets isMyCityBuilding for this
            // instance.
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID,OnCheckUseModelOver);
        }
        /// <summary>
        /// Destroying an instance removes only this one's entry from the shared list; the shared
        /// data is cleared once no instances remain.
        /// </summary>
        public void OnDestroy()
        {
            if (farmList != null)
                farmList.Remove(this);
            if (farmList == null || farmList.Count == 0)
                data = null;
            trigger = null;
        }
        /// <summary>
        /// Replaces the shared target, quest id and target index for all instances of this class;
        /// each instance reacts on its next Update.
        /// </summary>
        public static void SetData(QuestTarget data_, int id = 0, int index = 0)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果设置完成清空了
            if (data == null)
            {
                // Update does nothing while data is null, so without this loop any trigger that
                // was shown would stay active after the target is cleared.
                for (int i = 0; i < farmList.Count; ++i)
                {
                    // Destroyed instances have already left the list; an entry whose trigger is
                    // missing is skipped.
                    if (farmList[i].trigger != null)
                    {
                        farmList[i].trigger.gameObject.SetActive(false);
                    }
                }
            }
        }
        private void Update()
        {
            // Both the shared target and this instance's server check are required; if either is
            // missing, the trigger keeps its current state.
            if (data != null && isMyCityBuilding)
            {
                // Example: a props-NPC target with isPropsNPC true shows the trigger; any other
                // target type, or isPropsNPC false, falls to the hide branch.
                if (data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECIFIED_PROPS_NPC && isPropsNPC)
                {
                    // Testing activeSelf first means SetActive(true) is issued once rather than
                    // every frame.
                    if (!trigger.gameObject.activeSelf)
                    {
                        // Nothing is activated while the child module is VillageBattle.
                        if (ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                            trigger.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Hiding waits for QuestReceiveProcess.canCloseTrigger; when a parent is
                    // inactive, activeInHierarchy is false and no SetActive(false) call is made.
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                        trigger.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// If deserialization yields null or error is not 200, isMyCityBuilding is set to false,
        /// and Update stops touching this trigger.
        /// </summary>
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel model = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt, false, false);
            if (model != null && model.error == 200)
            {
                isMyCityBuilding = true;
            }
            else
            {
                isMyCityBuilding = false;
            }
        }
    }
    /// <summary>
    /// Same flow as QuestPropsNPCCheck, except that one class serves both the puzzle-NPC and
    /// stone-NPC target types.
    /// </summary>
    public class QuestPuzzleNPCCheck : MonoBehaviour
    {
        public int modleID;
        public FindPuzzleNPCTrigger trigger;
        /// <summary>
        /// True makes the puzzle-NPC target activate this trigger; false makes the stone-NPC target
        /// do so instead.
        /// </summary>
        public bool isPuzzleNPC = true;

        /// <summary>
        /// Separate from the other classes' data, because each class declares its own static
        /// members.
        /// </summary>
        public static QuestTarget data { get; private set; }

        public static int quest_id;//当前完成的任务id
        public static int targetIndex;//当前任务索引
        /// <summary>
        /// Holds only instances of this class, so SetData here never touches triggers from the
        /// other classes.
        /// </summary>
        static public List<QuestPuzzleNPCCheck> farmList = new List<QuestPuzzleNPCCheck>();
        bool isMyCityBuilding;
        private void Start()
        {
            farmList.Add(this);
            // Same suffix parsing as QuestPropsNPCCheck; for example, "Puzzle_7" yields 7.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }
        public void OnDestroy()
        {
            // Only this instance's entry leaves the shared list; the data is cleared once none
            // remain.
            if (farmList != null)
                farmList.Remove(this);
            trigger = null;
            if (farmList == null || farmList.Count == 0)
                data = null;
        }
        public static void TestMethod<T>(T value) {}
        public static void SetData(QuestTarget data_, int id = 0, int index = 0)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果设置完成清空了
            if (data == null)
            {
                // Needed because Update ignores a null target and would leave shown triggers
                // active.
                for (int i = 0; i < farmList.Count; ++i)
                {
                    if (farmList[i].trigger != null)
                    {
                        farmList[i].trigger.gameObject.SetActive(false);
                    }
                }
            }
        }
        private void Update()
        {
            // Example: a stone target with isPuzzleNPC false activates the trigger, while a stone
            // target with isPuzzleNPC true goes to the hide branch.
            if (data != null && isMyCityBuilding)
            {
                //打开
                if ((data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECIFIED_PUZZLE_NPC && isPuzzleNPC) ||
                    (data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECIFIED_STONE_NPC && !isPuzzleNPC))
                {
                    // Checking activeSelf avoids repeating SetActive(true) every frame.
                    if (!trigger.gameObject.activeSelf)
                    {
                        if (ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                            trigger.gameObject.SetActive(true);
                    }
                }
                else
                {
                    //关闭
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                        trigger.gameObject.SetActive(false);
                }
            }
        }
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel model = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt, false, false);
            // Only a parsed model with error 200 enables this instance; every other outcome
            // disables it.
            if (model != null && model.error == 200)
            {
                isMyCityBuilding = true;
            }
            else
            {
                isMyCityBuilding = false;
            }
        }
    }
    /// <summary>
    /// Same flow as QuestPropsNPCCheck, keyed to the race-NPC target type.
    /// </summary>
    public class QuestRaceNPCCheck : MonoBehaviour
    {
        public int modleID;
        public FindRceNPCTrigger trigger;
        public bool isRaceNPC = true;

        public static QuestTarget data { get; private set; }

        public static int quest_id;//当前完成的任务id
        public static int targetIndex;//当前任务索引
        static public List<QuestRaceNPCCheck> farmList = new List<QuestRaceNPCCheck>();
        bool isMyCityBuilding;
        private void Start()
        {
            farmList.Add(this);
            // Parses the id from the text after the last underscore; "Race_3" yields 3.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }
        public void OnDestroy()
        {
            trigger = null;
            if (farmList != null)
                farmList.Remove(this);
            // Once the last instance of this class is gone, the shared target is cleared, so later
            // instances see no target until SetData runs again.
            if (farmList == null || farmList.Count == 0)
                data = null;
        }
        public static void SetData(QuestTarget data_, int id = 0, int index = 0)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果设置完成清空了
            if (data == null)
            {
                // Update skips work on a null target, so this loop is what hides the triggers.
                for (int i = 0; i < farmList.Count; ++i)
                {
                    if (farmList[i].trigger != null)
                    {
                        farmList[i].trigger.gameObject.SetActive(false);
                    }
                }
            }
        }
        private void Update()
        {
            if (data != null && isMyCityBuilding)
            {
                // Only the race-NPC target with isRaceNPC true shows the trigger; all other cases
                // may hide it.
                if (data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECIFIED_RACE_NPC && isRaceNPC)
                {
                    if (!trigger.gameObject.activeSelf)
                    {
                        if (ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                            trigger.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Hiding depends on QuestReceiveProcess.canCloseTrigger and on the trigger
                    // being active in the hierarchy.
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                        trigger.gameObject.SetActive(false);
                }
            }
        }
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel model = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt, false, false);
            // A null model or any error other than 200 leaves the trigger unmanaged by Update.
            if (model != null && model.error == 200)
            {
                isMyCityBuilding = true;
            }
            else
            {
                isMyCityBuilding = false;
            }
        }
    }
    /// <summary>
    /// Same flow as QuestPropsNPCCheck, keyed to the seed-store-NPC target type.
    /// </summary>
    public class QuestSeedStroeNPCCheck : MonoBehaviour
    {
        public int modleID;
        public FindSeedStoreNPCTrigger trigger;
        public bool isSeedStroeNPC = true;

        public static QuestTarget data { get; private set; }

        public static int quest_id;//当前完成的任务id
        public static int targetIndex;//当前任务索引
        static public List<QuestSeedStroeNPCCheck> farmList = new List<QuestSeedStroeNPCCheck>();
        bool isMyCityBuilding;
        private void Start()
        {
            farmList.Add(this);
            // A name whose suffix is not numeric leaves modleID at 0, and that 0 is still sent to
            // the trigger and the server.
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }
        public void OnDestroy()
        {
            trigger = null;
            if (farmList != null)
                farmList.Remove(this);
            if (farmList == null || farmList.Count == 0)
                data = null;
        }
        public static void SetData(QuestTarget data_, int id = 0, int index = 0)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果设置完成清空了
            if (data == null)
            {
                // Hides triggers here because Update cannot do so while the target is null.
                for (int i = 0; i < farmList.Count; ++i)
                {
                    if (farmList[i].trigger != null)
                    {
                        farmList[i].trigger.gameObject.SetActive(false);
                    }
                }
            }
        }
        private void Update()
        {
            if (data != null && isMyCityBuilding)
            {
                // Activation needs the seed-store target type and isSeedStroeNPC true, and the
                // child module must not be VillageBattle.
                if (data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECCIED_SEEDSTROE_NPC && isSeedStroeNPC)
                {
                    if (!trigger.gameObject.activeSelf)
                    {
                        if (ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                            trigger.gameObject.SetActive(true);
                    }

                }
                else
                {
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                        trigger.gameObject.SetActive(false);
                }
            }
        }
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel model = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt, false, false);
            // Sets isMyCityBuilding only from a parsed model whose error equals 200.
            if (model != null && model.error == 200)
            {
                isMyCityBuilding = true;
            }
            else
            {
                isMyCityBuilding = false;
            }
        }
    }
    /// <summary>
    /// Same flow as QuestPropsNPCCheck, keyed to the stall target type.
    /// </summary>
    public class QuestStallCheck : MonoBehaviour
    {
        public int modleID;
        public FindStallTrigger trigger;
        public bool isStall = true;
        public static QuestTarget data { get; private set; }

        public static int quest_id;//当前完成的任务id
        public static int targetIndex;//当前任务索引
        static public List<QuestStallCheck> farmList = new List<QuestStallCheck>();
        bool isMyCityBuilding;
        private void Start()
        {
            farmList.Add(this);
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            // The trigger's id is set before this request, so it is available whatever the reply.
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }
        public void OnDestroy()
        {
            trigger = null;
            if (farmList != null)
                farmList.Remove(this);
            if (farmList == null || farmList.Count == 0)
                data = null;
        }
        public static void SetData(QuestTarget data_, int id = 0, int index = 0)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果设置完成清空了
            if (data == null)
            {
                // Hides every listed trigger, because a null target makes Update skip this class
                // entirely.
                for (int i = 0; i < farmList.Count; ++i)
                {
                    if (farmList[i].trigger != null)
                    {
                        farmList[i].trigger.gameObject.SetActive(false);
                    }
                }
            }
        }
        private void Update()
        {
            if (data != null && isMyCityBuilding)
            {
                // Example: a stall target with isStall false goes to the hide branch, so this
                // trigger is hidden once canCloseTrigger allows it.
                if (data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECIFIED_STALL && isStall)
                {
                    if (!trigger.gameObject.activeSelf)
                    {
                        if (ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                            trigger.gameObject.SetActive(true);
                    }

                }
                else
                {
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                        trigger.gameObject.SetActive(false);
                }
            }
        }
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel model = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt, false, false);
            // Any reply other than a parsed model with error 200 turns this instance's Update into
            // a no-op.
            if (model != null && model.error == 200)
            {
                isMyCityBuilding = true;
            }
            else
            {
                isMyCityBuilding = false;
            }
        }
    }
    /// <summary>
    /// Same flow as QuestPropsNPCCheck, keyed to the store-NPC target type.
    /// </summary>
    public class QuestStoreNPCCheck : MonoBehaviour
    {
        public int modleID;
        public FindStoreNPCTigger trigger;
        public bool isStoreNPC = true;

        public static QuestTarget data { get; private set; }

        public static int quest_id;//当前完成的任务id
        public static int targetIndex;//当前任务索引
        static public List<QuestStoreNPCCheck> farmList = new List<QuestStoreNPCCheck>();
        bool isMyCityBuilding;
        private void Start()
        {
            farmList.Add(this);
            int.TryParse(gameObject.name.Substring(gameObject.name.LastIndexOf('_') + 1), out modleID);
            trigger.modleID = modleID;
            // The server reply for this id decides whether Update manages this instance's trigger
            // at all.
            PhpManager.main.CheckUserUseModel(modleID, UserManager.current.ID, OnCheckUseModelOver);
        }
        public void OnDestroy()
        {
            trigger = null;
            if (farmList != null)
                farmList.Remove(this);
            if (farmList == null || farmList.Count == 0)
                data = null;
        }
        public static void SetData(QuestTarget data_, int id = 0, int index = 0)
        {
            data = new QuestTarget();
            quest_id = id;
            data = data_;
            targetIndex = index;
            //如果设置完成清空了
            if (data == null)
            {
                // Needed because a cleared target stops Update from hiding shown triggers.
                for (int i = 0; i < farmList.Count; ++i)
                {
                    if (farmList[i].trigger != null)
                    {
                        farmList[i].trigger.gameObject.SetActive(false);
                    }
                }
            }
        }
        private void Update()
        {
            if (data != null && isMyCityBuilding)
            {
                // Only the store-NPC target with isStoreNPC true activates the trigger.
                if (data.target_type == (int)QuestTargetType.TYPE_TOUCH_SPECIFIED_STORE_NPC && isStoreNPC)
                {
                    if (!trigger.gameObject.activeSelf)
                    {
                        if (ZenretecGame.ChildModule != MainGameChildModule.VillageBattle)
                            trigger.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (QuestReceiveProcess.canCloseTrigger && trigger.gameObject.activeInHierarchy)
                        trigger.gameObject.SetActive(false);
                }
            }
        }
        void OnCheckUseModelOver(string txt)
        {
            SocktProtocol.WcWorldChunk.UseModel model = Json.DeserializeJson<SocktProtocol.WcWorldChunk.UseModel>(txt, false, false);
            // isMyCityBuilding is true only for a parsed model whose error equals 200.
            if (model != null && model.error == 200)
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
