public enum WcUserProps
{
    /// <summary>
    /// switchProps is 0 and is the default.
    /// </summary>
    switchProps,
    useProps,
    updateEnergy
}
