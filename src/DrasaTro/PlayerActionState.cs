/*
 * Movement modes of a player, numbered 0 to 5 in declared order.
 */
namespace DrasaTro
{
    public enum PlayerActionState
    {
        walking,
        running,
        move,
        driving,
        parachute,
        swimming
    }
}
