/*
 * AI behaviour states numbered 0 (No) to 6 (Freeze) in declared order.
 */
namespace NormeRa
{
    public enum NpcAIType
    {
        No,
        Alert,
        CloseTo,
        Attack,
        /// <summary>
        /// 偷东西
        /// </summary>
        Plunder,
        Escape,
        Freeze,
    }
}
