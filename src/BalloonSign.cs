using UnityEngine;

/// <summary>The sign at an open entrance of a balloon station: which station and city it is.</summary>
public class BalloonSign : MonoBehaviour
{
    public int stationId;
    public int cityId;

    public void Init(int stationId, int cityId)
    {
        this.stationId = stationId;
        this.cityId = cityId;
        Debug.Log("[BalloonSign] station " + stationId + " of city " + cityId + " open at " + transform.parent.name);
    }

    public void Clear()
    {
        stationId = 0;
        cityId = 0;
    }
}
