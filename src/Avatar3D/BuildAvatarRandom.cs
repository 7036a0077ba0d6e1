using CharacterSpace;
using UnityEngine;
using ZenretecPlayerSpace;

namespace Avatar3D
{
    public partial class BuildAvatar
    {
        /// <summary>The styles a random look is picked from, 1 to this number for each part.</summary>
        public static int randomStyleCount = 3;

        /// <summary>
        /// Gives the avatar under target (its ZenretecBody) a random look; with initBody the body
        /// style is picked too, else it stays 1.
        /// </summary>
        public void RandomAvatar(Transform target, bool initBody)
        {
            ZenretecBody body = target.GetComponentInChildren<ZenretecBody>();
            if (body == null)
            {
                return;
            }
            RoleAttribute attribute = new RoleAttribute();
            attribute.body_style = initBody ? Random.Range(1, randomStyleCount + 1) : 1;
            attribute.hair_style = Random.Range(1, randomStyleCount + 1);
            attribute.eyes_style = Random.Range(1, randomStyleCount + 1);
            attribute.eyebrow_style = Random.Range(1, randomStyleCount + 1);
            attribute.mouth_style = Random.Range(1, randomStyleCount + 1);
            body.Initialize(attribute);
        }
    }
}
