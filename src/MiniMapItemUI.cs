/*
 * Shows one map marker and handles pointer input on it. Awake caches the Animator, RawImage,
 * Button and a child label; Init, run on enable and again once MiniMapItem links itself, sets the
 * opening animation and keeps village and city labels open. Pressing shows a floating tip near the
 * pointer, and releasing, leaving or deselecting closes the label and hides the tip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// UI Icon item on minimap
/// 显示小地图icon元素，点击处理等...
/// </summary>
public class MiniMapItemUI : MonoBehaviour,
                             IDeselectHandler,
                             IPointerDownHandler,
                             IPointerUpHandler,
                             IPointerExitHandler
{

    public MiniMapItem MapItem;

    [Header("UI")]
    public RawImage Graphic;


    private Text InfoText;
    private Button thisBtn;

    private Animator Anima;


    private void Awake()
    {
        Anima = this.GetComponent<Animator>();
        Graphic = this.GetComponent<RawImage>();
        // The icon prefab must have a child named Text; otherwise Awake throws when it reaches
        // GetComponent.
        InfoText = transform.Find("Text").GetComponent<Text>();
        thisBtn = GetComponent<Button>();
    }

    void OnEnable()
    {
        Init();
    }
    #region //初始化，用来打开或关闭动画

    public void Init()
    {
        if (InfoText)//landmark,city UI..
        {
            InfoText.gameObject.SetActive(false);
        }
        // Village and city markers open their label at once.
        if (MapItem)
        {
            if (MapItem.IconEnum == MMIconEnum.Village || MapItem.IconEnum == MMIconEnum.City)
            {
                OpenInfo();
            }
        }
        //初始化打开动画..
        if (MapItem)
        {
            ShowAnima(MapItem.m_ItemEffect);

        }
        // Markers in the Others group keep a white pressed colour.
        if (MapItem && MapItem.ItemGroup == MMItemGroupEnum.Others)
        {
            var newColorBlock = thisBtn.colors;
            newColorBlock.pressedColor = Color.white;
            thisBtn.colors = newColorBlock;
        }
    }

    //UI显示或隐藏
    public void ShowHideItem(bool show)
    {
        this.gameObject.SetActive(show);
        // Labels of other types are forced closed, while village and city labels keep their state.
        if (InfoText && MapItem
            && MapItem.IconEnum != MMIconEnum.Village
            && MapItem.IconEnum != MMIconEnum.City)
        {
            InfoText.gameObject.SetActive(false);
        }
    }

    private void OpenInfo()
    {
        //关闭默认的动画
        ShowAnima(ItemEffect.None);
        // Moves the icon to the top so its open label is not covered by other icons.
        this.transform.SetAsLastSibling();
        InfoText.text = MapItem.GetInfo();
        InfoText.gameObject.SetActive(true);
        if (Anima)
        {
            Anima.SetBool("Open", true);
        }
    }

    private void CloseInfo()
    {
        //恢复缩小或旋转
        ShowAnima(MapItem.m_ItemEffect);
        // Village and city labels stay open after a release.
        if (Anima && MapItem && MapItem.IconEnum != MMIconEnum.Village && MapItem.IconEnum != MMIconEnum.City)
        {
            Anima.SetBool("Open", false);
        }

        HideTips();
    }

    #endregion

    #region 动画部分

    //设置打开动画
    public void ShowAnima(ItemEffect m_Effect)
    {
        // Animator parameters are written only while the object is active in the hierarchy.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (Anima != null)
        {
            Anima.SetInteger("Type", (int)m_Effect);
        }
    }

    //删除图标，可替换为死亡图标
    public void DestroyIcon(float delay = 0, Texture death = null)
    {
        if (death != null)
        {
            Graphic.texture = death;
        }

        // A delay of 0 still waits until the end of the frame; any death texture shows until then.
        Destroy(gameObject, delay);//删除..
    }

    #endregion



    #region //点击相应
    ////到开始状态
    public void OnDeselect(BaseEventData eventData)
    {  
        CloseInfo();
    }

    //for mm item click resonpse. show tips with local position..
    public void OnPointerDown(PointerEventData eventData)
    {  
        var info = MapItem.GetInfo();
        Vector2 pos;//local position convert from screenpoint...
        // Ores-group items are the chunks' OreMapItems, and the press point in icon-local space
        // chooses the text.
        if (MapItem.ItemGroup == MMItemGroupEnum.Ores
            && RectTransformUtility.ScreenPointToLocalPointInRectangle(
            this.GetComponent<RectTransform>(), eventData.pressPosition, eventData.pressEventCamera, out pos))
        {
            info = ((OreMapItem)MapItem).GetInfo(pos);
        }
        // Shows the tip at the current pointer position.
        ShowTipsToPostion(true, eventData.position, info );

    }
    public void OnPointerUp(PointerEventData eventData)
    {
        CloseInfo();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        CloseInfo();
    }

    #endregion


    #region //出现Tips

    OreFloatTips  oreFloatTips; 
    void ShowTipsToPostion(bool show, Vector2 postion, string info = "")
    {
        if (string.IsNullOrEmpty(info))
        {
            return;
        }
        // The tips panel is looked up once and cached; empty info shows nothing.
        if (oreFloatTips == null)
        {
            oreFloatTips = UIManager.Instance.GetObject<OreFloatTips>(PanelEnum.TipsPlane, "OreFloatTips");
        }
        if (oreFloatTips)
        {
            oreFloatTips.Init(info); //设置tips的显示内容...
            oreFloatTips.ShowOrHide(show, postion); //设置出现的位置..
        }
    }

    void HideTips() //关闭显示tips.
    {
        if (oreFloatTips)
        {
            // The position argument is required by ShowOrHide, although this call only hides the
            // tip.
            oreFloatTips.ShowOrHide(false, (Vector2)Input.mousePosition);
        }
    }

    #endregion

    void OnDestroy()
    {
        Anima = null;
        Graphic = null; 
        thisBtn = null;
        MapItem = null;
        InfoText = null;
        oreFloatTips = null;
    }
     
    /// <summary>
    /// 因为不同缩放下，点击后的坐标在轴点不是一样的比例，调整轴点，让中心点在小地图上保持一个位置就好了
    /// </summary>
    public void SetInfoTextAnchor(Vector2 pos)
    {
        if (InfoText != null)
        {
           
            var rt = InfoText.rectTransform;
            // Anchors and pivot are set to the same normalized point and the offset to zero, so
            // that point of the label sits on that point of the icon. For example, (0.5, 0) puts
            // the label's bottom centre on the icon's bottom centre.
            rt.anchorMin = rt.anchorMax = rt.pivot = pos;
            InfoText.rectTransform.anchoredPosition = Vector3.zero;
        }
    } 
}
