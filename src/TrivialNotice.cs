/*
 * Drives the shared trivia notice panel. TipsNoBtn, TipsOneBtn and TipsTwoBtn fill in the message,
 * lay out and color the accept and refuse buttons, bind their clicks to a TipsCallback, and can
 * run a one-second countdown that calls the stored callback when it runs out. Each of them first
 * stops the running countdown by name, so a new notice cancels the previous timer. OpenSecondPopup
 * places a confirmation over the notice currently shown; on refuse it restores that notice and
 * rewires its buttons to the stored cutdownCallback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using FenreLin.UI;

public class TrivialNotice : MonoBehaviour
{
    public Text noticeInfor;
    public Text noticeTimer;
    /// <summary>
    /// Seconds left; WaitTimeCutdown shows the value, then decrements it once per second.
    /// </summary>
    private int cutdownTime;
    /// <summary>
    /// Callback of the latest notice. TipsOneBtn and TipsTwoBtn always store it, TipsNoBtn only
    /// when there is a countdown, and OpenSecondPopup's restored buttons call it.
    /// </summary>
    private TipsCallback cutdownCallback;
    /// <summary>
    /// True formats the timer with TimeTool.SecondToTimeModel; false shows plain seconds followed
    /// by " s".
    /// </summary>
    private bool cutdownSecondTimeModel;

    /// <summary>
    /// isOk is true from the accept button, false from refuse, and cutdownCallbackParameter when a
    /// countdown runs out.
    /// </summary>
    public delegate void TipsCallback(bool isOk);
    private void OnDestroy()
    {
        cutdownCallback = null;
        noticeInfor = noticeTimer = null;
    }
    void Start()
    {

    }
    /// <summary>
    /// Clears both texts so the panel starts blank when it is shown again.
    /// </summary>
    private void OnDisable()
    {
        noticeInfor.text = "";
        noticeTimer.text = "";        
    }
    /// <summary>
    /// Shows a message with both buttons hidden. Without a countdown the previous callback stays
    /// stored, and on expiry the callback gets whatever cutdownCallbackParameter was last set to.
    /// </summary>
    public void TipsNoBtn(string text, TipsCallback callback, int _cutdownTime = 0, bool secondToTimeModel = false)
    {
        StopCoroutine("WaitTimeCutdown");
        UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaNotice", "Btn_accept", false);
        UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaNotice", "Btn_refuse", false);
        noticeInfor.text = text;
        if (_cutdownTime > 0)
        {
            cutdownTime = _cutdownTime;
            cutdownCallback = callback;
            cutdownSecondTimeModel = secondToTimeModel;
            // Unity cannot start a coroutine on an inactive object, so the countdown starts only
            // while this component is active and enabled.
            if (isActiveAndEnabled)
            {
                StartCoroutine("WaitTimeCutdown");
            }
        }
        else
        {
            noticeTimer.text = "";
        }
    }

    /// <summary>
    /// Turns the current notice into a two-button confirmation and undoes it on refuse. oldColor1
    /// and oldColor2 give the colors the original buttons had, since these are not read back from
    /// the buttons; oldColor2 set to no marks an original notice with only the accept button.
    /// </summary>
    public void OpenSecondPopup(string text, string btnName1, NoticeBtnColor color1, string btnName2, NoticeBtnColor color2, TipsCallback callback, NoticeBtnColor oldColor1,NoticeBtnColor oldColor2 = NoticeBtnColor.no)
    {
        Text leftTxt = UIManager.Instance.GetObject<Text>("TriviaNotice", "acceptText");
        Text rightTxt = UIManager.Instance.GetObject<Text>("TriviaNotice", "refuseText");
        Button acceptBtn = UIManager.Instance.GetObject<Button>("TriviaNotice", "Btn_accept");
        Button refuseBtn = UIManager.Instance.GetObject<Button>("TriviaNotice", "Btn_refuse");
        string oldText = noticeInfor.text;
        string oldBtnName1 = leftTxt.text;
        string oldBtnName2 = "";
        // For a one-button original, the refuse button is shown now and hidden again on restore;
        // otherwise its current label is saved.
        if (oldColor2 == NoticeBtnColor.no)
        {
            refuseBtn.gameObject.SetActive(true);
        }
        else
        {
            oldBtnName2 = rightTxt.text;
        }
        acceptBtn.spriteState = GetSpriteState(color1, acceptBtn.GetComponent<Image>(), leftTxt);
        RectTransform acceptBtnRecTrans = acceptBtn.GetComponent<RectTransform>();
        // Two-button layout, with accept at x 150 and refuse at -150, the same positions
        // TipsTwoBtn uses.
        acceptBtnRecTrans.anchoredPosition = new Vector2(150, 60);
        refuseBtn.spriteState = GetSpriteState(color2, refuseBtn.GetComponent<Image>(), rightTxt);
        refuseBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150, 60);
        noticeInfor.text = text;
        leftTxt.text = btnName1;
        rightTxt.text = btnName2;
        // Accept confirms the second prompt and does not restore the original notice.
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_accept", this, UIEventType.mouseClick, (GameObject obj) =>
        {
            if (callback != null)
            {
                callback(true);
            }
        });

        // Refuse restores the original text, label and accept color, then registers handlers that
        // call cutdownCallback, which is how the original notice's callback is reached again.
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_refuse", this, UIEventType.mouseClick, (GameObject obj) =>
        {
            noticeInfor.text = oldText;
            leftTxt.text = oldBtnName1;
            acceptBtn.spriteState = GetSpriteState(oldColor1, acceptBtn.GetComponent<Image>(), leftTxt);
            if (oldColor2 == NoticeBtnColor.no)
            {
                refuseBtn.gameObject.SetActive(false);
                UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_accept", this, UIEventType.mouseClick, (GameObject obj2) =>
                {
                    if (cutdownCallback != null)
                    {
                        cutdownCallback(true);
                    }
                });
                // Returns the button to the single-button position TipsOneBtn uses.
                acceptBtnRecTrans.anchoredPosition = new Vector2(360, 60);
            }
            else
            {
                refuseBtn.spriteState = GetSpriteState(oldColor2, refuseBtn.GetComponent<Image>(), rightTxt);
                rightTxt.text = oldBtnName2;
                UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_accept", this, UIEventType.mouseClick, (GameObject obj2) =>
                {
                    if (cutdownCallback != null)
                    {
                        cutdownCallback(true);
                    }
                });
                UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_refuse", this, UIEventType.mouseClick, (GameObject obj2) =>
                {
                    if (cutdownCallback != null)
                    {
                        cutdownCallback(false);
                    }
                });
            }
        });
    }
    /// <summary>
    /// Single accept button at x 360 with the refuse button hidden. The callback is stored in
    /// cutdownCallback whether or not there is a countdown, and cutdownCallbackParateter sets the
    /// value it receives when the countdown runs out; a click always passes true.
    /// </summary>
    public void TipsOneBtn(string text, string btnName, NoticeBtnColor btnColor, TipsCallback callback, int _cutdownTime = 0, bool secondToTimeModel = false, bool cutdownCallbackParateter = true)
    {
        Text text1 = UIManager.Instance.GetObject<Text>("TriviaNotice", "acceptText");
        StopCoroutine("WaitTimeCutdown");
        noticeInfor.text = text;
        if (_cutdownTime > 0)
        {
            cutdownTime = _cutdownTime;
            cutdownCallback = callback;
            cutdownSecondTimeModel = secondToTimeModel;
            if (isActiveAndEnabled)
            {
                StartCoroutine("WaitTimeCutdown");
            }
        }
        else
        {
            noticeTimer.text = "";
            cutdownCallback = callback;
        }
        cutdownCallbackParameter = cutdownCallbackParateter;
        Button btn1 = UIManager.Instance.GetObject<Button>("TriviaNotice", "Btn_accept");
        Image btnImage = btn1.GetComponent<Image>();
        btn1.spriteState = GetSpriteState(btnColor, btnImage, text1);
        btn1.gameObject.SetActive(true);       
        text1.text = btnName;
        UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaNotice", "Btn_refuse", false);
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_accept", this, UIEventType.mouseClick, (GameObject obj) =>
        {
            if (callback != null)
            {
                callback(true);
            }
        });
        RectTransform btnRecTrans = btn1.GetComponent<RectTransform>();
        btnRecTrans.anchoredPosition = new Vector2(360, 60);      
    }    
    /// <summary>
    /// Two buttons, accept at 150 and refuse at -150, whose clicks pass true or false. Only when
    /// there is a countdown does cutdownCallbackParateter replace the stored expiry value;
    /// otherwise the previous one stays.
    /// </summary>
    public void TipsTwoBtn(string text, string btnName1, NoticeBtnColor btnColor1, string btnName2, NoticeBtnColor btnColor2, TipsCallback callback, int _cutdownTime = 0, bool secondToTimeModel = false, bool cutdownCallbackParateter = true)
    {
        Text text1 = UIManager.Instance.GetObject<Text>("TriviaNotice", "acceptText");
        Text text2 = UIManager.Instance.GetObject<Text>("TriviaNotice", "refuseText");
        StopCoroutine("WaitTimeCutdown");
        noticeInfor.text = text;
        Button btn1 = UIManager.Instance.GetObject<Button>("TriviaNotice", "Btn_accept");
        Button btn2 = UIManager.Instance.GetObject<Button>("TriviaNotice", "Btn_refuse");
        btn1.spriteState = GetSpriteState(btnColor1, btn1.GetComponent<Image>(), text1);
        btn2.spriteState = GetSpriteState(btnColor2, btn2.GetComponent<Image>(), text2);

        text1.text = btnName1;
        text2.text = btnName2;

        RectTransform btnRecTrans1 = btn1.GetComponent<RectTransform>();
        btnRecTrans1.anchoredPosition = new Vector2(150, 60);
        RectTransform btnRecTrans2 = btn2.GetComponent<RectTransform>();
        btnRecTrans2.anchoredPosition = new Vector2(-150, 60);

        UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaNotice", "Btn_refuse", true);
        UIManagerLuaEx.SetActive(UIManager.Instance, "TriviaNotice", "Btn_accept", true);
        if (_cutdownTime > 0)
        {
            cutdownTime = _cutdownTime;
            cutdownCallback = callback;
            cutdownSecondTimeModel = secondToTimeModel;
            cutdownCallbackParameter = cutdownCallbackParateter;
            if (isActiveAndEnabled)
            {
                StartCoroutine("WaitTimeCutdown");
            }
        }
        else
        {
            noticeTimer.text = "";
            cutdownCallback = callback;
        }
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_accept", this, UIEventType.mouseClick, (GameObject obj) =>
        {
            if (callback != null)
            {
                callback(true);
            }
        });
        UIManagerLuaEx.AddMEvt(UIManager.Instance, "TriviaNotice", "Btn_refuse", this, UIEventType.mouseClick, (GameObject obj) =>
        {
            if (callback != null)
            {
                callback(false);
            }
        });
    }
    private bool cutdownCallbackParameter = true;
    /// <summary>
    /// Shows the remaining time and counts down once per second, then calls the stored callback
    /// with cutdownCallbackParameter. Example: cutdownTime 3 shows 3, 2, 1 and 0, and the callback
    /// fires after four one-second waits. It is started and stopped by name so the Tips methods can
    /// cancel it.
    /// </summary>
    IEnumerator WaitTimeCutdown()
    {
        while (cutdownTime >= 0)
        {
            if (cutdownSecondTimeModel)
            {
                noticeTimer.text = TimeTool.SecondToTimeModel(cutdownTime,true);
            }
            else
            {
                noticeTimer.text = cutdownTime + " s";
            }
            --cutdownTime;            
            yield return new WaitForSeconds(1.0f);
        }
        if (cutdownCallback != null)
        {
            cutdownCallback(cutdownCallbackParameter);
        }
    }
    /// <summary>
    /// OpenSecondPopup uses no to mean the original notice had no refuse button; GetSpriteState
    /// leaves the button's look unchanged for both Gray and no.
    /// </summary>
    public enum NoticeBtnColor
    {
        no,
        Gray,
        Green,        
        Red
    }
    /// <summary>
    /// Red and Green set the base, highlighted and pressed sprites and a matching text color
    /// directly on the given Image and Text; any other color returns an empty SpriteState and
    /// changes neither.
    /// </summary>
    private SpriteState GetSpriteState(NoticeBtnColor color, Image btnImage,Text txtColor)
    {
        var ss = new SpriteState();
        if (color == NoticeBtnColor.Red)
        {
            ss.highlightedSprite = UIManager.Instance.GetIcon("BtnRedUp");
            ss.pressedSprite = UIManager.Instance.GetIcon("BtnRedDown");
            btnImage.sprite = UIManager.Instance.GetIcon("BtnRedUp");
            txtColor.color = new Color(140.0f / 255.0f, 14.0f / 255.0f, 4.0f / 255.0f);
        }
        else if (color == NoticeBtnColor.Green)
        {
            ss.highlightedSprite = UIManager.Instance.GetIcon("BtnGreenUp");
            ss.pressedSprite = UIManager.Instance.GetIcon("BtnGreenDown");
            btnImage.sprite = UIManager.Instance.GetIcon("BtnGreenUp");
            txtColor.color = new Color(8.0f / 255.0f, 100.0f / 255.0f, 67.0f / 255.0f);            
        }
        return ss;
    }
}
