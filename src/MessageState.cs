/*
 * Shows a voice message's status by switching on the toggle mapped to a MessageVoiceState.
 * Init(direction, callback) sets the position for the side, builds the state-to-toggle map and
 * hides the object. Refresh then shows the toggle for a state, or hides everything for Null.
 * Switching the reload toggle on runs the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MessageState : MonoBehaviour {
    public Toggle uploading;
    public Toggle download;
    public Toggle error;
    public Toggle ok;
    public Toggle reLoad;
    public Toggle loading;

    private Dictionary<MessageVoiceState, Toggle> toggleGroup = new Dictionary<MessageVoiceState, Toggle>();

    private Action callback;

    private void OnDestroy() {
        callback = null;
        uploading = download = error = ok = reLoad =  loading = null;

        if(toggleGroup != null) {
            toggleGroup.Clear();
        }
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so calling the public Init a second time on one
    /// component raises ArgumentException.
    /// </summary>
    private void Init() {
        toggleGroup.Add(MessageVoiceState.Uploading, uploading);
        toggleGroup.Add(MessageVoiceState.Dowdload, download);
        toggleGroup.Add(MessageVoiceState.Error, error);
        toggleGroup.Add(MessageVoiceState.Ok, ok);
        toggleGroup.Add(MessageVoiceState.Reload, reLoad);
        toggleGroup.Add(MessageVoiceState.Loading, loading);
        reLoad.onValueChanged.AddListener(ReLoad);
    }

    /// <summary>
    /// The callback runs only when the toggle turns on, never when it turns off.
    /// </summary>
    private void ReLoad(bool arg0) {
        if(arg0 && callback != null) {
            callback();
        }
    }

    public void Init(HorizontalDirection direction, Action callback) {
        this.callback = callback;
        if (direction == HorizontalDirection.Left) {
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(-114, -63);
        } else {
            this.GetComponent<RectTransform>().anchoredPosition = new Vector2(99, -63);

        }
        Init();
        gameObject.SetActive(false);
    }

    public void Refresh(MessageVoiceState state) {
        // Refresh before Init, or with a state that has no toggle, throws KeyNotFoundException.
        if (state == MessageVoiceState.Null) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // Reload is switched on without notifying listeners, so showing that state does not
        // trigger the reload callback itself.
        if (state == MessageVoiceState.Reload) {
            toggleGroup[state].SetIsOnWithoutNotify(true);
        } else {
            toggleGroup[state].isOn = true;
        }
    }

}
