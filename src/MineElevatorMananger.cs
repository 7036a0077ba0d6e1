using CharacterSpace;
using UnityEngine;

/// <summary>
/// The mine elevator's manager: in3d is whether the player is still in the 3D world (not gone on
/// into the mine), mySelfdata the player that goes into the mine, and whether the HUD is on top.
/// </summary>
public class MineElevatorMananger : MonoBehaviour
{
    public static MineElevatorMananger Instance;
    public static bool in3d = true;
    public static RoleAttribute mySelfdata;

    public bool mainPlaneTop;
    public MineElevatorLoadingPlane loadingPlane;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SetMainPlaneTop(bool top)
    {
        mainPlaneTop = top;
    }

    /// <summary>The player goes into the mine: the loading screen shows.</summary>
    public void EnterScene()
    {
        Debug.Log("[MineElevatorMananger] " + (mySelfdata == null ? "" : mySelfdata.nickname) + " enters the mine");
        if (loadingPlane != null)
        {
            loadingPlane.gameObject.SetActive(true);
        }
    }
}
