/*
 * A plus/minus stepper that never stores the setting itself. It reads the current value and label
 * text through callbacks, and asks the owner to change the value by calling changedCallllback with
 * true for add and false for subtract. After each change it reads the value again and uses
 * SettingPlane.CheckRangeValue's state code to disable whichever button has reached its bound. If
 * isPress is set, holding a button repeats the step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using FenreLin.UI;

public class SettingTemp01 : MonoBehaviour
{
    public SettingKey key;
    public Button btnSub;
    public Button btnAdd;
    public Text txtValue;
    public Vector2 range;
    /// <summary>
    /// Called with true to increase and false to decrease; the owner performs the actual change.
    /// </summary>
    System.Action<bool> changedCallllback;
    System.Func<float> curValueCallback;
    System.Func<string> labelValueCallback;

    public void Init(Vector2 range, System.Action<bool> changedCallllback, System.Func<float> setCurValueCallback, System.Func<string> setlabelValueCallback, bool isPress = false)
    {
        this.range = range;
        this.changedCallllback = changedCallllback;
        curValueCallback = setCurValueCallback;
        labelValueCallback = setlabelValueCallback;
        SetUI();
        // ZenretecButtonPlus is added only when the button lacks one, so calling Init again does
        // not stack copies.
        if (btnAdd.gameObject.GetComponent<ZenretecButtonPlus>() == null)
        {
            btnAdd.gameObject.AddComponent<ZenretecButtonPlus>();
        }
        if (btnSub.gameObject.GetComponent<ZenretecButtonPlus>() == null)
        {
            btnSub.gameObject.AddComponent<ZenretecButtonPlus>();
        }
        btnAdd.gameObject.AddMouseEvent(this, UIEventType.mouseClick, OnAdd);
        btnSub.gameObject.AddMouseEvent(this, UIEventType.mouseClick, OnSub);
        if (isPress)
        {
            btnAdd.gameObject.AddMouseEvent(this, UIEventType.mouseDown, OnAddDown);
            btnAdd.gameObject.AddMouseEvent(this, UIEventType.mouseUp, OnUp);
            btnSub.gameObject.AddMouseEvent(this, UIEventType.mouseDown, OnSubDown);
            btnSub.gameObject.AddMouseEvent(this, UIEventType.mouseUp, OnUp);
            // Clears both press flags so a repeat loop starts only after a fresh mouse-down.
            OnUp(null);
        }
    }
    bool isPressAdd;
    bool isPressSub;
    void OnUp(GameObject obj)
    {
        isPressAdd = false;
        isPressSub = false;
    }
    void OnAddDown(GameObject obj)
    {
        isPressAdd = true;
        // Stopping by name first keeps only one repeat loop running for this button.
        StopCoroutine("_StartAddPress");
        // Unity does not start coroutines on an inactive object, so the press is ignored while
        // this object is hidden.
        if (gameObject.activeSelf)
        {
            StartCoroutine("_StartAddPress");
        }

    }
    void OnSubDown(GameObject obj)
    {
        isPressSub = true;
        StopCoroutine("_StartSubPress");
        if (gameObject.activeSelf)
        {
            StartCoroutine("_StartSubPress");
        }
    }

    IEnumerator _StartAddPress()
    {
        // Waits 0.5 s after the press, then steps every 0.1 s until OnUp clears the flag; a
        // release within 0.5 s gives no repeat.
        yield return new WaitForSeconds(0.5f);
        while (isPressAdd)
        {
            yield return new WaitForSeconds(0.1f);
            OnAdd(null);
        }
    }
    IEnumerator _StartSubPress()
    {
        yield return new WaitForSeconds(0.5f);
        while (isPressSub)
        {
            yield return new WaitForSeconds(0.1f);
            OnSub(null);
        }
    }
    void SetUI()
    {
        float value = curValueCallback();
        int checkState = 0;
        // Only the state code is used; the clamped return value is discarded.
        SettingPlane.CheckRangeValue(out checkState, value, range);
        SetButtonState(labelValueCallback(), checkState);
    }
    void OnAdd(GameObject go)
    {
        float value = curValueCallback();
        // Asks for a step only while the value is below the maximum. The refreshed state then
        // disables this button when the value reaches range.y.
        if (value < range.y)
        {
            changedCallllback(true);
            SetUI();
        }
    }
    void OnSub(GameObject go)
    {
        float value = curValueCallback();
        if (value > range.x)
        {
            changedCallllback(false);
            SetUI();
        }
    }
    public void SetButtonState(string labelValue, int value)
    {
        // For -2 both buttons are disabled directly; otherwise the button at its bound is disabled
        // and the other re-enabled.
        if (value == 1)
        {
            SetButtonInteractable(btnAdd.gameObject, btnSub.gameObject, false);
        }
        else if (value == -1)
        {
            SetButtonInteractable(btnSub.gameObject, btnAdd.gameObject, false);
        }
        else if (value == -2)
        {
            btnAdd.interactable = false;
            btnSub.interactable = false;
        }
        else
        {
            SetButtonInteractable(btnSub.gameObject, btnAdd.gameObject, true);
        }
        txtValue.text = labelValue;
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="btn1"></param>
    /// <param name="btn2"></param>
    /// <param name="isSetting"></param>
    void SetButtonInteractable(GameObject btn1, GameObject btn2, bool isSetting)
    {
        btn1.Interactable(isSetting);
        btn2.Interactable(true);
    }

}
