/*
 * Drives the screenshot UI. OpenShotUI fills the caption frame with a title and shot count, the
 * nickname, the server time and the image id, and hides the flash overlay. OpenShotPOP then stores
 * the caller's callback and shows the captured texture in a confirmation popup while a
 * shrink-and-fade tween plays. The confirm, share, cancel and close buttons wired in Start all end
 * in CloseShotPOP, which clears the sprites and the loading flag, but only cancel and close re-arm
 * ScreenShotManager for another shot. The share button passes on the shareShotData saved by
 * OpenShotUI, so OpenShotUI has to run before sharing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CaptureScreen : MonoBehaviour
{
    public Transform ShotUI;
    public Text UserName_txt;
    public Text photoTime_txt;
    public Text photoId_txt;
    public Text Title_txt;
    public Transform Flashlight;

    public Transform ShotPopUp;
    public Transform TakedPhoto;
    public Image ShotPic;
    public Button ShotOK;
    public Button ShotNo;
    public Button ShotClose;

    /// <summary>
    /// Set by OpenShotPOP and called with true by the confirm and share buttons; while it is null
    /// those two buttons do nothing, not even close the popup.
    /// </summary>
    Action<bool> ActionCallback;

    public Button shareAndSaveBtn;

    /// <summary>
    /// Holds the data from the latest OpenShotUI call; the share button passes it to a friend list
    /// plane that it has just loaded.
    /// </summary>
    private ScreenShotData shareShotData;

    void OnDestroy()
    {
        // Drops every reference this component holds, the callback included, so nothing stays
        // reachable through it after destruction.
        ShotPic = null;
        ShotUI = ShotPopUp = TakedPhoto = Flashlight = null;
        ShotOK = ShotNo = ShotClose = shareAndSaveBtn = null;
        UserName_txt = Title_txt = photoTime_txt = photoId_txt = null;
        shareShotData = null;
        ActionCallback = null;
    }

    void Start()
    {
        if (ShotOK != null)
        {
            ShotOK.onClick.AddListener(() =>
            {
                if (ActionCallback != null)
                {
                    ActionCallback(true);
                    // Passing false closes the popup but leaves ScreenShotManager's ready flag and
                    // camera buttons as they are.
                    CloseShotPOP(false);
                }
            });
        }
        if (shareAndSaveBtn != null)
        {
            shareAndSaveBtn.onClick.AddListener(() =>
            {
                if (ActionCallback != null)
                {
                    ActionCallback(true);
                    //打開分享好友列表
                    QuestShareFriendListPlane friendsPlane = UIManager.Instance.GetPlane<QuestShareFriendListPlane>(PanelEnum.QuestShareFriendListPlane.ToString());
                    // A plane that is already loaded is used as it is; InitFriendListPlane runs
                    // only on a plane loaded here.
                    if (friendsPlane == null)
                    {
                        GameObject planeObj = UIManager.Instance.LoadPlane(PanelEnum.QuestShareFriendListPlane, LayerEnum.InitCanvas.ToString(), false);
                        if (planeObj != null)
                        {
                            friendsPlane = planeObj.GetComponent<QuestShareFriendListPlane>();
                            if (friendsPlane != null)
                            {
                                friendsPlane.InitFriendListPlane(shareShotData);
                            }
                        }
                    }
                    CloseShotPOP(false);
                }
            });
        }
        if (ShotNo != null)
        {
            ShotNo.onClick.AddListener(() =>
            {

                // Cancel never calls the callback; true re-arms the camera so another shot can be
                // taken.
                CloseShotPOP(true);

            });
        }
        
        if (ShotClose != null)
        {
            ShotClose.onClick.AddListener(() =>
            {
                CloseShotPOP(true);
            });
        }
        
    }

    /// <summary>
    /// 開啟截圖
    /// </summary>
    /// <param name="shotData"></param>
    public void OpenShotUI(ScreenShotData shotData)
    {
        shareShotData = shotData;
        this.ShotUI.gameObject.SetActive(true);
        if (Title_txt != null)
        {
            // number is zero-based while amount is a count, so number 2 with amount 5 shows [3/5]
            // after the localized title.
            Title_txt.text = LanguageManager.Instance.GetLanguageValue(PanelEnum.ScreenshotPanel, "1")+" ["+ (shotData.number+1) + "/" + shotData.amount + "]";
        }
        if(UserName_txt !=null)
        {
            UserName_txt.text = shotData.nickname;
        }
        if(photoTime_txt !=null)
        {
            // The time shown is the server time at the moment OpenShotUI runs.
            string sTime = TimeTool.ServerDateTime.ToString("yyyy-MM-dd HH:mm:ss");
            photoTime_txt.text = sTime;
        }
        if (photoId_txt != null)
        {
            photoId_txt.text = LanguageManager.Instance.GetLanguageValue(PanelEnum.ScreenshotPanel, "5") + shotData.image_id;
        }
        // The flash overlay starts hidden each time the frame opens; OpenFlashlight is the only
        // method here that shows it.
        CloseFlashlight();

        // Checked on every open, so the button matches the friend list as it stands at that
        // moment.
        SetShareFriendsBtn();

    }
    /// <summary>
    /// 關閉閃光燈
    /// </summary>
    public void CloseFlashlight()
    {
        this.Flashlight.gameObject.SetActive(false);
    }

    /// <summary>
    /// 開啟閃光燈
    /// </summary>
    public void OpenFlashlight()
    {
        this.Flashlight.gameObject.SetActive(true);
    }

    /// <summary>
    /// 開啟截圖確認介面
    /// </summary>
    public void OpenShotPOP(Texture2D texture, Action<bool> callbcak)
    {
        // The callback is stored even when texture is null, and in that case the popup opens with
        // no picture and no animation.
        ActionCallback = callbcak;
        if(texture != null)
        {
            this.TakedPhoto.gameObject.SetActive(true);
            Image photo = this.TakedPhoto.GetComponent<Image>();
            if (photo != null)
            {
                // Both sprites cover the whole texture with a centred pivot; two separate sprites
                // are created, one for the animated photo and one for the popup picture.
                photo.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),new Vector2(0.5f,0.5f));
            }
            if (ShotPic != null)
            {
                ShotPic.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f,0.5f));
            }
            PlayTweenAnimation();
        }
        this.ShotPopUp.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets the photo to full opacity and unit scale before tweening, so each shot starts from
    /// the same state; over 0.5 s it shrinks to 63% width and 50% height while fading out, with
    /// InBack easing.
    /// </summary>
    void PlayTweenAnimation()
    {
		TakedPhoto.GetComponent<CanvasGroup>().alpha = 1;
		TakedPhoto.localScale = Vector2.one;
        // SetUpdate(true) runs the tweens on unscaled time, so they still play when Time.timeScale
        // is zero.
        TakedPhoto.DOScaleX(0.63f, 0.5f).SetUpdate(true).SetEase(DG.Tweening.Ease.InBack);
        TakedPhoto.DOScaleY(0.5f, 0.5f).SetUpdate(true).SetEase(DG.Tweening.Ease.InBack);
        TakedPhoto.GetComponent<CanvasGroup>().DOFade(0,0.5f).SetUpdate(true).SetEase(DG.Tweening.Ease.InBack);
    } 
    /// <summary>
    /// 關閉截圖UI
    /// </summary>
    public void CloseShotUI()
    {
        this.ShotUI.gameObject.SetActive(false);
        CloseFlashlight();
        // Cancels any pending Invoke of CloseFlashlight on this component, since the flash has
        // just been hidden.
        CancelInvoke("CloseFlashlight");
    }

    /// <summary>
    /// 關閉截圖確認，介紹可以重新開始攝影的功能了，解除loading
    /// </summary>
    public void CloseShotPOP(bool isActive)
    {
        // Only a true argument re-arms ScreenShotManager; the loading flag and the popup sprites
        // below are cleared in both cases.
        if (isActive)
        {
            ScreenShotManager.main.IsReadyForShot = isActive;      //準備好截屏
            ScreenShotManager.main.SetCameraAndButtton(isActive);  //設置（攝像頭和下方功能按鈕）激活
        }
        ZenretecCreate.main.IsLoading = false;
        
        this.ShotPopUp.gameObject.SetActive(false);
        // The sprites are released so these images no longer reference the texture from the last
        // shot.
        if(this.TakedPhoto.GetComponent<Image>())
        {            
            this.TakedPhoto.GetComponent<Image>().sprite = null;
        }
        if (this.ShotPic)
        {
            this.ShotPic.sprite = null;
        }
    }

    //設置分享好友列表按鈕是否激活
    public void SetShareFriendsBtn()
    {
        if (shareAndSaveBtn != null)
        {
            // The button is shown first and hidden again when the friend list from DataPool is
            // null or empty, so sharing is offered only when at least one friend exists.
            shareAndSaveBtn.gameObject.SetActive(true);
            List<FriendDataModel> dataList = DataPool.GetFriendDataList();
            if (dataList == null || dataList.Count <= 0)
            {
                shareAndSaveBtn.gameObject.SetActive(false);
            }
        }
        
    }
}
