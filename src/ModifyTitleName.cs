using UnityEngine;
using System.Runtime.InteropServices;
using System;
using UnityEngine.UI;

public class ModifyTitleName : MonoBehaviour
{
    [DllImport("user32.dll", EntryPoint = "FindWindowA", CharSet = CharSet.Ansi)]
    public static extern int FindWindow(string lpClassName, string lpWindowName);

    [DllImport("user32.dll", EntryPoint = "SetWindowText", CharSet = CharSet.Ansi)]
    public static extern int SetWindowText(int hwnd, string lpString);
    void Awake()
    {
        try
        {
            // Finds the window by its current title, which is the plain product name.
            int dir = FindWindow(null, VersionManager.Instance.productName);
            // Setting the title to "name version.build" means the next search no longer finds that
            // window. The loop ends once no window has the plain name, or when a rename fails.
            while (dir != 0)
            {
                if (SetWindowText(dir, VersionManager.Instance.productName + " " + VersionManager.Instance.currentVersion + "." + VersionManager.Instance.buildNumber) == 0)//设置Unity窗口标题
                    break;
                dir = FindWindow(null, VersionManager.Instance.productName);
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged. An exception here, for example from the user32 calls, does
            // not stop startup.
            Debug.LogError("[ModifyTitleName.Awake]" + ex);
        }
    }
}
