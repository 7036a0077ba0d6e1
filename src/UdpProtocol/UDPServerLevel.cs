using UnityEngine;
using UnityEngine.AI;

namespace UdpProtocol
{
    /// <summary>
    /// The numbers are not ordered by quality. Excellent is 1 and bad is 3, so never compare them
    /// with greater than or less than.
    /// </summary>
    public enum UDPServerLevel
    {
        /// <summary>
        /// 无法使用
        /// </summary>
        unavailable = 0,//断开连接。0

        /// <summary>
        /// 优秀
        /// </summary>
        excellent = 1,

        /// <summary>
        /// 正常
        /// </summary>
        available = 2,

        /// <summary>
        /// 糟糕
        /// </summary>
        bad = 3,//重连接2-3次，3

    }
}
