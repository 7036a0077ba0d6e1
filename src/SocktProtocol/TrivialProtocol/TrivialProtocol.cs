/*
 * Enums for challenges: their state, from no (0) to playing (3), and their type, with vs as 0.
 */
namespace SocktProtocol.TrivialProtocol
{
    /// <summary>
    /// 挑战状态
    /// </summary>
    public enum TrivialChallengeState
    {
        no = 0,
        nomal = 1,
        joined = 2,
        playing = 3
    }

    /// <summary>
    /// 挑战类型
    /// </summary>
    public enum TrivialChallengeType
    {
        vs = 0,
        melee = 1,
        single = 2,
        team = 3
    }
}
