/*
 * Extends Button with an onPress event that Update invokes once per frame for as long as the
 * button is held down.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Serialization;
public class ButtonExtend : Button
{
    [Serializable]
    public class ButtonEvent : UnityEvent { }

    [SerializeField, FormerlySerializedAs("onPress")]
    private ButtonEvent onPress = new ButtonEvent();

    protected override void OnDestroy()
    {
        // Cleared before base teardown so the null check in Update stops any further invokes.
        onPress = null;
        base.OnDestroy();
    }


    public ButtonEvent OnPress
    {
        get { return onPress; }
        set { onPress = value; }
    }

    public bool IsPress()
    {
        return IsPressed();
    }
    void Update()
    {
        if (IsPress() && onPress != null)
            onPress.Invoke();
    }
}
