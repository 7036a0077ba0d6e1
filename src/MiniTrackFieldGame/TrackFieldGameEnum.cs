using UnityEngine;

namespace MiniTrackFieldGame
{
    /// <summary>
    /// 游戏命令
    /// </summary>
    public enum AthleticsCommand
    {
        /// <summary>
        /// no is zero and the rest count up in order, so startReady is 10; insert new commands at
        /// the end to keep the numbers.
        /// </summary>
        no = 0,
        randomStartIdle,//随机出来的阶段
        randomEndIdle,//随机出来的阶段
        idle,//预备阶段预备姿势
        startMove,//开始移动
        stopMove,//停止
        jump,//跳跃阶段
        pao,//泡
        upSpeed,
        cameraAnimOver,//开场相机动画完成
        startReady,//开始预备
        
    }

    /// <summary>
    /// 场景类型
    /// </summary>
    public enum TrackFieldType
    {
        /// <summary>
        /// Counting starts at one, so Hurdles is 2, HightJump 3 and LongJump 4, and zero matches no
        /// member.
        /// </summary>
        Running = 1,//跑步类
        Hurdles,// 跨栏
        HightJump,//跳高类
        LongJump//跳远类
    }


    /// <summary>
    /// 地图类型
    /// </summary>
    public enum TrackFieldMapType
    {
        /// <summary>
        /// non is zero and Running_100 is one; the rest follow, so HightJump_2 is 7.
        /// </summary>
        non=0,
        Running_100=1,//100米跑场景
        Running_400,//400米跑
        Hurdles_110,//110米跨栏
        LongJump_110,//跳台 110 米
        HightJump_1v5,//1.5米
        HightJump_1v8,//1.8米
        HightJump_2,//2米
    }


    /// <summary>
    /// 游戏模式
    /// </summary>
    public enum TrackFieldMode
    {
        /// <summary>
        /// singleMode is zero, so an unset mode reads as single player.
        /// </summary>
        singleMode,//单人模式
        multiPlayerMode//多人模式
    }

}
