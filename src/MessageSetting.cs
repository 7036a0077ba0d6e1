using UnityEngine;

/// <summary>
/// Socket通讯相关的配置管理器
/// 
/// 1、发送队列：合并发送包和发送间隔控制（两者结合使用，当超过阈值时直接发送）
/// 2、数据包长度预警
/// 
/// </summary>
[System.Serializable]
public class MessageSetting
{
    [Header("Setting")]
    public float maxInterval = 0.06f;  //合并为1次发送的小区间最大间隔，0.06秒（该参数需要通过测试并结合制作策略）
    /// <summary>
    /// Works with maxInterval: queued messages are sent as one batch, and reaching this count sends
    /// at once.
    /// </summary>
    public int maxLength = 10; //合并为1次发送的小区间最大个数（该参数需要通过测试并结合制作策略）

    [Header("count send/receive")]
    public int sendListCount; // 总发包计数。            
    /// <summary>
    /// Above zero means sends are happening at a rate other than the 3-second one.
    /// </summary>
    public int sendAutoLimit; // 需要自动发包的界限。 大于0 说明有和3S不一样的速度发包情况；
    public float useTime; // 使用时间；
}
