public enum TOD_AmbientType
{
    /// <summary>
    /// None is 0, so default(TOD_AmbientType) is None.
    /// </summary>
    None,
    Color,
    Gradient,
    Spherical
}
