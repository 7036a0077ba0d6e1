/*
 * A clickable answer button. Awake makes each Button click report this item's id through the
 * callback that Init supplies, and caches the Image used as the background. Init fills in the
 * item's data and label, resets it to the normal sprite and activates it. SetEnabled swaps between
 * the normal and selected sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AnswerItem : MonoBehaviour
{
    public int id;
    public string text;
    Action<int> itemCallback;

    Image background;
    public Sprite Normal_Bg;
    public Sprite Selected_Bg;
    public bool Enabled;

    void OnDestroy()
    {
        background = null;
        itemCallback = null;
        Selected_Bg = null;
        Normal_Bg = null;
    }

    public void Awake()
    {
        GetComponent<Button>().onClick.AddListener(onClick);
        background = GetComponent<Image>();
    }
    public void Init(int ans_id, string txt_data, Action<int> callback)
    {
        id = ans_id;
        text = txt_data;
        if (GetText != null)
        {
            GetText.text = txt_data;
        }
        SetEnabled(false);
        itemCallback = callback;
        gameObject.SetActive(true);
    }
    public Text GetText
    {
        get
        {
            // Looked up on every access rather than cached; returns null when no child named
            // "itemTxt" exists.
            Transform txt = this.transform.Find("itemTxt");

            if (txt != null)
                return txt.GetComponent<Text>();
            else
                return null;
        }
    }
    public void SetEnabled(bool _bool)
    {
        try
        {
            if (_bool)
            {
                background.sprite = Selected_Bg;
            }
            else
            {
                background.sprite = Normal_Bg;
            }
        }
        catch(Exception ex)
        {
            Debug.Log("Answer Item SetEnabled Error:" + ex.Message);
        }
        // Set even if the sprite swap throws, for example when Awake has not run and background is
        // null.
        Enabled = _bool;
    }

    void onClick()
    {
        // Clicks before Init are ignored because no callback is stored yet.
        if (itemCallback != null)
            itemCallback(id);
    }
}
