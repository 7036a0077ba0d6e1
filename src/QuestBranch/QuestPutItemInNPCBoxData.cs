using MessagePack;

namespace QuestBranch
{
    /// <summary>The reply to putting an item in a branch quest NPC's box (WcBranchQuest.saveItemToBox): code 200 when it went in.</summary>
    [MessagePackObject(true)]
    public class QuestPutItemInNPCBoxData : Cmd
    {
        public int code;
    }
}
