using MessagePack;

namespace SocktProtocol.WcUserLevel
{
    /// <summary>
    /// The player's experience went up (WcUserLevel.userUpdateExp). data: [experience in the
    /// level, experience the level needs, total experience, experience added]; text_id above 0
    /// names the system message that tells the others.
    /// </summary>
    [MessagePackObject(true)]
    public class UpdateExp : Cmd
    {
        public int[] data;
        public int text_id;

        public int GetXP()
        {
            return data[0];
        }

        public int GetUpLevelXP()
        {
            return data[1];
        }

        public int GetXP2()
        {
            return data[2];
        }

        public int GetAddXP()
        {
            return data[3];
        }
    }

    /// <summary>
    /// A user's level (WcUserLevel.userLevelUp, and the level kept for each user). data: [level,
    /// total experience, experience in the level, experience the level needs].
    /// </summary>
    [MessagePackObject(true)]
    public class LevelData_Receive : Cmd
    {
        public int user_id;
        public int[] data;

        public int GetLevel()
        {
            return data[0];
        }

        public int GetXP()
        {
            return data[2];
        }

        public int GetTotalXP()
        {
            return data[3];
        }
    }
}
