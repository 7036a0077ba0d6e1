using UnityEngine;

/// <summary>
/// The click message of a plain UI button: UIManager.BindButtonMessage calls a ButtonEvent with
/// the button's object.
/// </summary>
public class ZenretecButtonMessage : MonoBehaviour
{
    public delegate void ButtonEvent(GameObject obj);
}
