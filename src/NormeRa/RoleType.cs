/*
 * Role kinds with explicit values 0 to 4, with Zenretec as the default.
 */
namespace NormeRa
{
    public enum RoleType
    {
        Zenretec = 0,
        Pirate = 1,
        MediumBoss = 2,
        BigBoss = 3,
        VBRobot = 4,
    }
}
