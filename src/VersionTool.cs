using FenreLin;

/// <summary>
/// Names of the update's config files on the server, and where a resource is kept locally.
/// </summary>
public static class VersionTool
{
    /// <summary>The local path of a server resource path (the same relative path).</summary>
    public static string GetLocaResourcePath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        return path.Replace("\\", "/").TrimStart('/');
    }

    public static string GetClientConfigName(Platform platform, ClientType clientType)
    {
        return string.Format("ClientConfig_{0}_{1}.json", platform, clientType);
    }

    public static string GetResourceConfigName(Platform platform, ClientType clientType)
    {
        return string.Format("ResourceConfig_{0}_{1}.json", platform, clientType);
    }
}
