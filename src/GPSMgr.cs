using UnityEngine;

/// <summary>
/// Guides the player to what currentInfo looks for: to its targetPos with an arrow made from
/// arrowPrefab that stays at the player turned to the target, or, with only a searchkey, through
/// PointToModel's search for that model. The guide is free again after DisposeGps.
/// </summary>
public class GPSMgr : SingletonBehaviour<GPSMgr>
{
    public GameObject arrowPrefab;

    /// <summary>The search being guided; null when the guide is free.</summary>
    public SearchInfo currentInfo { get; internal set; }

    private GameObject arrow;

    void Update()
    {
        Transform player = MapManager.Reference;
        if (arrow == null || currentInfo == null || player == null)
        {
            return;
        }
        arrow.transform.position = player.position;
        Vector3 direction = currentInfo.targetPos - player.position;
        direction.y = 0f;
        if (direction != Vector3.zero)
        {
            arrow.transform.rotation = Quaternion.LookRotation(direction);
        }
    }

    protected override void OnDestroy()
    {
        DisposeGps();
        base.OnDestroy();
    }

    /// <summary>Ends the guide: the arrow goes and currentInfo is null.</summary>
    public void DisposeGps()
    {
        if (arrow != null)
        {
            Destroy(arrow);
            arrow = null;
        }
        currentInfo = null;
    }

    public bool IsFree()
    {
        return currentInfo == null;
    }

    /// <summary>Starts guiding to currentInfo's building.</summary>
    public void FindBuild()
    {
        if (currentInfo == null)
        {
            return;
        }
        if (currentInfo.targetPos == Vector3.zero && !string.IsNullOrEmpty(currentInfo.searchkey))
        {
            if (PointToModel.main == null || !PointToModel.main.Search(currentInfo.searchkey))
            {
                Debug.LogWarning("[GPSMgr.FindBuild] can't search " + currentInfo.searchkey);
            }
            return;
        }
        if (arrow == null && arrowPrefab != null)
        {
            arrow = Instantiate(arrowPrefab);
        }
        Update();
    }
}
