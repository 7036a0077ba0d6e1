public enum VBEventType
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. BeLocked is the default.
    /// </summary>
    BeLocked,
    UnLock,
    GameStart,
    GameEnter,
    GameEnd,
    SWITCH_WEAPONS,
    VillageCheckPropAmount,
    Activate_OpenChest_btn,
    CloseTreasurePlane,
    PickupItem,
    UpdateCityWarState,
    GameDowncountTime,
    UpdateVillageData,
    SomeOneLeave,
    BeAttacked,
    /// <summary>
    /// The HP update members share their USEREVENT_ prefix with UserEventType, but they are
    /// separate values of a different enum type.
    /// </summary>
    USEREVENT_UPDATE_HP,
    USEREVENT_UPDATE_HP_Other,
    UpdateNearestCity,
    SetChestOpenSlider,
    change_mark_effect,
    OpenChestStep,
    reconnect,
    ChestReturnData,
    CheckBattleSpawnPoint,
    GetChestBoxNumber,
    UpdateCurrentVillageBattleState,
    SetCurrentVillageStateBtn
}
