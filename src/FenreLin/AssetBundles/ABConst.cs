namespace FenreLin.AssetBundles
{
    public static class ABConst
    {
        /// <summary>Assets load from asset bundles when set, else from Resources.</summary>
        public static bool isUseAB = false;
    }
}
