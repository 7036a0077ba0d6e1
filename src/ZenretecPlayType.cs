/// <summary>
/// 玩家互动物件类型
/// </summary>
public enum ZenretecPlayType
{
    /// <summary>
    /// Zero is the value a default-initialised field takes, so NUll stands for no interactive
    /// object.
    /// </summary>
    NUll = 0,
    Carrousel = 1,//旋转木马
    Bench = 2,//长椅
    shafa = 3//沙发
}
