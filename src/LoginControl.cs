using UnityEngine;

/// <summary>
/// The login screen's controller: it shows the login or the register form.
/// </summary>
public class LoginControl : MonoBehaviour
{
    public static LoginControl main;

    public bool isRegist { get; private set; }

    void Awake()
    {
        main = this;
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    public void SwitchRegist(bool regist)
    {
        isRegist = regist;
    }
}
