using MessagePack;

namespace SocktProtocol.WcCatchPirates
{
    /// <summary>
    /// One entry of a pirate reward list (GameInstancePirateRewardData.list).
    /// </summary>
    [MessagePackObject(true)]
    public class PirateRewardDate
    {
    }

    /// <summary>
    /// One entry of a caught pirates' reward list (ReceiveCatchPiratesReward.list).
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveCatchPiratesMessage
    {
    }
}
