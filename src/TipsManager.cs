using System;
using System.Collections;
using System.Collections.Generic;
using FenreLin.UI;
using MelvaVo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The common question pop-up (plane CommonTips): a title, a text, and OK and Cancel buttons
/// that run the caller's actions. The other tips are children of the plane TipsPlane named after
/// their TipsType: the focus text (StringTips), the dig progress, the energy and XP numbers
/// (energy, common) and the frame rate (fps).
/// </summary>
public class TipsManager : SingletonBehaviour<TipsManager>
{
    private const float floatTipSeconds = 1.5f;

    /// <summary>The memory use that the fps tip shows with the frame rate (set by Lua).</summary>
    public static string Memory { get; set; }

    /// <summary>Runs every frame (set by Lua).</summary>
    public Action update;

    private readonly Dictionary<TipsType, Coroutine> hiding = new Dictionary<TipsType, Coroutine>();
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

    public static bool HasInstance()
    {
        return hasInstance;
    }

    public void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (update != null)
        {
            update();
        }
        GameObject fps = GetTip(TipsType.fps);
        if (fps != null && fps.activeSelf && Time.unscaledDeltaTime > 0f)
        {
            SetTipText(fps, Mathf.RoundToInt(1f / Time.unscaledDeltaTime) + " FPS " + Memory);
        }
    }

    /// <summary>Shows the focus text, its button only when isShowButton; an empty text hides it.</summary>
    public void ShowFocusTips(string text = "", bool isShowButton = true)
    {
        GameObject tip = GetTip(TipsType.StringTips);
        if (tip == null)
        {
            return;
        }
        tip.SetActive(!string.IsNullOrEmpty(text));
        SetTipText(tip, text);
        Button button = tip.GetComponentInChildren<Button>(true);
        if (button != null)
        {
            button.gameObject.SetActive(isShowButton);
        }
    }

    /// <summary>The pop-up with a tipsType: 1 informs (OK alone), any other value asks (OK and Cancel).</summary>
    public void ShowCommonTips1(string title, string content, Action ok, Action cancel, string okText, string cancelText, int tipsType = 0)
    {
        ShowCommonTips(title, content, ok, cancel, okText, cancelText, true, tipsType != 1);
    }

    /// <summary>Puts the pop-up in front of the other planes of its canvas, or behind them.</summary>
    public void SetCommonTipsLayer(bool isInFront)
    {
        GameObject plane = UIManager.Instance.GetPlaneGameObject(PanelEnum.CommonTips.ToString());
        if (plane == null)
        {
            return;
        }
        if (isInFront)
        {
            plane.transform.SetAsLastSibling();
        }
        else
        {
            plane.transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// The progress of digging a block, over the block: the hits done of curMaxHit, and the name of
    /// the item it gives. It hides when the block is done.
    /// </summary>
    public void UpdateDigProgress(int curBlockId, int remainHit, int curMaxHit, float rareNum, Vector3 pos, ItemData item, bool bCompleted = false)
    {
        GameObject tip = GetTip(TipsType.dig);
        if (tip == null)
        {
            return;
        }
        if (bCompleted || remainHit <= 0 || curMaxHit <= 0)
        {
            tip.SetActive(false);
            return;
        }
        tip.SetActive(true);
        tip.transform.position = World2DToUIPoint(pos);
        float progress = (float)(curMaxHit - remainHit) / curMaxHit;
        Slider slider = tip.GetComponentInChildren<Slider>();
        if (slider != null)
        {
            slider.value = progress;
        }
        SetTipText(tip, item.IsNull ? "" : item.name);
    }

    /// <summary>An energy change, "+num" or "-num", floating at a point of the UI.</summary>
    public void ShowEnergy(int num, Vector3 uiPosition)
    {
        ShowFloatTip(TipsType.energy, (num > 0 ? "+" : "") + num, uiPosition, false);
    }

    /// <summary>The player's own energy change at a world position; bScale shows it enlarged.</summary>
    public void ShowMyEnergy(int num, Vector3 pos, bool bScale = false)
    {
        ShowFloatTip(TipsType.energy, (num > 0 ? "+" : "") + num, World2DToUIPoint(pos), bScale);
    }

    /// <summary>The XP gained, floating over the player.</summary>
    public void ShowXp(int xp)
    {
        Vector3 pos = MapManager.Reference == null ? Vector3.zero : World2DToUIPoint(MapManager.Reference.position);
        ShowFloatTip(TipsType.common, "+" + xp + " XP", pos, false);
    }

    /// <summary>Shows the tip when it is hidden and hides it when it is shown.</summary>
    public void ShowOrHide(TipsType tipsType)
    {
        GameObject tip = GetTip(tipsType);
        if (tip != null)
        {
            tip.SetActive(!tip.activeSelf);
        }
    }

    public void ShowOrHide(TipsType tipsType, bool isShowOrHide)
    {
        GameObject tip = GetTip(tipsType);
        if (tip != null)
        {
            tip.SetActive(isShowOrHide);
        }
    }

    /// <summary>Where a world position is on the screen-space UI (the position itself without a main camera).</summary>
    public Vector3 World2DToUIPoint(Vector3 pos)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return pos;
        }
        Vector3 screen = camera.WorldToScreenPoint(pos);
        return new Vector3(screen.x, screen.y, 0f);
    }

    private GameObject GetTip(TipsType tipsType)
    {
        GameObject tip = UIManager.Instance.GetGameObject(PanelEnum.TipsPlane, tipsType.ToString());
        if (tip == null)
        {
            Debug.LogWarning("[TipsManager] no tip " + tipsType + " in " + PanelEnum.TipsPlane);
        }
        return tip;
    }

    private static void SetTipText(GameObject tip, string text)
    {
        Text label = tip.GetComponentInChildren<Text>(true);
        if (label != null)
        {
            label.text = text;
        }
    }

    private void ShowFloatTip(TipsType tipsType, string text, Vector3 uiPosition, bool enlarged)
    {
        GameObject tip = GetTip(tipsType);
        if (tip == null)
        {
            return;
        }
        tip.transform.position = uiPosition;
        tip.transform.localScale = enlarged ? Vector3.one * 1.5f : Vector3.one;
        SetTipText(tip, text);
        tip.SetActive(true);
        Coroutine running;
        if (hiding.TryGetValue(tipsType, out running) && running != null)
        {
            StopCoroutine(running);
        }
        hiding[tipsType] = StartCoroutine(HideLater(tip));
    }

    /// <summary>Hides a floating tip a while after it was last shown.</summary>
    private IEnumerator HideLater(GameObject tip)
    {
        yield return new WaitForSeconds(floatTipSeconds);
        if (tip != null)
        {
            tip.SetActive(false);
        }
    }
}
