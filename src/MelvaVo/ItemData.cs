namespace MelvaVo
{
    /// <summary>
    /// One item of the item table (Resources "Config/ItemConfig"); the default value is no item.
    /// </summary>
    public struct ItemData
    {
        public string id;
        public string name;

        public bool IsNull
        {
            get { return string.IsNullOrEmpty(id); }
        }
    }
}
