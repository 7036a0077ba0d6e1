using UnityEngine;

/// <summary>
/// The camera of the UI: whether the parachute's control shows on it, and the video mode, in
/// which a video is drawn on its far plane behind the UI.
/// </summary>
public class UICamera : SingletonBehaviour<UICamera>
{
    public bool parachuteState;
    public bool videoMode;

    public void SetParachuteState(bool state)
    {
        parachuteState = state;
    }

    public Camera SetUICameraToVideoMode()
    {
        videoMode = true;
        Camera cam = GetComponent<Camera>();
        return cam != null ? cam : gameObject.AddComponent<Camera>();
    }

    public void ResetUICamera()
    {
        videoMode = false;
    }
}
