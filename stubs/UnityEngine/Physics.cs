// Engine stand-in: physics. Nothing is simulated (no forces, no collision messages): colliders hold
// their values, and the queries (overlap, raycast) answer from the bounds of the colliders on the
// active objects of the scene. A trigger whose bounds meet another collider's sends OnTriggerEnter,
// OnTriggerStay while they meet and OnTriggerExit when they part, to both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    /// <summary>A set of layers. The layer names stand in for the project's tag manager settings.</summary>
    public struct LayerMask
    {
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Chunk", "Zenretec", "MyZenretec", "NPC", "Pirate", "Trigger",
        };

        public int value { get; set; }

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(names, layerName);
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    /// <summary>A collider: a point at its object unless a kind of collider gives it a size.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    [System.Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

    /// <summary>
    /// A capsule, as its bounds; Move moves its object by the motion, through anything but the top
    /// of a solid collider that it comes down onto, where it stands (grounded, collided below).
    /// </summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + center, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f)); }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            float footBefore = bounds.min.y;
            transform.position += motion;
            collisionFlags = CollisionFlags.None;
            foreach (Collider ground in Physics.Colliders(-1))
            {
                Bounds me = bounds, b = ground.bounds;
                if (!ground.isTrigger && ground.gameObject != gameObject && me.min.y < b.max.y && footBefore >= b.max.y - 0.01f
                    && me.center.x >= b.min.x && me.center.x <= b.max.x && me.center.z >= b.min.z && me.center.z <= b.max.z)
                {
                    transform.position += new Vector3(0f, b.max.y - me.min.y, 0f);
                    collisionFlags = CollisionFlags.Below;
                }
            }
            isGrounded = collisionFlags == CollisionFlags.Below;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return collisionFlags;
        }
    }

    /// <summary>A box: its size around its center, at its object (its rotation and scale are not used).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + center, size); }
        }
    }

    /// <summary>A sphere, as its bounds.</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + center, Vector3.one * radius * 2f); }
        }
    }

    /// <summary>A mesh collider: the bounds of its shared mesh at its object.</summary>
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        public override Bounds bounds
        {
            get { return sharedMesh == null ? base.bounds : new Bounds(transform.position + sharedMesh.bounds.center, sharedMesh.bounds.size); }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>Whether a collider's bounds reach into the box, more than touching it (its rotation is not used).</summary>
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers)
        {
            var box = new Bounds(center, halfExtents * 2f);
            return Colliders(layerMask).Any(c => !c.isTrigger && c.bounds.min.x < box.max.x && c.bounds.max.x > box.min.x
                && c.bounds.min.y < box.max.y && c.bounds.max.y > box.min.y && c.bounds.min.z < box.max.z && c.bounds.max.z > box.min.z);
        }

        /// <summary>Whether a collider's bounds (a trigger's too) reach into the sphere.</summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Any(c => DistanceTo(c.bounds, position) <= radius);
        }

        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        /// <summary>Sends the trigger messages for the bounds that meet or part since the last step.</summary>
        internal static void SendTriggers()
        {
            var all = Colliders(-1).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
            {
                foreach (Collider other in all)
                {
                    if (other.gameObject != trigger.gameObject && trigger.bounds.Intersects(other.bounds)) now.Add(new KeyValuePair<Collider, Collider>(trigger, other));
                }
            }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (!Object.IsNull(pair.Key) && !Object.IsNull(pair.Value)) Message(pair, "OnTriggerExit");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message(KeyValuePair<Collider, Collider> pair, string message)
        {
            foreach (var b in pair.Key.GetComponents<MonoBehaviour>()) if (!Object.IsNull(pair.Key) && b.isActiveAndEnabled) PlayerLoop.Send(b, message, pair.Value);
            foreach (var b in pair.Value.GetComponents<MonoBehaviour>()) if (!Object.IsNull(pair.Value) && b.isActiveAndEnabled) PlayerLoop.Send(b, message, pair.Key);
        }

        internal static IEnumerable<Collider> Colliders(int layerMask)
        {
            return GameObject.all
                .Where(g => g && g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider>())
                .Where(c => c.enabled);
        }

        /// <summary>The colliders whose bounds reach into the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c => DistanceTo(c.bounds, position) <= radius).ToArray();
        }

        /// <summary>The nearest collider whose bounds the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders(layerMask))
            {
                float d;
                if (Enter(c.bounds, origin, dir, out d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = origin + dir * d };
                }
            }
            return hitInfo.collider != null;
        }

        static float DistanceTo(Bounds b, Vector3 p)
        {
            Vector3 min = b.center - b.extents, max = b.center + b.extents;
            Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(p, q);
        }

        /// <summary>The slab test: the distance along the ray at which it enters the box (0 inside it).</summary>
        static bool Enter(Bounds b, Vector3 origin, Vector3 dir, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Axis(origin, axis), d = Axis(dir, axis), min = Axis(b.center, axis) - Axis(b.extents, axis), max = Axis(b.center, axis) + Axis(b.extents, axis);
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < min || o > max)
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }
}
