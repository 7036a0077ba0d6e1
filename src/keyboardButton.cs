/*
 * A keyboard key that passes its own GameObject to a callback set through SetButton on each click,
 * plays a click sound, and can switch its label's case.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class keyboardButton : MonoBehaviour
{
    public bool isCapital;
    Action<GameObject> click;
    /// <summary>
    /// Looks up the Button on every access rather than caching it.
    /// </summary>
    public Button button => GetComponent<Button>();

    Text txt;

    void OnDestroy()
    {
        txt = null;
        click = null;
    }

    void Awake()
    {
        button.onClick.AddListener(onClick);
        Transform cache = transform.Find("btName");
        if (cache != null)
            txt = cache.GetComponent<Text>();
        // Starts in lowercase; Capital only affects keys marked isCapital that have a btName child
        // with a Text label.
        Capital(false);
    }

    public void Capital(bool isUpper)
    {
        if (txt != null)
        {
            if (isCapital)
            {
                if (isUpper)
                    txt.text = txt.text.ToUpper();
                else
                    txt.text = txt.text.ToLower();
            }
        }
    }

    void onClick()
    {
        if (click != null)
            click(gameObject);
        // Sound errors are logged and swallowed, and the callback above has already run by then.
        try
        {
            PlaySound.PlaySoundClickButton();
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public void SetButton(Action<GameObject> onClick)
    {
        // Replaces any earlier callback; until one is set, clicks only play the sound.
        click = onClick;
    }
}
