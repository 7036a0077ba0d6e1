/// <summary>Whether a quest's flow is on (the vehicle's space check is skipped then).</summary>
public partial class QuestReceiveProcess
{
    public static bool questState = false;
}
