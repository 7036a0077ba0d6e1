using System.Diagnostics;
using FenreLin;
using Debug = UnityEngine.Debug;

/// <summary>
/// Starts the installer of a downloaded new client.
/// </summary>
public static class ClientUpdate
{
    public static void InstallNewClient(Platform platform, string path, bool silent, ClientType clientType, string productName)
    {
        Debug.Log(string.Format("[ClientUpdate.InstallNewClient] {0} {1} {2} {3}", platform, clientType, productName, path));
        ProcessStartInfo info = new ProcessStartInfo(path, silent ? "/S" : "");
        info.UseShellExecute = true;
        Process.Start(info);
    }
}
