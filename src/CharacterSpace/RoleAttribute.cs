using System;

namespace CharacterSpace
{
    /// <summary>
    /// A player's role data as the web API sends it: id, name, home city, the avatar's styles and
    /// the prop in hand.
    /// </summary>
    [Serializable]
    public class RoleAttribute
    {
        public int id;
        public string nickname;
        public int city_id;
        public int body_style;
        public int hair_style;
        public int eyes_style;
        public int eyebrow_style;
        public int mouth_style;
        public bool isHat;
        public int hat_style;
        public int props_item;

        /// <summary>
        /// The id of the avatar's head picture: it names what the head shows (hat or hair, eyes,
        /// eyebrows, mouth, body), so players who look alike share one picture and a new look gets
        /// a new one.
        /// </summary>
        public string GetHeadIconId()
        {
            string top = isHat ? "hat" + hat_style : "hair" + hair_style;
            return "head_" + top + "_" + eyes_style + "_" + eyebrow_style + "_" + mouth_style + "_" + body_style;
        }
    }
}
