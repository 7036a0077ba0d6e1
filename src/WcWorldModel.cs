public enum WcWorldModel
{
    /// <summary>
    /// getModel is 0 and is the default.
    /// </summary>
    getModel,
    getLoadModels,
    getBesideModelV2,
    getBesidePrimaryModel,
    checkUserUseModel,
    getPresetModels
}
