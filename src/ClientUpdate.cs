using FenreLin;
using UnityEngine;

/// <summary>
/// Starts the installer of a downloaded new client (a path under the resource write path, or a
/// full path): the host opens the file.
/// </summary>
public static class ClientUpdate
{
    public static void InstallNewClient(Platform platform, string path, bool silent, ClientType clientType, string productName)
    {
        Debug.Log(string.Format("[ClientUpdate.InstallNewClient] {0} {1} {2} {3} silent:{4}", platform, clientType, productName, path, silent));
        Application.OpenURL("file://" + System.IO.Path.Combine(ResourceManager.GetResourceWritePath(), path));
    }
}
