/*
 * Lock target choices where None is -1, so Enemy takes 0.
 */
namespace FenreLin.VillageBattle
{
    public enum LockTargetType
    {
        None = -1,
        Enemy = 0,//敌人
        Pirate = 1,//怪兽
    }
}
