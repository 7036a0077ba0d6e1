/*
 * Loads shared UI and configuration once. It listens for the scene-switch-start event and, the
 * first time the event data is "Login", removes that listener. It then loads, in order, the
 * keyboard layer, the tips panel, the screenshot panel, effect settings, Configuration and the
 * nationality registry.
 */
using DG.Tweening;
using UnityEngine;
using ZenretecPlayerSpace;
using FenreLin.Event;

public class CommonResInit:MonoBehaviour
{
    void Awake()
    {
        EventDispatcher.Instance.AddEventListener(CommonEventType.SWITCH_SCENE_START, this, OnSwitch);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveAllEventListener(this);
    }

    void OnSwitch(EventMessage info)
    {
        if (info.CheckData() && (string)info.Data == "Login")
        {
            EventDispatcher.Instance.RemoveEventListener(CommonEventType.SWITCH_SCENE_START, this);
            LoadKeyboard();
            LoadCommonTips();
            LoadScreenShot();
            LoadEffectConfig();
            Configuration.Init();
            NationalityManager.Instance.Register();
        }
    }

    /// <summary>
    /// The instance is parented under ZenretecCreate.main and registered with UIManager as
    /// "Keyboard".
    /// </summary>
    void LoadKeyboard()
    {
        GameObject obj = ResourceManager.Load<GameObject>("Perfabs/UI/Canvas/ZenretecKeyboardLayer", false);
        if (obj != null)
        {
            GameObject keyboard = GameObject.Instantiate<GameObject>(obj);
            keyboard.transform.SetParent(ZenretecCreate.main.transform);
            UIManager.Instance.AddPlane("Keyboard", keyboard);
        }
    }

    void LoadCommonTips()
    {
        GameObject obj = UIManager.Instance.LoadPlane(PanelEnum.TipsPlane, "TipsLayer", false);
        if (obj != null)
        {
            // As the last sibling it renders above the other UI under the same parent.
            obj.transform.SetAsLastSibling();
        }
    }

    void LoadScreenShot()
    {
        if (UIManager.Instance.GetPlaneGameObject(PanelEnum.ScreenshotPanel.ToString()) == null)
        {
            UIManager.Instance.LoadPlane(PanelEnum.ScreenshotPanel, LayerEnum.InitCanvas.ToString(), false);
        }
        // Init runs even when the panel already existed.
        ScreenShotManager.main.Init();
    }

    void LoadEffectConfig()
    {
        EffectManager.main.Init();
    }
}
