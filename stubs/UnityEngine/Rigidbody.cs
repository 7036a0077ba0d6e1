// Engine stand-in: the Rigidbody. Its forces move it over the fixed steps (the forces of a step,
// gravity when it uses gravity, and its drag change its velocity, which moves its object); nothing
// stops it (no contact response). After each step, its colliders (on its object and below,
// not triggers) whose bounds meet another collider's (not a trigger, not its own) send
// OnCollisionEnter, OnCollisionStay while they meet and OnCollisionExit when they part, to the
// MonoBehaviours of both sides, each with a Collision that tells of the other side.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }

        Vector3 force;

        /// <summary>A force (or an acceleration) acts over the next step; an impulse or a velocity change at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: this.force += force; break;
                case ForceMode.Acceleration: this.force += force * mass; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        /// <summary>One fixed step of every active body, then the collision messages.</summary>
        internal static void Simulate(float step)
        {
            var bodies = GameObject.all.Where(g => g && g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList();
            foreach (Rigidbody body in bodies)
            {
                if (!body.isKinematic)
                {
                    Vector3 acceleration = body.force / body.mass + (body.useGravity ? Physics.gravity : Vector3.zero);
                    body.velocity = (body.velocity + acceleration * step) * Mathf.Clamp01(1f - body.drag * step);
                    body.transform.position += body.velocity * step;
                }
                body.force = Vector3.zero;
            }
            var all = Physics.Colliders(-1).Where(c => !c.isTrigger).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Rigidbody body in bodies)
            {
                foreach (Collider own in body.GetComponentsInChildren<Collider>().Where(c => !c.isTrigger && c.enabled))
                {
                    foreach (Collider other in all)
                    {
                        if (Body(other) != body && own.bounds.Intersects(other.bounds) && !now.Contains(new KeyValuePair<Collider, Collider>(other, own)))
                        {
                            now.Add(new KeyValuePair<Collider, Collider>(own, other));
                        }
                    }
                }
            }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (!Object.IsNull(pair.Key) && !Object.IsNull(pair.Value)) Message(pair, "OnCollisionExit");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static Rigidbody Body(Collider c)
        {
            return c.GetComponentInParent<Rigidbody>();
        }

        static void Message(KeyValuePair<Collider, Collider> pair, string message)
        {
            Send(pair.Key, new Collision(pair.Value), message);
            Send(pair.Value, new Collision(pair.Key), message);
        }

        /// <summary>To the collider's object and, where it differs, its body's object.</summary>
        static void Send(Collider c, Collision collision, string message)
        {
            if (Object.IsNull(c)) return;
            var targets = c.GetComponents<MonoBehaviour>().ToList();
            Rigidbody body = Body(c);
            if (body != null && body.gameObject != c.gameObject) targets.AddRange(body.GetComponents<MonoBehaviour>());
            foreach (var b in targets) if (b.isActiveAndEnabled) PlayerLoop.Send(b, message, collision);
        }
    }

    /// <summary>The other side of a contact: its collider, its body, and its object.</summary>
    public class Collision
    {
        public Collision(Collider other)
        {
            collider = other;
            rigidbody = other.GetComponentInParent<Rigidbody>();
        }

        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
    }
}
