using CharacterSpace;
using SocktProtocol.WcUserLevel;
using UnityEngine;

namespace ZenretecPlayerSpace
{
    /// <summary>
    /// The body of a player's avatar model, dressed after the player's role attribute.
    /// </summary>
    public class ZenretecBody : MonoBehaviour
    {
        public RoleAttribute attribute;

        /// <summary>The level the body shows.</summary>
        public LevelData_Receive levelData;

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
