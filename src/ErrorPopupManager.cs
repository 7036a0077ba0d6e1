/*
 * Single error popup for logins on another device, network errors and retryable connection
 * failures. Instance loads the ErrorPopPlane panel through UIManager on first use, and Awake
 * records itself and registers the three button handlers. Each Show method turns on exactly one of
 * three toggles, chooses between Btn_Ok and Btn_login, and shows the panel. Any button press then
 * asks UIManager to destroy the panel, and OnDestroy clears the static reference so the next
 * access loads a fresh one.
 */
using UnityEngine;
using FenreLin.UI;

public class ErrorPopupManager : MonoBehaviour
{
    private static ErrorPopupManager instance;
    private PanelEnum myPlane = PanelEnum.ErrorPopPlane;
    public static ErrorPopupManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = UIManager.Instance.LoadPlane(PanelEnum.ErrorPopPlane, LayerEnum.InitCanvas, true).GetComponent<ErrorPopupManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        UIManager.Instance.AddMEvt(myPlane, "Btn_login", this, UIEventType.mouseClick, OnLoginAgin);
        UIManager.Instance.AddMEvt(myPlane, "Btn_Quit", this, UIEventType.mouseClick, OnQuit);
        UIManager.Instance.AddMEvt(myPlane, "Btn_Ok", this, UIEventType.mouseClick, OnOk);
    }

    void OnDestroy()
    {
        instance = null;
        // Clearing the callback means a retry action does not outlive the panel it was set for.
        OnOKClick = null;
    }

    void ShowHide(bool value)
    {
        // Hiding destroys the panel rather than deactivating it; HideTips is the path that only
        // deactivates.
        if (!value) UIManager.Instance.DestroyPlane("ErrorPopPlane", false);
        else UIManager.Instance.SetActivePanel("ErrorPopPlane", value);
    }

    public void HideTips()
    {
        UIManager.Instance.SetActivePanel("ErrorPopPlane", false);
    }

    void OnLoginAgin(GameObject go)
    {
        ZenretecCreate.main.Logout();
        ShowHide(false);
    }

    void OnQuit(GameObject go)
    {
        ZenretecCreate.main.CloseApplication();
        ShowHide(false);
    }

    System.Action OnOKClick;

    void OnOk(GameObject go)
    {
        // Runs the retry callback from ShowNetworkErrorRetry, if one was given, before the panel
        // is torn down.
        if (OnOKClick != null)
            OnOKClick.Invoke();
        ShowHide(false);
    }

    public static bool IsShow
    {
        get
        {
            // Reads the static field rather than Instance, so checking visibility never loads the
            // panel.
            return instance != null && UIManager.Instance.ActiveSelfPanel("ErrorPopPlane");
        }
    }

    public void ShowAnotherLoginErrorTips()
    {
        UIManager.Instance.GetGameObject(myPlane, "Toggle_another_device").SetIsOn(true);
        UIManager.Instance.GetGameObject(myPlane, "Toggle_network_connection_error").SetIsOn(false);
        UIManager.Instance.GetGameObject(myPlane, "Toggle_failed_to_connect").SetIsOn(false);
        // The OK button is hidden and login is offered instead.
        UIManager.Instance.SetActive(myPlane, "Btn_Ok", false);
        UIManager.Instance.SetActive(myPlane, "Btn_login", true);
        ShowHide(true);
    }

    public void ShowNetworkErrorTips()
    {
        UIManager.Instance.GetGameObject(myPlane, "Toggle_another_device").SetIsOn(false);
        UIManager.Instance.GetGameObject(myPlane, "Toggle_network_connection_error").SetIsOn(true);
        UIManager.Instance.GetGameObject(myPlane, "Toggle_failed_to_connect").SetIsOn(false);
        UIManager.Instance.SetActive(myPlane, "Btn_Ok", false);
        UIManager.Instance.SetActive(myPlane, "Btn_login", true);
        ShowHide(true);
    }

    public void ShowNetworkErrorRetry(System.Action OnOKClick = null)
    {
        Debug.Log("Network Error");
        // A null argument clears any earlier callback, so OK then only closes the popup.
        this.OnOKClick = OnOKClick;
        UIManager.Instance.GetGameObject(myPlane, "Toggle_another_device").SetIsOn(false);
        UIManager.Instance.GetGameObject(myPlane, "Toggle_network_connection_error").SetIsOn(false);
        UIManager.Instance.GetGameObject(myPlane, "Toggle_failed_to_connect").SetIsOn(true);
        UIManager.Instance.SetActive(myPlane, "Btn_Ok", true);
        UIManager.Instance.SetActive(myPlane, "Btn_login", false);
        ShowHide(true);
    }
}
