using LitJson;
using UnityEngine;

namespace SocktProtocol.Ski
{
    /// <summary>
    /// 配置类型
    /// </summary>
    public enum SkiConfigType
    {
        /// <summary>
        /// Counting starts at one, so zero matches no config table.
        /// </summary>
        Obstacle = 1, //障碍物表
    }

    /// <summary>
    /// 障碍物类型
    /// </summary>
    public enum SkiObstacleType
    {
        /// <summary>
        /// None is zero, so an unset obstacle type reads as no obstacle.
        /// </summary>
        None = 0,
        Obstacle = 1, //障碍物
        Quagmire = 2, //泥潭
        Snowdrift = 3 //雪堆
    }
}
