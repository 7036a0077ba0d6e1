// Engine stand-in: navigation (UnityEngine.AI). There is no navigation mesh: an agent's path is the
// straight line to its destination, on which the player loop moves it at its speed each frame (after
// Update), until it is within its stopping distance.
using System;
using System.Linq;

namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public bool pathPending { get { return false; } }
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        Vector3 target;

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }

        /// <summary>The length of the straight path left; 0 without a path.</summary>
        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
            {
                return false;
            }
            this.target = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        [Obsolete("Set isStopped to true instead.")]
        public void Stop()
        {
            isStopped = true;
        }

        [Obsolete("Set isStopped to false instead.")]
        public void Resume()
        {
            isStopped = false;
        }

        /// <summary>Moves every active agent one frame along its path.</summary>
        internal static void StepAgents()
        {
            foreach (var agent in GameObject.all.Where(g => g && g.activeInHierarchy).SelectMany(g => g.GetComponents<NavMeshAgent>()).ToList())
            {
                if (agent.enabled && !agent.isStopped && agent.hasPath)
                {
                    agent.Step(Time.deltaTime);
                }
            }
        }

        void Step(float deltaTime)
        {
            Vector3 position = transform.position;
            Vector3 toTarget = target - position;
            float distance = toTarget.magnitude;
            if (distance <= stoppingDistance)
            {
                return;
            }
            Vector3 direction = toTarget / distance;
            transform.position = position + direction * Math.Min(speed * deltaTime, distance - stoppingDistance);
            if (updateRotation && (direction.x != 0f || direction.z != 0f))
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.z));
            }
        }
    }
}
