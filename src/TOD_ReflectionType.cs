public enum TOD_ReflectionType
{
    /// <summary>
    /// None is 0, so reflections read as None unless they are set.
    /// </summary>
    None,
    Cubemap
}
