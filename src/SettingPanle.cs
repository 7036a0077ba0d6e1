public enum SettingPanle
{
    /// <summary>
    /// The values are implicit from 0, so OffsetPanel is the default.
    /// </summary>
    OffsetPanel,
    CityInfoPanel,
    OtherPanle
}
