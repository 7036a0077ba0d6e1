/*
 * User team kind: NORMAL 0 by default, VIP 1, GM 2.
 */
namespace SocktProtocol
{
    /// <summary>
    /// 用户队伍类型
    /// </summary>
    public enum UserTeamType
    {
        NORMAL = 0,
        VIP = 1,
        GM = 2
    }
}
