using UnityEngine;
using BlockSpace;
using SocktProtocol;
using Avatar3D;
using LitJson;
using CustomDragFunction;
using SocktProtocol.TrivialProtocol;

namespace CharacterSpace
{
    /// <summary>
    /// 玩家种类
    /// </summary>
    public enum ZenretecIdentity
    {
        /// <summary>
        /// Values are explicit; a member's number does not by itself show rank, since SA is 6 while
        /// GM is 1.
        /// </summary>
        NORMAL = 0, // 一般玩家
        GM = 1, // 0级管理员
        T = 2, // 1级管理员
        CKC = 3, //CK 可以查看的时候证书
        COACH = 4, // 教师管理员
        A = 5, // 内测玩家
        SA = 6 // 超级管理员
    }

    /// <summary>
    /// 玩家的父类级别
    /// </summary>
    public enum ZenretecParent
    {
        /// <summary>
        /// No values are given, so Normal is 0 and each following member counts up by one;
        /// reordering changes the numbers.
        /// </summary>
        Normal, // 一般情况下
        Balloon, // 热气球
        Elevator, // 电梯
        Drone // 飞行器
    }


    /// <summary>
    /// Handlers receive one InputData per call.
    /// </summary>
    public delegate void PlayerControl(InputData input);

    /// <summary>
    /// The bool argument is passed through to every handler of this delegate.
    /// </summary>
    public delegate void DigOver(bool cast);
}
