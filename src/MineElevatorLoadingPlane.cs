using UnityEngine;

/// <summary>
/// The loading screen of the mine: shown, it tells MINEELEVATOR_LOADING_OVER loadingTime seconds
/// later and hides. inMineWorld is whether the player has gone on into the mine.
/// </summary>
public class MineElevatorLoadingPlane : MonoBehaviour
{
    public static bool inMineWorld;

    public float loadingTime = 2f;

    void OnEnable()
    {
        Invoke("LoadingOver", loadingTime);
    }

    void LoadingOver()
    {
        EventDispatcher.Instance.DispatchEvent(CommonEventType.MINEELEVATOR_LOADING_OVER);
        gameObject.SetActive(false);
    }
}
