namespace HomeGarden
{
    /// <summary>
    /// 图纸锁定状态
    /// </summary>
    public enum BluePrintLockState
    {
        /// <summary>
        /// Disable is zero, so an unset lock state reads as disabled.
        /// </summary>
        Disable = 0,
        Enable = 1,
        complete = 2
    }

    /// <summary>
    /// 家园区域状态
    /// </summary>
    public enum HomeGardenAreaState
    {
        /// <summary>
        /// Disable is zero, so an unset area reads as disabled.
        /// </summary>
        Disable = 0,
        Enable = 1
    }
}
