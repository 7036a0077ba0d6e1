using MessagePack;
using UnityEngine;

/// <summary>
/// The type values follow the list below; 1 to 6 are not listed here.
/// </summary>
[MessagePackObject(true)]
public class ResponseInGameClass :Cmd
{
    /// <summary>
    /// 发送者id
    /// </summary>
    public int sender_id;
    /// <summary>
    /// 表情类型 
    /// 可能会做调整 这个类型的意思 </br>
    /// 方向类 </br>
    /// 7. good ； </br> 
    /// 8. bad ； </br> 
    /// 9. hi ； </br> 
    /// 10. go away ；</br> 
    /// 11. back to the line </br>
    /// 动画类 </br>
    /// 12. pole vault ；赌输 </br>
    /// 13. celebrate 赌赢 </br>
    /// 14. sit and spine </br>
    /// 15. exercise 胜利  </br>
    /// 16. get upset 撞线的
    /// </summary>
    public int type;
}
