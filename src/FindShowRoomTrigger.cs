/*
 * Marks the show-room target as reached. On any trigger entry it sends a finish-task request for
 * the pending farm-check target, then clears that target and deactivates this object.
 */
using SocktProtocol;
using Quest;
using UnityEngine;

///查找展厅位置
public class FindShowRoomTrigger : MonoBehaviour
{
    public int modleID;
    void OnTriggerEnter()
    {
        FinishTaskRequest mgs = new FinishTaskRequest();
        // Target fields come from QuestFarmCheck, which ReceiveQuest fills for target types 50001
        // and 50002.
        mgs.target_id = Quest.QuestFarmCheck.data.target_id;
        mgs.user_id = UserManager.current.ID;
        mgs.target_type = QuestFarmCheck.data.target_type;
        mgs.value = modleID;
        mgs.quest_id = QuestFarmCheck.quest_id;
        SocketManager.Instance.SendNetworkMessage(mgs, WcQuestSystem.checkPoint, QuestProcess.ChangeQuestProgress);
        QuestFarmCheck.SetData(null, 0, -1);
        gameObject.SetActive(false);
    }
}
