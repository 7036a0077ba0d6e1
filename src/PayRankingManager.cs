/// <summary>The ranking of the players' donations to the buildings: a change of a building makes it read again when next shown.</summary>
public class PayRankingManager : SingletonBehaviour<PayRankingManager>
{
    public bool NeedUpdate { get; private set; }

    public void UpdateBuilding()
    {
        NeedUpdate = true;
    }
}
