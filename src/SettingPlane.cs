/*
 * A settings window that wires its close button, shows the current server host, and restores its
 * scrollbar position when it opens. On close it sends Setting.newSettingData to the server,
 * destroys the panel, and stores the scrollbar position in DataPool for the next Start to read
 * back. It also offers static helpers for other setting controls. Some clamp a value to a Vector2
 * range (x is the minimum, y the maximum) and report a state code: -2 for equal bounds, -1 at or
 * below x, 1 at or above y, 0 inside. Others set up toggles, plus/minus buttons and sliders on the
 * SettingPlane panel, finding them by child name.
 */
using UnityEngine;
using System.Collections;
using FenreLin.UI;
using UnityEngine.UI;

public class SettingPlane : Window
{
    protected override void Start()
    {
        base.Start();
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "Btn_Close", this, UIEventType.mouseClick, OnClose);
        // Shows only the host part of ServerManager's current server address.
        UIManagerEx.Txt(UIManager.Instance, myPanelName, "Txt_ServerConnectUrl", SingletonBehaviour<ServerManager>.Instance.CurrentServerIp.host);
        // Runs as a coroutine so the restored value can be applied after a delay instead of inside
        // Start.
        StartCoroutine(_SetScrollbar());
    }

    private Scrollbar bar;
    /// <summary>
    /// Seconds to wait before the restored scrollbar value is applied; 0.1 by default.
    /// </summary>
    public float delay = 0.1f;

    IEnumerator _SetScrollbar()
    {
        bar = UIManager.Instance.GetObject<Scrollbar>(myPanelName, "Scrollbar");
        float init;
        // Restores only when the scrollbar exists and OnCloseComplete has saved a "scrollbarValue"
        // for this panel; on the first open there is no record, so the bar keeps its default.
        if (bar != null && DataPool.GetWindowsRecord(out init, "scrollbarValue", myPanelName)) 
        {
            yield return new WaitForSeconds(delay);
            bar.value = init;
        }
    }

    void OnSliderBarChange(GameObject arg2, float arg1)
    {

    }

    void OnClose(GameObject obj)
    {
        Close();
    }
    protected override void OnCloseComplete()
    {
        base.OnCloseComplete();
        // Writes the current user's id into the shared settings object before it is sent, so the
        // packet says whose settings these are.
        Setting.newSettingData.user_id = UserManager.current.ID;
        GameSettingData _data = Setting.newSettingData;
        SendSettingData _pak = new SendSettingData();
        _pak.update_value = _data;
        // The command string selects the server handler that applies update_value.
        _pak.cmd = "WcGameSetting.updateWcGameSetting";
        SocketManager.Instance.SendNetworkMessage<SendSettingData>(_pak);

        UIManager.Instance.DestroyPlane(myPanelName, false);
        if (bar != null)
        {
            // Saved under the same key and panel that _SetScrollbar reads, so the next open
            // returns to this position.
            DataPool.AddWindowsRecord(myPanelName, "scrollbarValue", bar.value);
        }
    }
    /// <summary>
    /// 只检测是否越界 0 正常 -1 小于范围 1 大于范围
    /// </summary>
    /// <param name="value"></param>
    /// <param name="rangeValue"></param>
    /// <returns></returns>
    public static int JustCheckRangeValue(float value, Vector2 rangeValue)
    {
        // Example with range (0, 10): 12 gives 1, 0 gives -1, 5 gives 0. The bounds count as out
        // of range, so 10 gives 1. When x equals y, a value equal to both gives 1 because the
        // upper test runs first.
        int back = 0;
        if (value >= rangeValue.y)
        {
            back = 1;
        }
        else if (value <= rangeValue.x)
        {
            back = -1;
        }
        return back;
    }
    /// <summary>
    /// 检测范围并赋值 -2最大值与最小值一样 0 正常 -1 小于范围 1 大于范围
    /// </summary>
    /// <param name="range"></param>
    /// <param name="value"></param>
    /// <param name="rangeValue"></param>
    /// <returns></returns>
    public static float CheckRangeValue(out int range, float value, Vector2 rangeValue)
    {
        int checkRange = 0;
        // Equal bounds are checked first so a fixed range always reports -2 and returns that
        // single value.
        if (rangeValue.y == rangeValue.x)
        {
            checkRange = -2;
            value = rangeValue.y;
        }
        else if (value >= rangeValue.y)
        {
            checkRange = 1;
            value = rangeValue.y;
        }
        else if (value <= rangeValue.x)
        {
            checkRange = -1;
            value = rangeValue.x;
        }
        else
        {
            checkRange = 0;
        }
        range = checkRange;
        return value;
    }
    /// <summary>
    /// 检测范围并赋值
    /// </summary>
    /// <param name="value"></param>
    /// <param name="rangeValue"></param>
    /// <returns></returns>
    public static float CheckRangeValue(float value, Vector2 rangeValue)
    {
        // Unlike the out overload, this one uses strict comparisons and reports nothing; with
        // range (0, 10), 12 becomes 10, -3 becomes 0, and 10 is returned unchanged.
        if (value > rangeValue.y)
        {
            value = rangeValue.y;
        }
        else if (value < rangeValue.x)
        {
            value = rangeValue.x;
        }
        return value;
    }
    /// <summary>
    /// 根据类型返回增或则减后的设置值
    /// </summary>
    /// <param name="isAdd"></param>
    /// <param name="value"></param>
    /// <param name="rangeValue"></param>
    /// <returns></returns>
    public static float SetHaveRangeValue(bool isAdd, float value, Vector2 rangeValue)
    {
        int checkState;
        // The clamped value is cut to an int before stepping. With range (0, 10) and isAdd true,
        // 3.7 becomes 3 and is returned as 4. A value of 10 reports state 1 and stays at 10. With
        // isAdd false, 0 reports -1 and stays at 0.
        int setValue = (int)CheckRangeValue(out checkState, value, rangeValue);
        if (isAdd)
        {
            if (checkState != 1)
            {
                setValue++;
            }
        }
        else
        {
            if (checkState != -1)
            {
                setValue--;
            }
        }

        return setValue;
    }
    /// <summary>
    /// toggle初始化
    /// </summary>
    /// <param name="lableName">组件UI名</param>
    /// <param name="toggleIsOn">组件设置值</param>
    /// <param name="_event">事件检测</param>
    /// <param name="uiState"> 之后UI显示状态</param>
    /// <param name="trueString"></param>
    /// <param name="falseString"></param>
    public static void ToggleInit(string lableName, bool toggleIsOn, System.Action<bool, GameObject> _event, bool uiState, string trueString, string falseString)
    {
        // The toggle's value is set first and the handler is registered last, after the switch
        // visuals and labels reflect the starting value.
        SystemUIEx.Set(UIManager.Instance.GetObject<Toggle>(PanelEnum.SettingPlane, lableName), toggleIsOn);
        SetUIToggleState(uiState, UIManagerEx.GetGameObject(UIManager.Instance, PanelEnum.SettingPlane, lableName), true, trueString, falseString);
        UIManagerEx.AddTogEvt(UIManager.Instance, PanelEnum.SettingPlane, lableName, _event);
    }

    /// <summary>
    /// 设置注册toggle状态
    /// </summary>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    public static void SetUIToggleState(bool arg1, GameObject arg2, bool isInit, string trueStr, string falseStr)
    {
        // The label texts are written only when isInit is true; arg1 is not read.
        SetToggleState(arg2.GetComponent<Toggle>());
        if (isInit)
        {
            SetToggleLable(arg2.transform, "LabelOn", trueStr);
            SetToggleLable(arg2.transform, "LabelOff", falseStr);
        }
    }
    /// <summary>
    /// 设置Toggle当前状态UI显示
    /// </summary>
    /// <param name="toggle"></param>
    public static void SetToggleState(Toggle toggle)
    {
        if (toggle != null)
        {
            Transform switchOff = toggle.transform.Find("Background/SwitchOff");
            if (switchOff != null)
            {
                // The "Background/SwitchOff" child is shown only while the toggle is off; a
                // missing toggle or child is skipped.
                switchOff.gameObject.SetActive(toggle.isOn ? false : true);
            }
        }
    }
    static void SetToggleLable(Transform tf, string flg, string value)
    {
        Text tmpText = null;
        // A missing child or Text component is skipped silently.
        Transform onLabel=tf.Find(flg);
        if (onLabel != null)
        {
            tmpText = onLabel.GetComponent<Text>();
        }
        if (tmpText != null)
        {
            tmpText.text = value;
        }
    }
    /// <summary>
    /// 按钮状态设置
    /// </summary>
    /// <param name="addBtnName"></param>
    /// <param name="subBtnName"></param>
    /// <param name="labelName"></param>
    /// <param name="labelValue"></param>
    /// <param name="value"></param>
    public static void SetButtonState(string addBtnName, string subBtnName, string labelName, string labelValue, int value)
    {
        // State 1 disables the add button, -1 disables the subtract button, and any other state
        // enables both.
        if (value == 1)
        {
            SetButtonInteractable(addBtnName, subBtnName, false);
        }
        else if (value == -1)
        {
            SetButtonInteractable(subBtnName, addBtnName, false);
        }
        else
        {
            SetButtonInteractable(subBtnName, addBtnName, true);
        }
        // For -2 the else branch above has already enabled both buttons, so this block then
        // disables them both.
        if (value == -2)
        {
            UIManagerEx.GetGameObject(UIManager.Instance, PanelEnum.SettingPlane, addBtnName).Interactable(false);
            UIManagerEx.GetGameObject(UIManager.Instance, PanelEnum.SettingPlane, subBtnName).Interactable(false);
        }
        // The label is updated only when a non-empty label name is passed.
        if (labelName != null && !string.IsNullOrEmpty(labelName))
        {
            UIManagerEx.Txt(UIManager.Instance, PanelEnum.SettingPlane, labelName, labelValue);
        }
    }
    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="checkButGoName"></param>
    /// <param name="btnOtherName"></param>
    /// <param name="isSetting"></param>
    static void SetButtonInteractable(string checkButGoName, string btnOtherName, bool isSetting)
    {
        UIManagerEx.GetGameObject(UIManager.Instance, PanelEnum.SettingPlane, checkButGoName).Interactable(isSetting);
        UIManagerEx.GetGameObject(UIManager.Instance, PanelEnum.SettingPlane, btnOtherName).Interactable(true);
    }
    /// <summary>
    /// 滑动条位置UI更新
    /// </summary>
    /// <param name="sliderFlg">Slider 位置</param>
    /// <param name="minFlg">范围最小值 位置</param>
    /// <param name="maxFlg">范围最大值 位置</param>
    /// <param name="valueFlg">value值更新显示</param>
    /// <param name="rangeValue">进度范围区间</param>
    /// <param name="sliderValue">当前进度设置的值</param>
    /// <param name="isInit">是否位0、1、2整数形式显示</param>
    public static bool SetSliderUITxt(string sliderFlg, string minFlg, string maxFlg, string valueFlg, Vector2 rangeValue, float sliderValue, bool isInit = false)
    {
        // Returns false without touching any text when no Slider with that name exists on the
        // panel.
        Slider _slider = UIManager.Instance.GetObject<Slider>(PanelEnum.SettingPlane, sliderFlg);
        if (_slider != null)
        {
            SetSlider(_slider, rangeValue, sliderValue);
            UIManagerEx.Txt(UIManager.Instance, PanelEnum.SettingPlane, minFlg, _slider.minValue.ToString());
            UIManagerEx.Txt(UIManager.Instance, PanelEnum.SettingPlane, maxFlg, _slider.maxValue.ToString());
            // With isInit true the value is cut to an integer, so 3.7 shows "3"; otherwise it is
            // formatted as "0.00", so 3.456 shows "3.46".
            UIManagerEx.Txt(UIManager.Instance, PanelEnum.SettingPlane, valueFlg, isInit ? ((int)(_slider.value)).ToString() : _slider.value.ToString("0.00"));
            return true;
        }
        return false;
    }
    /// <summary>
    /// 滑动条初始化
    /// </summary>
    /// <param name="slider"></param>
    /// <param name="rangeValue"></param>
    /// <param name="sliderValue"></param>
    static void SetSlider(Slider slider, Vector2 rangeValue, float sliderValue)
    {
        if (slider != null)
        {
            // The bounds are set before the value so Unity's Slider clamps the value into the new
            // range; with range (0, 10), a sliderValue of 15 ends up as 10.
            if (slider.minValue != rangeValue.x)
            {
                slider.minValue = rangeValue.x;
            }

            if (slider.maxValue != rangeValue.y)
            {
                slider.maxValue = rangeValue.y;
            }
            slider.value = sliderValue;
        }
    }

}
