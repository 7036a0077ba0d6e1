/*
 * Steps 0 to 9, in an order unlike BehaviourState's 547 to 555 range: Think is 3 here but 554
 * there.
 */
namespace WorkBenchAnimation
{
    public enum WorkBenchAnimType
    {
        none,
        WorkBenchStart,
        WorkBenchChangeTool,
        WorkBenchThink,
        WorkBenchWrench,
        WorkBenchWrenchLeft,
        WorkBenchBoltDriver,
        WorkBenchHammerUp,
        WorkBenchHammerFlank,
        WorkBenchFinished,
        
    }
}
