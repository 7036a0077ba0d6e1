/*
 * NPC kinds. anyPirate is -1, so implicit numbering puts Pirate1 at 0 and VBRobot1 at 13.
 */
namespace IxreDex
{
    public enum MobileNPCType
    {
        anyPirate = -1,
        Pirate1,
        Pirate2,
        Pirate3,
        Pirate4,
        Cow,
        Pig,
        Chick,
        Dog,
        Rabbit,
        Chicken,
        Sheep,
        MediumBoss,
        BigBoss,
        VBRobot1
    }
}
