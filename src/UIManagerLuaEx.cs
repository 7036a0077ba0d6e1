/*
 * Finds UI children through UIManager by plane name and child name. It then shows, hides, moves,
 * retexts or reskins them, and wires their Button, Toggle, Slider and EventTrigger events to
 * callbacks. Every lookup goes through GetGameObject, so a null UIManager and a missing child both
 * come back as null. Slider and mouse-event bindings are kept in two static tables that map a key
 * to an undo action. A later Add can replace an earlier binding, and a Remove can take it back;
 * the tables are shared by every caller.
 */
using System;
using System.Collections.Generic;
using FenreLin.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// UIManager calls by plane and child name, in the form the Lua side uses.
/// </summary>
public static class UIManagerLuaEx
{
    /// <summary>
    /// The key is child, listener and event type, so one listener holds at most one function per
    /// child and type. The value removes the listener that was bound from the UI component.
    /// </summary>
    private static readonly Dictionary<Tuple<GameObject, object, UIEventType>, Action> mouseEvents = new Dictionary<Tuple<GameObject, object, UIEventType>, Action>();
    /// <summary>
    /// The key is the slider's object and the caller's delegate. Delegates compare equal when they
    /// have the same target and method, so passing the same action again finds the earlier entry.
    /// </summary>
    private static readonly Dictionary<Tuple<GameObject, Delegate>, Action> sliderEvents = new Dictionary<Tuple<GameObject, Delegate>, Action>();

    /// <summary>A child of a loaded plane, found by name; null when either is missing.</summary>
    public static GameObject GetGameObject(UIManager uiManager, string planeName, string childName)
    {
        return uiManager == null ? null : uiManager.GetGameObject(planeName, childName);
    }

    public static void SetActive(UIManager uiManager, string planeName, string childName, bool active)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    public static bool ActiveSelf(UIManager uiManager, string planeName, string childName)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        return go != null && go.activeSelf;
    }

    public static bool ActiveSelfPanel(UIManager uiManager, string planeName)
    {
        return uiManager != null && uiManager.ActiveSelfPanel(planeName);
    }

    public static void SetActivePanel(UIManager uiManager, string planeName, bool active)
    {
        if (uiManager != null)
        {
            uiManager.SetActivePanel(planeName, active);
        }
    }

    /// <summary>Moves the child to a world position and returns where it is (zero when it is missing).</summary>
    public static Vector3 Position(UIManager uiManager, string planeName, string childName, Vector3 pos)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        if (go == null)
        {
            return Vector3.zero;
        }
        // The transform is read back rather than returning pos, so the caller gets the value Unity
        // stored.
        go.transform.position = pos;
        return go.transform.position;
    }

    /// <summary>Moves the child to a position in its parent's space and returns it (zero when it is missing).</summary>
    public static Vector3 LocalPosition(UIManager uiManager, string planeName, string childName, Vector3 pos)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        if (go == null)
        {
            return Vector3.zero;
        }
        go.transform.localPosition = pos;
        return go.transform.localPosition;
    }

    public static RectTransform GetRectTransform(UIManager uiManager, string planeName, string childName)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        // The cast gives null when the child has a plain Transform rather than a RectTransform.
        return go == null ? null : go.transform as RectTransform;
    }

    public static void Txt(UIManager uiManager, string planeName, string childName, string txt)
    {
        GetGameObject(uiManager, planeName, childName).SetText(txt);
    }

    public static void SetImage(UIManager uiManager, string planeName, string childName, Sprite sp)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        Image image = go == null ? null : go.GetComponent<Image>();
        if (image != null)
        {
            image.sprite = sp;
        }
    }

    /// <summary>Calls action with the new value and the slider's object when the slider moves.</summary>
    public static void AddSliderEvt(UIManager uiManager, string planeName, string childName, Action<float, GameObject> action)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        Slider slider = go == null ? null : go.GetComponent<Slider>();
        if (slider == null || action == null)
        {
            Debug.LogWarning("[UIManagerLuaEx.AddSliderEvt] no slider " + childName + " in " + planeName);
            return;
        }
        // Removing the same object-and-action pair first keeps a repeated call from stacking two
        // listeners that both fire.
        RemoveSliderEvt(uiManager, planeName, childName, action);
        // The wrapper is held in a local so the undo lambda can pass RemoveListener the exact
        // delegate instance that was added; a fresh lambda would not match it.
        UnityEngine.Events.UnityAction<float> call = value => action(value, go);
        slider.onValueChanged.AddListener(call);
        sliderEvents[Tuple.Create<GameObject, Delegate>(go, action)] = () => slider.onValueChanged.RemoveListener(call);
    }

    /// <summary>Takes back an action that AddSliderEvt gave the slider.</summary>
    public static void RemoveSliderEvt(UIManager uiManager, string planeName, string childName, Action<float, GameObject> action)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        Unbind(sliderEvents, Tuple.Create<GameObject, Delegate>(go, action));
    }

    /// <summary>Calls action with the new state and the toggle's object when the toggle changes.</summary>
    public static void AddTogEvt(UIManager uiManager, string planeName, string childName, Action<bool, GameObject> action)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        Toggle toggle = go == null ? null : go.GetComponent<Toggle>();
        if (toggle == null || action == null)
        {
            Debug.LogWarning("[UIManagerLuaEx.AddTogEvt] no toggle " + childName + " in " + planeName);
            return;
        }
        // Unlike the slider and mouse bindings, nothing is recorded here. Each call adds one more
        // listener, and this class has no matching remove.
        toggle.onValueChanged.AddListener(isOn => action(isOn, go));
    }

    /// <summary>
    /// Calls the function with the child on the event; a listener binds one function per child and
    /// event type, so binding again replaces the earlier function.
    /// </summary>
    public static void AddMEvt(UIManager uiManager, string planeName, string childName, object listener, UIEventType type, ButtonEvent function)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        if (go == null || function == null)
        {
            Debug.LogWarning("[UIManagerLuaEx.AddMEvt] no " + childName + " in " + planeName);
            return;
        }
        Tuple<GameObject, object, UIEventType> key = Tuple.Create(go, listener, type);
        // Undoes this listener's earlier binding for the same child and type first, so binding
        // again replaces it instead of adding a second call.
        Unbind(mouseEvents, key);
        // Prunes keys whose objects Unity has destroyed, so the table does not keep holding them.
        // Their components are gone, so no undo is run for them.
        ForgetDestroyed(mouseEvents);
        Action unbind = BindMouseEvent(go, type, function);
        // A null undo means the child lacks the component the event needs. Nothing is stored, so a
        // later RemoveMEvt for this key does nothing.
        if (unbind != null)
        {
            mouseEvents[key] = unbind;
        }
    }

    /// <summary>Takes back the function that the listener bound with AddMEvt to the child's event.</summary>
    public static void RemoveMEvt(UIManager uiManager, string planeName, string childName, MonoBehaviour listener, UIEventType type)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        // The listener is widened to object so the key matches the one AddMEvt built from the same
        // instance.
        Unbind(mouseEvents, Tuple.Create<GameObject, object, UIEventType>(go, listener, type));
    }

    /// <summary>Drops the bindings of destroyed objects.</summary>
    private static void ForgetDestroyed(Dictionary<Tuple<GameObject, object, UIEventType>, Action> bindings)
    {
        // Iterates over a copy of the keys because removing from a Dictionary while enumerating it
        // throws. Unity's == reports a destroyed GameObject as null, and that is what the check
        // relies on.
        foreach (Tuple<GameObject, object, UIEventType> key in new List<Tuple<GameObject, object, UIEventType>>(bindings.Keys))
        {
            if (key.Item1 == null)
            {
                bindings.Remove(key);
            }
        }
    }

    private static void Unbind<TKey>(Dictionary<TKey, Action> bindings, TKey key)
    {
        Action unbind;
        if (bindings.TryGetValue(key, out unbind))
        {
            // The entry leaves the table before the undo runs, so it is gone even if the undo
            // throws.
            bindings.Remove(key);
            unbind();
        }
    }

    /// <summary>Adds the function to the UI event of go that the type names; returns how to take it back (null when go has no such event).</summary>
    internal static Action BindMouseEvent(GameObject go, UIEventType type, ButtonEvent function)
    {
        switch (type)
        {
            case UIEventType.mouseClick:
                // A click binding adds a Button to a child that has none, so any object can be
                // made clickable.
                Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
                UnityEngine.Events.UnityAction click = () => function(go);
                button.onClick.AddListener(click);
                return () => button.onClick.RemoveListener(click);
            case UIEventType.change:
                // change prefers a Toggle, and a Slider is tried only when there is no Toggle.
                // With neither, the case breaks out to the warning below.
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle != null)
                {
                    UnityEngine.Events.UnityAction<bool> changed = isOn => function(go);
                    toggle.onValueChanged.AddListener(changed);
                    return () => toggle.onValueChanged.RemoveListener(changed);
                }
                Slider slider = go.GetComponent<Slider>();
                if (slider != null)
                {
                    UnityEngine.Events.UnityAction<float> moved = value => function(go);
                    slider.onValueChanged.AddListener(moved);
                    return () => slider.onValueChanged.RemoveListener(moved);
                }
                break;
            case UIEventType.mouseDown:
                return BindTrigger(go, EventTriggerType.PointerDown, function);
            case UIEventType.mouseUp:
                return BindTrigger(go, EventTriggerType.PointerUp, function);
            case UIEventType.mouseEnter:
                return BindTrigger(go, EventTriggerType.PointerEnter, function);
            case UIEventType.mouseExit:
                return BindTrigger(go, EventTriggerType.PointerExit, function);
            case UIEventType.mouseStartDrag:
                return BindTrigger(go, EventTriggerType.BeginDrag, function);
            case UIEventType.mouseDrag:
                return BindTrigger(go, EventTriggerType.Drag, function);
            case UIEventType.mouseEndDrag:
                return BindTrigger(go, EventTriggerType.EndDrag, function);
        }
        // Also reached by any type that no case names.
        Debug.LogWarning("[UIManagerLuaEx.AddMEvt] " + go.name + " has no " + type + " event");
        return null;
    }

    private static Action BindTrigger(GameObject go, EventTriggerType id, ButtonEvent function)
    {
        // Each binding gets its own Entry on one EventTrigger per object, added when missing.
        // Several functions can therefore listen to one pointer event, and the undo removes just
        // this entry.
        EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = id;
        entry.callback.AddListener(data => function(go));
        trigger.triggers.Add(entry);
        return () => trigger.triggers.Remove(entry);
    }
}
