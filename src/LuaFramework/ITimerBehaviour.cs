/*
 * Contract for objects that a timer updates by calling TimerUpdate.
 */
namespace LuaFramework
{
    public interface ITimerBehaviour
    {
        void TimerUpdate();
    }
}
