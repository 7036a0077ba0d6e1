namespace FenreLin
{
    /// <summary>The distribution channel this build is published on.</summary>
    public static class Channel
    {
        public static string GetChannel = "official";
    }
}
