using System;
using FenreLin.UI;
using UnityEngine;

/// <summary>
/// The common question pop-up (plane CommonTips): a title, a text, and OK and Cancel buttons
/// that run the caller's actions.
/// </summary>
public class TipsManager : SingletonBehaviour<TipsManager>
{
    private Action onOk;
    private Action onCancel;
    private bool closeOnOk;
    private bool closeOnCancel;

    public void ShowCommonTips(string title, string content, Action ok, Action cancel, string okText, string cancelText,
        bool showOk = true, bool showCancel = true, bool closeOk = true, bool closeCancel = true, int layer = 0)
    {
        Debug.Log("[TipsManager.ShowCommonTips] " + title + ": " + content);
        onOk = ok;
        onCancel = cancel;
        closeOnOk = closeOk;
        closeOnCancel = closeCancel;
        GameObject plane = UIManager.Instance.GetPlaneGameObject(PanelEnum.CommonTips.ToString());
        if (plane == null)
        {
            plane = UIManager.Instance.LoadPlane(PanelEnum.CommonTips, LayerEnum.InitCanvas, true);
            if (plane == null)
            {
                return;
            }
            UIManager.Instance.AddMEvt(PanelEnum.CommonTips, "Btn_Ok", this, UIEventType.mouseClick, OnOk);
            UIManager.Instance.AddMEvt(PanelEnum.CommonTips, "Btn_Cancel", this, UIEventType.mouseClick, OnCancel);
        }
        plane.SetActive(true);
        UIManager.Instance.GetGameObject(PanelEnum.CommonTips, "Txt_Title").SetText(title);
        UIManager.Instance.GetGameObject(PanelEnum.CommonTips, "Txt_Content").SetText(content);
        UIManager.Instance.GetGameObject(PanelEnum.CommonTips, "Txt_Ok").SetText(okText);
        UIManager.Instance.GetGameObject(PanelEnum.CommonTips, "Txt_Cancel").SetText(cancelText);
        UIManager.Instance.SetActive(PanelEnum.CommonTips, "Btn_Ok", showOk);
        UIManager.Instance.SetActive(PanelEnum.CommonTips, "Btn_Cancel", showCancel);
    }

    void OnOk(GameObject go)
    {
        Action action = onOk;
        if (closeOnOk)
        {
            UIManager.Instance.SetActivePanel(PanelEnum.CommonTips.ToString(), false);
        }
        if (action != null)
        {
            action();
        }
    }

    void OnCancel(GameObject go)
    {
        Action action = onCancel;
        if (closeOnCancel)
        {
            UIManager.Instance.SetActivePanel(PanelEnum.CommonTips.ToString(), false);
        }
        if (action != null)
        {
            action();
        }
    }
}
