namespace QuestBranch
{
    /// <summary>
    /// A branch quest's report data: for each of its conditions, the cmd its progress goes out with.
    /// </summary>
    public class QuestBranchData
    {
        public int id;
        public QuestBranchTarget[] targets;
    }

    public class QuestBranchTarget
    {
        public string cmd;
        public int item_id;
    }
}
