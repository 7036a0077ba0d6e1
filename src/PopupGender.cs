/*
 * Shows a titled popup with gender toggles and an OK button that passes the chosen value to a
 * caller-supplied callback before closing. Start wires the OK button and opens the window, while
 * Init fills the texts, stores the callback and attaches toggle listeners that update myGender.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using FenreLin.UI;

public class PopupGender : Window
{
    private Action<int> yesCallback;
    private int myGender;

    protected override void OnDestroy()
    {
        yesCallback = null;

        base.OnDestroy();
    }

    #region Mono
    protected override void Start()
    {
        base.Start();

        ZenretecButtonEx.AddMouseEvent(UIManagerEx.GetGameObject(UIManager.Instance, myPanelName, "CommonBtnOk"), null, UIEventType.mouseClick, OnYesCommonTips);

        Open();
    }
    #endregion

    #region public method
    internal void Init(string title, string content, Action<int> onYes, string yesStr)
    {
        SystemUIEx.Set(UIManager.Instance.GetObject<Text>(myPanelName, "Txt_Title"), title);
        SystemUIEx.Set(UIManager.Instance.GetObject<Text>(myPanelName, "Txt_Content"), content);
        SystemUIEx.Set(UIManager.Instance.GetObject<Text>(myPanelName, "CommonBtnOkName"), yesStr);

        yesCallback = onYes;

        InitGenderToggle();
    }

    /// <summary>
    /// Toggle names must be 'Toggle_' followed by an integer; selecting Toggle_2 sets myGender to 2
    /// - 1 = 1. Toggle_0 is switched on before its listener is attached, so that default choice
    /// does not run the listener and myGender keeps its current value (0 on a new popup).
    /// </summary>
    internal void InitGenderToggle()
    {
        GameObject goBar = transform.Find("Content/ContentBackground/Genders").gameObject;
        if (goBar != null && goBar.transform.childCount > 0)
        {
            foreach (Transform childTrans in goBar.transform)
            {
                Toggle _to = childTrans.GetComponent<Toggle>();
                if (_to != null)
                {
                    if (_to.name == "Toggle_0")
                    {
                        _to.isOn = true;
                    }

                    _to.onValueChanged.AddListener(
                        (on) =>
                        {
                            if (on)
                            {
                                string[] arrayTemp = _to.name.Split('_');
                                myGender = int.Parse(arrayTemp[1]) - 1;
                            }
                        }
                     );
                }
            }
        }
    }

    private void OnYesCommonTips(GameObject go)
    {
        if (yesCallback != null)
        {
            // If no toggle was switched on after Init, the value passed is whatever myGender
            // already held.
            yesCallback(myGender);
        }

        Close();
    }

    protected override void OnCloseComplete()
    {
        UIManager.Instance.DestroyPlane(myPanelName, false);
    }
    #endregion
}
