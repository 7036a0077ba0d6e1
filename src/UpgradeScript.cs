using LuaFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The update screen, driven from Lua: it asks to update the client version or the resources,
/// then runs VersionManager's update steps (the config, the check of the files, the download)
/// while it shows their progress, and goes to the login when they are done. Its pop views are the
/// five Transforms; the download view's Slider shows the progress.
/// </summary>
public class UpgradeScript : MonoBehaviour
{
    public enum UpdateType
    {
        None,
        Version,
        Resource
    }

    public enum UpdateStep
    {
        None,
        AskUpdateVersion,
        AskUpdateResource,
        DownloadConfig,
        CheckResource,
        DownloadFiles,
        DownloadApp,
        Failed,
        NoNetwork,
        Complete
    }

    public Transform UpgradeAskUpdateVersion;
    public Transform UpgradeAskUpdateResource;
    public Transform UpgradeDownloadFiles;
    public Transform UpgradeFailed;
    public Transform UpgradeNoNetwork;

    public UpdateType updateType;
    public UpdateStep updateStep;

    /// <summary>The bytes the update downloads.</summary>
    public long ResTotalSize;

    private long configDone;
    private long configTotal;
    private int checkedFiles;
    private int filesToCheck;

    private VersionManager Version
    {
        get { return VersionManager.Instance; }
    }

    public void GotoLogin()
    {
        ChangeUpgradeUI(UpdateStep.Complete);
        ShowUpgradeUI(false);
        Version.GotoLogin();
    }

    public void OnClickQuit()
    {
        Version.QuitGame();
    }

    public void ShowPopAskUpdateVersion()
    {
        ShowPopAskUpdateVersion(VersionManager.updateMode);
    }

    /// <summary>Asks to update the client; updateMode is VersionManager's (a must or an offer).</summary>
    public void ShowPopAskUpdateVersion(int updateMode)
    {
        updateType = UpdateType.Version;
        ShowUpgradeUI(true);
        ChangeUpgradeUI(UpdateStep.AskUpdateVersion);
        Version.Log("[UpgradeScript] ask to update the version, mode " + (VersionUpdateMode)updateMode);
    }

    public void ShowPopAskUpdateResource()
    {
        ShowPopAskUpdateResource(VersionManager.resUpdateMode);
    }

    /// <summary>Asks to download the resources (ResTotalSize bytes); resUpdateMode is VersionManager's.</summary>
    public void ShowPopAskUpdateResource(int resUpdateMode)
    {
        updateType = UpdateType.Resource;
        ShowUpgradeUI(true);
        ChangeUpgradeUI(UpdateStep.AskUpdateResource);
        Version.Log("[UpgradeScript] ask to update " + ResTotalSize + " bytes, mode " + (ResUpdateMode)resUpdateMode);
    }

    /// <summary>Updates the resources: the config, the check of the files, then their download.</summary>
    public void StartUpdateResourceTask()
    {
        updateType = UpdateType.Resource;
        StartDownloadConfigFile();
    }

    /// <summary>Updates the client: its config, then the new client, which is installed.</summary>
    public void StartUpdateVersionTask()
    {
        updateType = UpdateType.Version;
        if (!CheckNetwork())
        {
            return;
        }
        ChangeUpgradeUI(UpdateStep.DownloadConfig, 0f);
        Version.DownloadMaxVersionClientConfig((ok, error, length) =>
        {
            if (!ok)
            {
                Fail("the client config: " + error);
                return;
            }
            Version.CheckingMaxVersionClient((found, size) =>
            {
                if (!found)
                {
                    Fail("the client config can't be read");
                    return;
                }
                ResTotalSize = size;
                ChangeUpgradeUI(UpdateStep.DownloadApp, 0f);
                Version.StartDownLoadNewClient(null, (done, msg, len) =>
                {
                    if (!done)
                    {
                        Fail("the client: " + msg);
                    }
                    else if (Version.NeedInstallNewCilent())
                    {
                        Version.StartInstallClient(false);
                    }
                    else
                    {
                        GotoLogin();
                    }
                }, (bytes, total, msg) => ChangeUpgradeUI(UpdateStep.DownloadApp, Fraction(bytes, total > 0 ? total : ResTotalSize)));
            });
        }, OnConfigProgress);
    }

    /// <summary>Downloads the resource config, then checks the files.</summary>
    public void StartDownloadConfigFile()
    {
        if (!CheckNetwork())
        {
            return;
        }
        configDone = 0;
        configTotal = 0;
        ChangeUpgradeUI(UpdateStep.DownloadConfig, 0f);
        Version.DownloadResourceConfig((ok, error, length) =>
        {
            if (ok)
            {
                StartCheckResource();
            }
            else
            {
                Fail("the resource config: " + error);
            }
        }, OnConfigProgress);
    }

    /// <summary>
    /// Checks which files the new resource config changes: none goes to the login; else their size
    /// is ResTotalSize and the download starts, after asking when the network is not Wi-Fi.
    /// </summary>
    public void StartCheckResource()
    {
        checkedFiles = 0;
        filesToCheck = 0;
        ChangeUpgradeUI(UpdateStep.CheckResource, 0f);
        Version.CheckingResourceFiles((ok, size) =>
        {
            if (!ok)
            {
                Fail("the resource files can't be checked");
                return;
            }
            ResTotalSize = size;
            if (size <= 0)
            {
                Version.SaveResourceConfig();
                GotoLogin();
            }
            else if (Util.IsWifi)
            {
                StartDownloadFile();
            }
            else
            {
                ShowPopAskUpdateResource();
            }
        }, (index, count, path) =>
        {
            checkedFiles = index;
            filesToCheck = count;
            ChangeUpgradeUI(UpdateStep.CheckResource, Fraction(index, count));
        });
    }

    /// <summary>Downloads the changed files, then saves the resource config and goes to the login.</summary>
    public void StartDownloadFile()
    {
        if (!CheckNetwork())
        {
            return;
        }
        ChangeUpgradeUI(UpdateStep.DownloadFiles, 0f);
        Version.StartDownLoadFiles((ok, error, length) =>
        {
            Version.SaveDownloadFilesProgress();
            if (!ok)
            {
                Fail("the resource files: " + error);
                return;
            }
            Version.SaveResourceConfig();
            GotoLogin();
        }, (bytes, total, msg) => ChangeUpgradeUI(UpdateStep.DownloadFiles, Fraction(bytes, ResTotalSize)));
    }

    /// <summary>Shows the step's view (the screen too, when the step has one).</summary>
    public void ChangeUpgradeUI(UpdateStep step)
    {
        updateStep = step;
        Transform view = ViewOf(step);
        if (view != null)
        {
            ShowUpgradeUI(true);
        }
        ShowPopView(view);
    }

    /// <summary>Shows the step's view with progress (0 to 1) on its Slider.</summary>
    public void ChangeUpgradeUI(UpdateStep step, float progress)
    {
        ChangeUpgradeUI(step);
        Transform view = ViewOf(step);
        Slider slider = view == null ? null : view.GetComponentInChildren<Slider>();
        if (slider != null)
        {
            slider.value = Mathf.Lerp(slider.minValue, slider.maxValue, Mathf.Clamp01(progress));
        }
    }

    /// <summary>Shows one pop view and hides the others; null hides them all.</summary>
    public void ShowPopView(Transform view)
    {
        foreach (Transform pop in new Transform[] { UpgradeAskUpdateVersion, UpgradeAskUpdateResource, UpgradeDownloadFiles, UpgradeFailed, UpgradeNoNetwork })
        {
            if (pop != null)
            {
                pop.gameObject.SetActive(pop == view);
            }
        }
        if (view != null)
        {
            view.gameObject.SetActive(true);
        }
    }

    public void ShowUpgradeUI(bool show)
    {
        gameObject.SetActive(show);
    }

    /// <summary>Writes the config download's progress, "done/total KB", into text.</summary>
    public void ShowDownloadConfigProgress(Text text)
    {
        if (text != null)
        {
            text.text = (configDone / 1024) + "/" + (configTotal / 1024) + " KB";
        }
    }

    /// <summary>Writes the check's progress, "checked/files", into text.</summary>
    public void ShowCheckResourceProgress(Text text)
    {
        if (text != null)
        {
            text.text = checkedFiles + "/" + filesToCheck;
        }
    }

    private Transform ViewOf(UpdateStep step)
    {
        switch (step)
        {
            case UpdateStep.AskUpdateVersion:
                return UpgradeAskUpdateVersion;
            case UpdateStep.AskUpdateResource:
                return UpgradeAskUpdateResource;
            case UpdateStep.DownloadConfig:
            case UpdateStep.CheckResource:
            case UpdateStep.DownloadFiles:
            case UpdateStep.DownloadApp:
                return UpgradeDownloadFiles;
            case UpdateStep.Failed:
                return UpgradeFailed;
            case UpdateStep.NoNetwork:
                return UpgradeNoNetwork;
            default:
                return null;
        }
    }

    private void OnConfigProgress(long done, long total, string msg)
    {
        configDone = done;
        configTotal = total;
        ChangeUpgradeUI(UpdateStep.DownloadConfig, Fraction(done, total));
    }

    private bool CheckNetwork()
    {
        if (Version.HasNetwork())
        {
            return true;
        }
        ChangeUpgradeUI(UpdateStep.NoNetwork);
        return false;
    }

    private void Fail(string what)
    {
        Debug.LogWarning("[UpgradeScript] " + updateType + " update failed at " + updateStep + ": " + what);
        ChangeUpgradeUI(UpdateStep.Failed);
    }

    private static float Fraction(long done, long total)
    {
        return total <= 0 ? 0f : (float)done / total;
    }
}
