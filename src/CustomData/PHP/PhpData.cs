namespace CustomData.PHP
{
    /// <summary>
    /// Marks the namespace of the web API's data, which Zenretec3DControl imports; none of its
    /// types is in this version of the code.
    /// </summary>
    internal static class PhpData
    {
    }
}
