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

        /// <summary>The hand's bone that holds props, the body's middle where body effects go, and the right hand.</summary>
        public Transform prop;
        public Transform Body2;
        public Transform rightHand;

        /// <summary>The eyes' animators, apart from the body's.</summary>
        public Animator[] eyeAnimator = new Animator[0];

        /// <summary>Whether the bag's effect shows (while jumping) and whether the hats are hidden.</summary>
        public bool bagEffectShown;
        public bool hatsHidden;

        /// <summary>The body's animators (not those of the vehicle it rides).</summary>
        public Animator[] anima
        {
            get
            {
                PlayerProps props = GetComponentInParent<PlayerProps>();
                Transform vehicle = props != null ? props.Vehicle : null;
                return System.Array.FindAll(GetComponentsInChildren<Animator>(), a => vehicle == null || !a.transform.IsChildOf(vehicle));
            }
        }

        void Awake()
        {
            // The blank model has no bones: the body's own place stands for them.
            if (prop == null)
                prop = transform;
            if (Body2 == null)
                Body2 = transform;
            if (rightHand == null)
                rightHand = transform;
        }

        public void isShowBagEffect(bool show)
        {
            bagEffectShown = show;
        }

        /// <summary>Hides the hats (in a closed car), or shows them again on foot.</summary>
        public void ShowOrHideHats(bool hide, bool onFoot)
        {
            hatsHidden = hide && !onFoot;
        }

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
