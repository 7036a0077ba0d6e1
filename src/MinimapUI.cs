/*
 * Drives the minimap's on-screen controls. It wires buttons and toggles to the MiniMap and
 * WorldMap components, slides the minimap panel in and out with DOTween, and switches a
 * full-screen mode that raises the canvas sorting order and fades in the zoom buttons. Awake sets
 * everything up and schedules a close, so the minimap starts hidden. Opening and closing share
 * OpenCloseTweener, and each new slide kills the running one first. The enabled flag on
 * MiniMap.Instance decides whether the open button opens or closes the map. Opening also
 * broadcasts a chat-or-map event, and that event closes the minimap whenever another sender raises
 * it with a value other than 1.
 */
#pragma warning disable 0436
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FenreLin.Event;
using FenreLin.Language;

/// <summary>
/// 描述：Woogi世界小地图的交互界面
/// </summary>
public class MinimapUI : SingletonBehaviour<MinimapUI>
{
    //按钮组
    public Button minimapOpenBtn; //打开小地图按钮
    public Button minimapCloseBtn; //关闭小地图
    public Button minimapFullScreenOpenBtn; //打开大地图按钮
    public Button minimapFullScreenCloseBtn; //关闭大地图
    public Button worldmapOpenBtn; //打开世界地图按钮
    public Button zoomInBtn, zoomOutBtn; //缩放地图
    public Button northBtn, eastBtn, southBtn, westBtn; //上下左右按钮

    public Transform bottonBar;
    public Text mapPos;
    public Text mapName;

    //Toggle Group
    [Header("Icon Group")]
    public Toggle WoogisToggle;
    public Toggle PlaysToggle;
    public Toggle OresToggle;
    public Toggle NPCsToggle;
    public Toggle BuildingsToggle;
    public Toggle OthersToggle;

    //Scroll Button
    public Button ScrollUp;
    public Button ScrollDown;
    //图标组
    public ScrollRect ScrollView;
    public RectTransform LeftInfoPanel;
    private CanvasGroup BtnsZoomCG;
    private Animator anim;
    //基础配置
    public MiniMap miniMap;
    public WorldMap WorldMap;


    public float MinimapCameraMove = 10f;
    //行为数据
    public Tweener OpenCloseTweener;
    /// <summary>
    /// Canvas sorting order saved when full screen is entered and restored when it is left; it
    /// stays -1 until full screen is first entered.
    /// </summary>
    private int MiniMapSortingOrder = -1;

    private void Awake()
    {
        Instance = this;

        //右上角按钮
        if (minimapFullScreenCloseBtn)
            minimapFullScreenCloseBtn.onClick.AddListener(CloseMinimapFullScreen);
        if (minimapFullScreenOpenBtn)
        {
            minimapFullScreenOpenBtn.onClick.AddListener(OpenMinimapFullScreen);
            minimapFullScreenOpenBtn.gameObject.AddGameObjectFloatStringTips(
                this.Lang("BUTTON_TIPS_MAP_FULL_SCREEN"));

        }

        if (minimapCloseBtn)
        {
            minimapCloseBtn.onClick.AddListener(CloseMinimap);
            minimapCloseBtn.gameObject.AddGameObjectFloatStringTips(
                this.Lang("BUTTON_TIPS_MAP_CLOSE_MINIMAP"));
        }

        if (minimapOpenBtn)
        {
            minimapOpenBtn.onClick.AddListener(OpenMinimap);
            minimapOpenBtn.gameObject.AddGameObjectFloatStringTips(
                this.Lang("BUTTON_TIPS_MAP_OPEN_MINIMAP"));
        }

        if (worldmapOpenBtn)
        {
            worldmapOpenBtn.onClick.AddListener(WorldMap.OpenWorldMap);
            worldmapOpenBtn.gameObject.AddGameObjectFloatStringTips(
                this.Lang("BUTTON_TIPS_MAP_OPEN_WORLDMAP"));
        }

        if (zoomInBtn)
            zoomInBtn.onClick.AddListener(PlusHeight);
        if (zoomOutBtn)
            zoomOutBtn.onClick.AddListener(MinusHeight);


        if (ScrollUp)
            ScrollUp.onClick.AddListener(() => { ScrollView.verticalNormalizedPosition += 0.1f; });
        if (ScrollDown)
            ScrollDown.onClick.AddListener(() => { ScrollView.verticalNormalizedPosition -= 0.1f; });

        if (WoogisToggle)
            WoogisToggle.onValueChanged.AddListener(b => { RefreshMinimap(MMItemGroupEnum.Woogis, b); });
        if (PlaysToggle)
            PlaysToggle.onValueChanged.AddListener(b => { RefreshMinimap(MMItemGroupEnum.Plays, b); });
        if (OresToggle)
            OresToggle.onValueChanged.AddListener(b => { RefreshMinimap(MMItemGroupEnum.Ores, b); });
        if (NPCsToggle)
            NPCsToggle.onValueChanged.AddListener(b => { RefreshMinimap(MMItemGroupEnum.Npcs, b); });
        if (BuildingsToggle)
            BuildingsToggle.onValueChanged.AddListener(b => { RefreshMinimap(MMItemGroupEnum.Buildings, b); });
        if (OthersToggle)
            OthersToggle.onValueChanged.AddListener(b => { RefreshMinimap(MMItemGroupEnum.Others, b); });


        anim = GetComponent<Animator>();

        // Reads the CanvasGroup on the zoom buttons' parent without a null check, so zoomInBtn
        // must be assigned; the full-screen methods fade this group.
        BtnsZoomCG = zoomInBtn.transform.parent.GetComponent<CanvasGroup>();
        // Sets the starting height; NotifyUIHeightChange inverts the value, so with minHeight 10
        // and maxHeight 100 the map gets 80.
        NotifyUIHeightChange(30f);
        // The delayed close slides the panel off and clears the enabled flag, so the minimap
        // starts hidden.
        Invoke("CloseMinimap", 0.1f);

        if (OresToggle)
            OresToggle.gameObject.SetActive(false);

        // OnClose reacts to this event from other senders; OpenMinimap sends it with 1, which
        // OnClose ignores.
        EventDispatcher.Instance.AddEventListener(CommonEventType.OPEN_CHATORMAP, this, OnClose);
    }

    private void Update()
    {
        if (Input.GetKeyDown(miniMap.ToogleKey))
        {
            ToggleMinimapFullScreen();
        }
    }

    /// <summary>
    ///     根据类型来刷新Minimap
    /// </summary>
    public void RefreshMinimap(MMItemGroupEnum itemGroup, bool IsShow)
    {
        // Null entries are skipped, and items of other groups are left as they are.
        for (var i = 0; i < miniMap.ItemsList.Count; i++)
        {
            var item = miniMap.ItemsList[i];
            if (item && item.ItemGroup == itemGroup)
            {
                if (IsShow)
                    item.ShowItem();
                else
                    item.HideItem();
            }
        }
    }


    public bool IsShowItemGroup(MMItemGroupEnum itemGroup)
    {
        // Any group without a case below reports true.
        var b = true;
        switch (itemGroup)
        {
            case MMItemGroupEnum.Woogis:
                b = WoogisToggle.isOn;
                break;
            case MMItemGroupEnum.Plays:
                b = PlaysToggle.isOn;
                break;
            case MMItemGroupEnum.Ores:
                b = OresToggle.isOn;
                break;
            case MMItemGroupEnum.Npcs:
                b = NPCsToggle.isOn;
                break;
            case MMItemGroupEnum.Buildings:
                b = BuildingsToggle.isOn;
                break;
            case MMItemGroupEnum.Others:
                b = OthersToggle.isOn;
                break;
        }

        return b;
    }


    public void UpdateMapPos(Vector3 _mapPos)
    {
        var str = string.Format("x={0} y={1} z={2}", _mapPos.x, _mapPos.y, _mapPos.z);
        if (mapPos)
            mapPos.text = str;
        // The same text also goes to the main panel's MapPos field, whether or not the local label
        // exists.
        UIManager.Instance.Txt(PanelEnum.MainPlane, "MapPos", str);
    }

    public void UpdateMapName(string _mapName)
    {
        // An empty or null name clears both labels instead of looking up a localized value.
        var str = "";
        if (!string.IsNullOrEmpty(_mapName))
            str = LanguageManager.Instance.GetLanguageValue(PanelEnum.CityAndVillageName, _mapName);
        if (mapName)
            mapName.text = str;
        UIManager.Instance.Txt(PanelEnum.MainPlane, "MapName", str);
    }

    public void ShowHideMainButtons(bool isShow)
    {
        if (anim)
            anim.SetBool("Show", isShow);
    }

    #region 小地图全屏操作

    public void ToggleMinimapFullScreen()
    {
        // Precedence: close minimap full screen first, otherwise close the world map, otherwise
        // open full screen, but only while the world map is not mid-resize.
        if (miniMap.IsFullScreen)
            CloseMinimapFullScreen();
        else if (WorldMap.Instance.IsFullScreen)
            WorldMap.Instance.CloseWorldMap();
        else if (!WorldMap.Instance.IsSizeChanging)
            OpenMinimapFullScreen();
    }

    public event Action<MMIconEnum> OnItemClickHander;

    public void OpenMinimapFullScreen()
    {
        // Does nothing while the minimap is closed.
        if (!MiniMap.Instance.IsMiniMapEnable) return;
        miniMap.OpenMinimapFullScreen();
        // Checked after the call because MiniMap may not enter full screen; in that case nothing
        // here changes.
        if (miniMap.IsFullScreen)
        {
            // Saved before raising to 100 so CloseMinimapFullScreen can restore it.
            MiniMapSortingOrder = miniMap.m_Canvas.sortingOrder;
            miniMap.m_Canvas.sortingOrder = 100;
            // Killing running fades first stops an earlier close fade from finishing later and
            // turning off raycasts on the visible buttons.
            BtnsZoomCG.DOKill();
            ShowHideMainButtons(false);
            // Raycasts are turned on only after the fade reaches full opacity.
            BtnsZoomCG.DOFade(1f, 0.5f).OnComplete(() => { BtnsZoomCG.blocksRaycasts = true; });
            // 禁止上下左右方向盘的自动移动
            ZenretecKeyBoard.AddForbid3DScreenEventAnswer(gameObject);
            // These registrations on this object are removed in CloseMinimapFullScreen, so the two
            // methods must stay paired.
            ZenretecKeyBoard.AddForbidVirtualKeyboardEventAnswer(gameObject, false);
        }
    }

    public void CloseMinimapFullScreen()
    {
        if (!MiniMap.Instance.IsMiniMapEnable) return;
        miniMap.CloseMinimapFullScreen();
        if (!miniMap.IsFullScreen)
        {
            miniMap.m_Canvas.sortingOrder = MiniMapSortingOrder;
            BtnsZoomCG.DOKill();
            ShowHideMainButtons(true);
            BtnsZoomCG.DOFade(0f, 0.5f).OnComplete(() => { BtnsZoomCG.blocksRaycasts = false; });
            ZenretecKeyBoard.Remove3DScreenEventAnswer(gameObject);
            ZenretecKeyBoard.RemoveVirtualKeyboardEventAnswer(gameObject);
        }
    }

    #endregion

    #region Minimap小地图操作

    public void CloseMinimap()
    {
        // Deactivates this whole UI object at once, before the slide; the tween itself runs on
        // MMUIRoot.
        ShowHideButtons(false);
        OpenCloseTweener?.Kill();
        // Slides 500 units left of the docked position over 0.5 s and turns the minimap off only
        // on completion, so a slide killed by a later open never clears the flag.
        OpenCloseTweener = miniMap.MMUIRoot
            .DOAnchorPos(miniMap.GetMiniMapPosition + new Vector2(-500, 0), 0.5f)
            .OnComplete(() => { OpenOrCloseMinimap(false); });
    }

    public void OpenMinimap()
    {
        // If the minimap is already open, the button acts as a close toggle.
        if (MiniMap.Instance.IsMiniMapEnable)
        {
            CloseMinimap();
            return;
        }

        // The panel is enabled and activated before the slide so it is visible while moving in;
        // the buttons appear only after it arrives.
        OpenOrCloseMinimap(true);
        OpenCloseTweener?.Kill();
        OpenCloseTweener = miniMap.MMUIRoot
            .DOAnchorPos(miniMap.GetMiniMapPosition, 0.5f)
            .OnComplete(() => { ShowHideButtons(true); });

        // Value 1 marks the minimap as the sender, so its own OnClose ignores it.
        EventDispatcher.Instance.DispatchEvent(CommonEventType.OPEN_CHATORMAP, 1);
    }

    public void ShowHideMinimap(bool isShow)
    {
        // Hiding also makes the open button non-interactable, so the user cannot reopen the map.
        if (minimapOpenBtn) minimapOpenBtn.interactable = isShow;
        if (isShow)
            OpenMinimap();
        else
            CloseMinimap();
    }

    private void ShowHideButtons(bool show)
    {
        gameObject.SetActive(show);
    }

    private void OpenOrCloseMinimap(bool isOpen)
    {
        MiniMap.Instance.IsMiniMapEnable = isOpen;
        if (miniMap.MMUIRoot) miniMap.MMUIRoot.gameObject.SetActive(isOpen);
        if (isOpen)
        {
            // The background sprite is loaded on each open and released on close, where unused
            // assets are then unloaded.
            var back = ResourceManager.Load<Sprite>("UI/Maps/map");
            MiniMap.Instance.SetBackGroundBG(back);
        }
        else
        {
            MiniMap.Instance.SetBackGroundBG(null);
            Resources.UnloadUnusedAssets();
        }
    }

    #endregion

    public void PlusHeight()
    {
        // Zooming in lowers the UI height by scrollSensitivity. With Height 50, sensitivity 5, min
        // 10 and max 100, the clamped 45 becomes a map height of 65.
        ChangeHeight(-miniMap.scrollSensitivity);
        MiniMap.Instance.ZoomBy(0.1f);
    }

    public void MinusHeight()
    {
        ChangeHeight(miniMap.scrollSensitivity);
        MiniMap.Instance.ZoomBy(-0.1f);
    }

    public void ChangeHeight(float scrollSensitivity)
    {
        // Clamping keeps the UI value within minHeight to maxHeight before it is inverted.
        var _height = Mathf.Clamp(miniMap.Height + scrollSensitivity, miniMap.minHeight, miniMap.maxHeight);
        NotifyUIHeightChange(_height);
    }

    public void NotifyUIHeightChange(float height)
    {
        // Mirrors the value inside the range: a height h maps to max + min - h, so the two ends
        // swap.
        var mmHeight = miniMap.maxHeight + miniMap.minHeight - height;
        miniMap.ChangeHeight(mmHeight);
    }



    public void OnLeftInfoPanelItemClick(int IconEnum)
    {
        // The int is cast directly to MMIconEnum with no range check and then forwarded to
        // OnItemClickHander subscribers.
        var iconEnum = (MMIconEnum)IconEnum;
        Debug.Log("IconEnum=" + iconEnum);
        if (OnItemClickHander != null) OnItemClickHander(iconEnum);
    }

    protected void OnClose(EventMessage info)
    {
        // Messages without data are ignored; any data other than 1 closes the minimap.
        if (info.CheckData())
        {
            if ((int)info.Data != 1)
            {
                CloseMinimap();
            }
        }
    }

    protected override void OnDestroy()
    {
        // Removes every listener this object registered, including the OPEN_CHATORMAP one from
        // Awake.
        EventDispatcher.Instance.RemoveAllEventListener(this);
        anim = null;
        miniMap = null;
        WorldMap = null;
        BtnsZoomCG = null;
        ScrollView = null;
        LeftInfoPanel = null;
        mapPos = mapName = null;
        WoogisToggle = PlaysToggle = OthersToggle = OresToggle = NPCsToggle = BuildingsToggle = null;
        OpenCloseTweener = null;
        zoomOutBtn = zoomInBtn = worldmapOpenBtn = westBtn = southBtn = ScrollUp
            = ScrollDown = northBtn = eastBtn = minimapCloseBtn
                = minimapOpenBtn = minimapFullScreenOpenBtn = minimapFullScreenCloseBtn = null;
        base.OnDestroy();
    }
}
