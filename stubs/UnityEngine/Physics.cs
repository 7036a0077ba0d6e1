// Engine stand-in: physics results. Nothing is simulated; RaycastHit is an empty hit that code passes around.
namespace UnityEngine
{
    public struct RaycastHit
    {
    }
}
