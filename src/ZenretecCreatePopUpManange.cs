using UnityEngine;

/// <summary>
/// The pop-ups that come one after another after the login; each one, when it closes, removes
/// its entry by its id.
/// </summary>
public class ZenretecCreatePopUpManange : SingletonBehaviour<ZenretecCreatePopUpManange>
{
    public void RemoveDataByid(string id)
    {
        Debug.Log("[ZenretecCreatePopUpManange.RemoveDataByid] " + id);
    }
}
