public enum WcBillboard
{
    /// <summary>
    /// getVersionInformation is 0 and is the default.
    /// </summary>
    getVersionInformation,
    changeVersionInformationStatus
}
