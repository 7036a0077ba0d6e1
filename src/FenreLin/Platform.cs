/*
 * Identifiers for build channel and operating system. ClientType and ClientTypeFlg hold the same
 * three values, 0 to 2, in the same order, so an integer cast between them keeps dev, test and
 * stable aligned.
 */
namespace FenreLin
{
    /// <summary>
    /// 平台类型
    /// </summary>
    public enum ClientType
    {
        dev = 0,
        test,
        stable
    }


    /// <summary>
    /// 抓包接口用
    /// </summary>
    public enum ClientTypeFlg
    {
        Dev = 0,
        Test = 1,
        Stable = 2
    }

    /// <summary>
    /// 系统类型
    /// </summary>
    public enum Platform
    {
        unknown = 0,
        win = 1,
        and = 2,
        mac = 3,
        ios = 4,
        googlePlay = 5
    }

    /// <summary>
    /// googlePlay is 1 here but 5 in Platform, so an integer cast between these two enums does not
    /// carry it across.
    /// </summary>
    public enum PlatformExtend
    {
        nornal = 0,
        googlePlay = 1
    }
}
