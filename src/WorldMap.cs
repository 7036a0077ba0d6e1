using UnityEngine;

/// <summary>The world map over the whole screen, which the minimap's bar opens and Tab closes.</summary>
public class WorldMap : SingletonBehaviour<WorldMap>
{
    public bool IsFullScreen;
    public bool IsSizeChanging;

    public static void OpenWorldMap()
    {
        if (hasInstance)
        {
            Instance.gameObject.SetActive(true);
            Instance.IsFullScreen = true;
        }
    }

    public void CloseWorldMap()
    {
        IsFullScreen = false;
        gameObject.SetActive(false);
    }
}
