public enum WcZone
{
    /// <summary>
    /// getBluePrintConfig is 0 and is the default.
    /// </summary>
    getBluePrintConfig,
    getZoneArea,
    getBluePrintConfigByZoneId,
    addZone,
    updateBluePrintConfig,
    updateBluePrintStatus,
    updateZoneAreaStatus,
    getBaseBluePrintByIds
}
