using CharacterSpace;
using UnityEngine;

namespace ZenretecPlayerSpace
{
    /// <summary>
    /// The body of a player's avatar model, dressed after the player's role attribute.
    /// </summary>
    public class ZenretecBody : MonoBehaviour
    {
        public RoleAttribute attribute;

        /// <summary>Takes the role to show; null keeps the model's own look.</summary>
        public void Initialize(RoleAttribute attribute)
        {
            if (attribute != null)
            {
                this.attribute = attribute;
            }
        }
    }
}
