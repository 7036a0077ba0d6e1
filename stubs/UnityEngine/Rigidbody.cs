// Stands in for Unity's rigid body: a component that marks an object as moved by physics.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }
}
