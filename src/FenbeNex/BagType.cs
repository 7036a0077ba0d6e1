namespace FenbeNex
{
    /// <summary>
    /// 背包类型
    /// </summary>
    public enum BagType
    {
        /// <summary>
        /// normal opens buy and sell together.
        /// </summary>
        normal = 0, //一般情况全部打开 1 buy 2 sell 
        buy = 1,
        sell = 2,
        juice = 3,
    }
}
