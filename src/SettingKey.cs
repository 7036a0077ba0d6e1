public enum SettingKey
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. Add new keys at the end, because
    /// inserting one in the middle changes the number of every key after it.
    /// </summary>
    musicVolume,
    SFXVolume,
    shadowType,
    shadowLevel,
    cameraLevel,
    windowModel,
    graphicQuality,
    mapFog,
    showTheUserList,
    disablePingShow,
    cameraFreeMode,
    cameraFollowRotationSpeed,
    cameraRotationSpeed,
    isShowSnow,
    shadowDistance,
    targetFps,
    unfocusedTargetFps,
    myZenretecShadowToggle,
    allZenretecShadowToggle,
    zenretecNameLabel,
    /// <summary>
    /// Keyboard and the keys that follow keep their positions only as long as nothing is inserted
    /// above them.
    /// </summary>
    Keyboard,
    mapCacheSize,
    lodconfig,
    lodquality,
    ResolutionSize,
    DisplayFPSShow,
    ProgressBar,
    SetSSAOIntensity,
    Radar,
    Coordinate
}
