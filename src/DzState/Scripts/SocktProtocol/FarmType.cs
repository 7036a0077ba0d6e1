namespace SocktProtocol.Farm
{
    /// <summary>
    /// 农场类型
    /// </summary>
    public enum FarmType
    {
        /// <summary>
        /// Zero is city, so an unset farm type reads as city.
        /// </summary>
        city = 0,//城市
        indoor = 1//室内
    }
}
