/*
 * Holds one function's interval setting together with its lower and upper limits.
 */
namespace CustomData.Config
{
    /// <summary>
    /// 更新间隔配置
    /// </summary>
    public struct UpdateIntervalConfig
    {
        public string function;
        public int setValue;
        public int minValue;
        public int maxValue;
    }
}
