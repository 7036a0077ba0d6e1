using UnityEngine;

namespace ZenretecPickUp
{
    /// <summary>The rewards lying in the world to be picked up: each a child object named after its key.</summary>
    public class PickUpManager : MonoBehaviour
    {
        public static PickUpManager main;

        void Awake()
        {
            main = this;
        }

        void OnDestroy()
        {
            if (main == this)
            {
                main = null;
            }
        }

        /// <summary>Where the reward lies; where the manager is when there is no such reward.</summary>
        public Vector3 GetRewardPosition(string key)
        {
            Transform reward = transform.Find(key);
            return reward == null ? transform.position : reward.position;
        }

        public void DestroyReward(string key)
        {
            Transform reward = transform.Find(key);
            if (reward != null)
            {
                reward.SetParent(null);
                Destroy(reward.gameObject);
            }
        }
    }
}
