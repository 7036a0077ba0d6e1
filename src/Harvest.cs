using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using MelvaVo;
using FenreLin.Language;

public class Harvest : MonoBehaviour
{
    /// <summary>
    /// Digit displays found among this object's children; filled on first use by GetItem and then
    /// reused by every ChangeNumber call.
    /// </summary>
    NumberChar[] charGoArray;

    /// <summary>
    /// Running total shown by the digits; ChangeNumber adds to it rather than replacing it.
    /// </summary>
    [HideInInspector]
    public int currentNumber;
    [HideInInspector]
    public int itemId;
    /// <summary>
    /// Set to true by Init and cleared only when the flight tween toward the destination starts.
    /// </summary>
    [HideInInspector]
    public bool isWait;

    public Image icon;
    public RectTransform rectf;
    public bool isPlayHarvestSound = true;
    /// <summary>
    /// An earlier Harvest that PlayToBag pushes along through ImmediateExecution at the start and
    /// end of this object's first move.
    /// </summary>
    Harvest prevHarvest;
    Tweener tweener;
    enum TweenState
    {
        normal,
        play
    }
    /// <summary>
    /// Reset to normal by SetState for each new tween, and set to play by that tween's OnPlay
    /// callback.
    /// </summary>
    TweenState state;
    private void OnDestroy()
    {
        #region 先把Unity的對象Ref設定為Null
        icon = null;
        rectf = null;
        tweener = null;
        prevHarvest = null;
        charGoArray = null;
        #endregion
    }


    private void Start()
    {
        UIManager.Instance.LoadGameObject("Effect/Effect/UI/UI_Harvest", this.transform);
    }

    void GetItem()
    {
        if (charGoArray == null)
        {
            charGoArray = GetComponentsInChildren<NumberChar>();
        }
    }

    /// <summary>
    /// Must be called after tweener is reassigned, so that state follows the current tween and not
    /// an old one.
    /// </summary>
    void SetState()
    {
        if (tweener != null)
        {
            state = TweenState.normal;
            tweener.OnPlay(delegate ()
            {
                state = TweenState.play;
            });
        }
    }

    void ExecutPrevHarvest()
    {
        if (prevHarvest != null)
        {
            prevHarvest.ImmediateExecution();
        }
    }

    public void ImmediateExecution()
    {
        // Only a tween that reports playing but has not yet fired OnPlay is restarted; finished,
        // stopped or already running tweens are left alone.
        if (tweener != null && tweener.IsPlaying() && state != TweenState.play)
        {
            tweener.Restart();


        }
    }

    /// <summary>
    /// 初始化Harvest的圖示與狀態
    /// </summary>
    /// <param name="itemData">服務器送來的物品說明</param>
    /// <param name="prevHarvest">上一個播放動畫,之後必須要被強制播放完整的Harvest物件</param>
    /// <param name="position">Harvest的物件位置</param>
    /// <param name="txt">欲顯示文字</param>
    /// <param name="number">數量</param>
    /// <param name="isScreenPos">是否是Screen Pos</param>
    /// <param name="isPlaySFX">是否播放機率掉落音效</param>
    public void Init(Harvest prevHarvest, ItemData itemData, Vector3 position,
        string txt = "", int number = 1, bool isScreenPos = false, bool isPlaySFX = true)
    {
        isWait = true;
        isPlayHarvestSound = isPlaySFX;
        itemId = int.Parse(itemData.id);
        this.prevHarvest = prevHarvest;
        string itemName = ItemManager.GetItemName(itemData.name, itemData.plural, number, true);
        itemName = itemName == null ? "" : itemName;
        // The localized text is a format string with {0} as the count and {1} as the item name,
        // e.g. "Got {0} {1}" with number 3 and name "Apples" gives "Got 3 Apples".
        string labelText = string.Format(this.Lang(txt), number, itemName);

        // A tip is shown only when the formatted text is not empty.
        if (labelText != "")
        {
            this.ShowTips(labelText, StringType.positive);
        }

        if (this.isPlayHarvestSound) {
            PlaySound.Play2DSound(SoundURLConfig.Instance.POSITIVE);
        }

        SocktProtocol.SendSystemMessageToOtherPlayer m = new SocktProtocol.SendSystemMessageToOtherPlayer();
        m.item_id = itemData.id;
        // The untranslated txt and the count as text are sent to other players, not the formatted
        // labelText.
        m.msg_array = new string[] { txt, number.ToString(), "itemName" };
        SocketManager.Instance.SendNetworkMessage(m);
        if (icon != null)
        {
            icon.sprite = UIManager.Instance.GetIcon(itemData.GetIconPath());
        }
        else
        {
            Debug.Log("[Harvest.Init] = icon is null!");
        }
        // When isScreenPos is true, position is converted by UIManager before being placed on
        // rectf; otherwise it is used directly.
        if (isScreenPos)
        {
            rectf.position = UIManager.SpaceWorldPositionToUIWorldPosition(this.transform, position);
        }
        else
        {
            rectf.position = position;
        }
        // A count of zero hides the icon's children instead of showing a 0.
        if (number != 0)
        {
            ChangeNumber(number);
            
        }
        else
        {
            HideValue();
        }
    }

    /// <summary>
    /// 改變道具欲顯示的數值,會直接加峰指定值
    /// </summary>
    public void ChangeNumber(int value)
    {
        currentNumber += value;
        if (currentNumber < 0)
        {
            Debug.LogWarning("[Harvest.ChangeNumber] currentNumber = " + currentNumber);
        }
        this.GetItem();
        // Each character of the total maps to one digit display in order, e.g. a total of 12
        // activates the first two displays with 1 and 2 and hides the rest.
        char[] charArr = currentNumber.ToString().ToCharArray();
        // If there are more digits than displays, the total is still kept but the shown digits
        // stay as they were.
        if (charArr.Length > charGoArray.Length)
        {
            Debug.LogWarning("[Harvest.ChangeNumber] currentNumber length = " + charArr.Length + "_ value =" + currentNumber);
            return;
        }
        for (int i = 0; i < charArr.Length; i++)
        {
            charGoArray[i].gameObject.SetActive(true);
            charGoArray[i].SetValue(int.Parse(charArr[i].ToString()));

        }

        for (int i = charArr.Length; i < charGoArray.Length; i++)
        {
            charGoArray[i].gameObject.SetActive(false);
        }

    }

    public void HideValue()
    {
        // Every child of the icon is hidden, whatever its type.
        int length = icon.transform.childCount;
        for (int i = 0; i < length; i++)
        {
            icon.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void ShowHarvestV3(Vector3 startPosition, Vector3 destination, int item_id)
    {
        // The V1, V2 and V3 variants all skip the bounce and go straight to PlayToBag with a 0.3
        // second first move.
        PlayToBag(startPosition, destination, 0.3f);
    }

    public void ShowHarvestV2(Vector3 startPosition, Vector3 endPosision)
    {
        PlayToBag(startPosition, endPosision, 0.3f);
    }

    public void ShowHarvestV1(Vector3 startPosition, Vector3 destination)
    {
        PlayToBag(startPosition, destination, 0.3f);
    }

    public void ShowHarvest(Vector3 startPostion, Vector3 destination)
    {
        // Bounces the scale to 1 over 0.5 seconds, independent of timeScale, then starts the move
        // to the bag.
        tweener = rectf.transform.DOScale(1f, .5f).SetUpdate(true);
        tweener.SetEase(Ease.OutBounce).OnComplete(delegate ()
        {
            PlayToBag(startPostion, destination, 0.3f);
        });

    }

    /// <summary>
    /// Moves in two legs: a quick move to the first position, then a delayed flight to the
    /// destination, followed by a shrink and destroy.
    /// </summary>
    void PlayToBag(Vector3 zenretecPostion, Vector3 destination, float value = 0.3f)
    {
        ExecutPrevHarvest();
        tweener = transform.DOMove(zenretecPostion, value).OnComplete(delegate ()
        {
            ExecutPrevHarvest();

            float yaosi = 0.8f;
            // The second leg lasts 0.8 seconds and begins after a 0.5 second delay.
            tweener = transform.DOMove(destination, yaosi);

            tweener.SetDelay(.5f).SetUpdate(true);
            SetState();
            tweener.OnStart(delegate ()
            {
                isWait = false;
            });
            tweener.OnComplete(delegate ()
            {
                // At the destination, the bag data is refreshed and the object shrinks to zero
                // over 0.2 seconds after a 0.3 second delay, then it is destroyed.
                tweener = transform.DOScale(0, 0.2f);
                Shop3DManager.Instance.GetBagData();
                tweener.SetDelay(.3f).SetEase(Ease.OutBounce).OnComplete(delegate ()
                {
                    
                    if (this.isPlayHarvestSound) {
                        PlaySound.Play2DSound(SoundURLConfig.Instance.INTO_BAG);

                    }
                    
                    Destroy(gameObject);
                });
            });
            tweener.SetUpdate(true);
        });
        // These two calls apply to the first-leg tween; the later tweens are set up inside its
        // callbacks.
        tweener.SetUpdate(true);
        SetState();
    }




}
