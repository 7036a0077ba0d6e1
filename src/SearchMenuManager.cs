using UnityEngine;

/// <summary>The search menu: the place or building the player is shown the way to, which GPSMgr guides to.</summary>
public class SearchMenuManager : Singleton<SearchMenuManager>
{
    public SearchInfo currentInfo;

    public void ShowSearchTips(SearchInfo info)
    {
        currentInfo = info;
        Debug.Log("[SearchMenuManager] the way to " + (info.searchkey ?? info.targetPos.ToString()) + ": " + info.showName);
        GPSMgr.Instance.DisposeGps();
        GPSMgr.Instance.currentInfo = info;
        GPSMgr.Instance.FindBuild();
    }
}
