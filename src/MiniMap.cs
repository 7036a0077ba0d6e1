/*
 * Keeps a UI map in step with a tracked target and the main camera, in two modes: a small map
 * centred on the target and a full-screen map the user can zoom, click and drag. Update turns the
 * player arrows to the camera's yaw every frame. Every INTERVAL frames it shifts the marker roots
 * so the target stays centred. OpenMinimapFullScreen and CloseMinimapFullScreen flip IsFullScreen,
 * resize the content through ToggleSize and set IsSizeChanging. FixedUpdate then eases MMUIRoot
 * toward the chosen size and position. MiniMapItem components register in ItemsList and place
 * their own icons by converting world positions with the same ratio.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using FenreLin.Language;

public partial class MiniMap : SingletonBehaviour<MiniMap>, IPointerClickHandler
{
    [SeparatorAttribute("General Settings")]
    /// <summary>
    /// Player to track
    /// </summary>
    public Transform m_Target;
    /// <summary>
    /// Root Canvas instance.
    /// </summary>
    public Canvas m_Canvas;

    /// <summary>
    /// Outer rect of the map; its size and anchored position are read in Start as the small-map
    /// layout and then animated between the two layouts.
    /// </summary>
    public RectTransform MMUIRoot;
    /// <summary>
    /// Viewport rect: click points are converted into its local space, and its Image holds the
    /// range mask sprite.
    /// </summary>
    public RectTransform ZoomRoot;
    public RawImage PlayerIcon;
    public Camera mainCamera;
    public Transform m_OutLine; //小地图外框
    [SerializeField]
    private Animator MinimapAnimator;
    /// <summary>
    /// The large map open or not.
    /// </summary>
    public bool IsFullScreen = false;
    /// <summary>
    /// Set by the open and close methods and cleared by MapSizeCcontroll once the map reaches its
    /// target position; while true, FixedUpdate keeps animating.
    /// </summary>
    public bool IsSizeChanging = false;
    /// <summary>
    /// Last camera Euler angles that were applied to the arrows, so the rotation is written only
    /// when the camera turns.
    /// </summary>
    private Vector3 LastTargetRotation;

    #region height
    [SeparatorAttribute("Height")]
    /// <summary>
    /// Start height.
    /// </summary>
    private float height = 30.0f;
    public float maxHeight = 80;
    public float minHeight = 10;

    /// <summary>
    /// Speed of change in height
    /// </summary>
    public int scrollSensitivity = 10;
    public float LerpHeight = 7;
    #endregion
    #region MapSetup
    [Tooltip("Keycode to toggle map size mode (max or min)")]
    public KeyCode ToogleKey = KeyCode.Tab;

    /// <summary>
    /// If you want to change position, also need to change anchored position.
    /// 大地图的SIZE
    /// </summary>
    [SeparatorAttribute("Map Rect")]
    public Vector2 FullMapSize = Vector2.zero;

    /// <summary>
    /// Size the outer rect is meant to have in the current mode: the small-map size unless full
    /// screen is open.
    /// </summary>
    public Vector2 MapSize
    {
        get
        {
            if (!IsFullScreen)
            {
                return MiniMapSize;
            }
            return FullMapSize;
        }
    }

    [SerializeField]
    private float worldPositionRatio=10f;//世界坐标 与 WorldMap 的换算比例

    public float WorldPositionRatio
    {
        get
        {
            return worldPositionRatio;
        }
    }

    /// <summary>
    /// WorldMap上的坐标转世界坐标。
    /// </summary>
    /// <param name="anchor"></param>
    /// <returns></returns>
    public Vector3 AnchorToWorldPosition(Vector2 anchor)
    {
        // World X and Z come from anchor X and Y, and world height is always 0. With a ratio of
        // 10, anchor (30, -20) maps to world (3, 0, -2).
        return new Vector3(anchor.x, 0, anchor.y) / WorldPositionRatio;
    }
    /// <summary>
    /// 世界坐标转WorldMap上的坐标。
    /// </summary>
    /// <param name="world"></param>
    /// <returns></returns>
    public Vector2 WorldToAnchorPosition(Vector3 world)
    {
        // The world Y component is dropped. With a ratio of 10, world (3, 5, -2) gives anchor (30,
        // -20).
        Vector3 anchor = world * WorldPositionRatio;
        return new Vector2(anchor.x, anchor.z);
    }

    /// <summary>
    /// Mini Map (Min)
    /// </summary>
    public Vector2 MiniMapSize = Vector2.zero;

    /// <summary>
    /// Static, so one value is shared by every instance; the full map is narrowed by this width and
    /// shifted right by it.
    /// </summary>
    public static float LeftInfoPanelWidth = 320;

    /// <summary>
    /// 大地图的位置
    /// </summary>
    Vector2 FullMapPosition = Vector2.zero;

    /// <summary>
    /// 最小地图的位置
    /// </summary>
    Vector2 MiniMapPosition = Vector2.zero;

    public Vector2 GetMiniMapPosition
    {
        get
        {
            return MiniMapPosition;
        }
    }

    /// <summary>
    /// Smooth Speed for MiniMap World Map transition.
    /// </summary>
    [Space(5)]
    [Tooltip("Smooth Speed for MiniMap World Map transition.")]
    public float LerpTransition = 7;
    #endregion

    public bool IsMiniMapEnable = true;
    /// <summary>
    /// List of UI Item for icons on map
    /// </summary>
    public List<MiniMapItem> ItemsList = new List<MiniMapItem>();

    /// <summary>
    /// Add does not check for duplicates, and Remove takes out only the first match, so an item
    /// registered twice stays listed after one removal.
    /// </summary>
    public void AddRemoveItem(MiniMapItem item, bool isAdd = true)
    {
        if (isAdd)
        {
            ItemsList.Add(item);
        }
        else
        {
            ItemsList.Remove(item);
        }
    }



    public float Height
    {
        get
        {
            return height;
        }
    }

    [SerializeField]
    public bool IsRotationChange
    {
        get
        {
            // False when there is no camera, which keeps PlayerRotationControll from reading a
            // null transform.
            return mainCamera != null && LastTargetRotation != mainCamera.transform.eulerAngles;
        }
    }

    //设置世界地图的背景图
    public void SetBackGroundBG(Sprite spite)
    {
        backgroundImage.sprite = spite;
    }

    /// <summary>
    /// Runs as a coroutine so the full-map size can be read one frame later, after the canvas and
    /// map items have initialised.
    /// </summary>
    IEnumerator Start()
    {
        GetMiniMapSize();

        //UI坐标和世界坐标关系调整
		if(backgroundImage != null)
		{
			// The background is sized in anchor units, which is a fixed world extent multiplied by
			// the same ratio used by WorldToAnchorPosition.
			backgroundImage.rectTransform.sizeDelta = new Vector2(20048, 20048) * worldPositionRatio;//地图边框和世界坐标的比例..
		}
        //等到所有的MapItem初始化结束
        //这里还是等到每一帧结束能后，这样MapItem初始化结束后
        yield return 0;
        GetFullMapSize();
    }

    /// <summary>
    /// The size animation runs here at the fixed step, so Time.deltaTime inside MapSizeCcontroll is
    /// the fixed delta.
    /// </summary>
    void FixedUpdate()
    {
        if (!IsMiniMapEnable)
        {
            return;
        }

        if (IsSizeChanging)
        {
            MapSizeCcontroll();
        }
    }

    void Update()
    {
        // Called before the enable check, so the arrows keep following the camera even when the
        // map is disabled.
        PlayerRotationControll();

        if (!IsMiniMapEnable)
        {
            return;
        }

        if (!m_Target || !PlayerIcon)
        {
            return;
        }


        // Throttles re-centring: with INTERVAL frames per update, the marker roots move only on
        // every INTERVAL-th frame.
        frameCount++;
        if (frameCount < INTERVAL)
        {
            return;
        }
        frameCount = 0;

        // In full-screen mode, content position is driven by zoom, click and drag instead of the
        // target.
        if (!IsFullScreen)
        {
            SetMapContentAnchor();
        }
    }

    /// <summary>
    /// Must run before any animation starts, because it captures the editor layout of MMUIRoot as
    /// the small-map target.
    /// </summary>
    private void GetMiniMapSize()
    {
        //最小地图的尺寸
        MiniMapSize = MMUIRoot.sizeDelta;
        MiniMapPosition = MMUIRoot.anchoredPosition;
    }

    private void GetFullMapSize()
    {
        RectTransform mainroot = m_Canvas.GetComponent<RectTransform>();
        // The full map fills the root canvas minus the left info panel. For example, a 1920×1080
        // canvas gives (1600, 1080) placed at (320, 0).
        FullMapSize = mainroot.sizeDelta - new Vector2(LeftInfoPanelWidth, 0);
      
        FullMapPosition = new Vector2(LeftInfoPanelWidth, 0);
    }

    /// <summary>
    /// Skips entries whose objects were destroyed but not yet unregistered.
    /// </summary>
    public void UpdateMapItem()
    {
        for (int i = 0; i < ItemsList.Count; i++)
        {
            MiniMapItem item = ItemsList[i];
            if (item)
            {
                item.OnUpdatePosition();
            }
        }
    }
    /// <summary>
    /// Maps camera yaw to a rotation about UI Z. A yaw of 90 degrees becomes a Z rotation of -90,
    /// so the arrow turns with the view.
    /// </summary>
    private void PlayerRotationControll()
    {
        //Canera Rot Y--> Local Rot Z
        if (mainCamera == null)
        {
            // Falls back to the main camera when none was assigned.
            mainCamera = Camera.main;
        }
        if (!IsRotationChange) return;
        {
            LastTargetRotation = mainCamera.transform.eulerAngles;
            Vector3 rot = Vector3.zero;
            rot.z = -mainCamera.transform.eulerAngles.y;

            if (PlayerIcon != null)
            {
                PlayerIcon.rectTransform.transform.eulerAngles = rot;
            }
           
            //小地图小箭头
            UIManagerEx.GetRectTransform(UIManager.Instance,  PanelEnum.MainPlane, "PlayerIcon").transform.eulerAngles = rot;
        }
    }

    private void MapSizeCcontroll()
    {
        if (!IsSizeChanging)
        {
            return;
        }
        // Starts from the small-map layout and switches to the full-map layout when full screen is
        // open.
        Vector2 size = MiniMapSize;
        Vector2 newPosition = MiniMapPosition;
        if (IsFullScreen)
        {
            size = FullMapSize;//大地图的大小
            newPosition = FullMapPosition;
        }

        RectTransform rect = MMUIRoot;
        // Each step closes a fixed fraction of the remaining gap. With a fixed delta of 0.02 and
        // LerpTransition 7, that is 14% per step, so the motion slows as it nears the target.
        rect.sizeDelta = Vector2.Lerp(rect.sizeDelta, size, Time.deltaTime * LerpTransition);
        rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, newPosition, Time.deltaTime * LerpTransition);

        //动画结束时，停止设置大小... 当前距离和绝对位置小于0.01时，说明已经到达指定的最终位置
        if (Vector2.SqrMagnitude(rect.anchoredPosition - newPosition) > 0.01f)
        {
            IsSizeChanging = true;
        }
        else
        {
            IsSizeChanging = false;
        }
    }


    //打开大地图
    public void OpenMinimapFullScreen()
    {
        // Must be set before ToggleSize and SetMapContentSize, because CurrWorldSize reads it to
        // choose the full-map world size.
        IsFullScreen = true;
        IsSizeChanging = true;
        // Opens at twice the base zoom. SetMapContentSize then scales the content and stores the
        // scaled size in newSize, which SetOriginAnchor uses next.
        ZoomValue = 2;
        ToggleSize();
        if (mapContent)
        {
            SetMapContentSize();
            SetOriginAnchor();
            // Recentres the content in the viewport after the resize.
            mapContent.anchoredPosition = Vector2.zero;
        }

		//外框不显示
        if (m_OutLine != null)
        {
            m_OutLine.gameObject.SetActive(false);
        }

		//探索范围遮罩 MiniMapRange mask...
		Image image = ZoomRoot.GetComponent<Image>();
        if (image != null)
        {
            // Clears the range-mask sprite so the full map is not clipped to the small-map shape.
            image.sprite = null;//设置空图片..
        }
    }

    //关闭大地图
    public void CloseMinimapFullScreen()
    {
        IsFullScreen = false;
        IsSizeChanging = true;

        // Back to base zoom so the small map is not left magnified.
        ZoomValue = 1;
        ToggleSize();
        if (mapContent)
        {
            SetMapContentSize();
            // Undoes any pivot a full-screen click set through SetZoomPoint; without this, the
            // small map would stay offset.
            mapContent.pivot = Vector2.one * 0.5f;
            mapContent.anchoredPosition = Vector2.zero;
            // The marker roots return to zero here, and SetMapContentAnchor moves them under the
            // target on its next run.
            OREsMarkerTransform.anchoredPosition = Vector2.zero;
            StaticsMarkerTransform.anchoredPosition = Vector2.zero;
            DynamicsMarkerTransform.anchoredPosition = Vector2.zero;
        }


		//外框
		if (m_OutLine != null)
		{
			m_OutLine.gameObject.SetActive(true);
		}
        //拿到资源
        Image image = ZoomRoot.GetComponent<Image>();
        if (image != null)
        {
            // Restores the small-map mask loaded from resources; a failed load leaves the sprite
            // null.
            Sprite sprite = ResourceManager.Load<Sprite>("UI/Maps/MiniMap/mapMask", false);
            image.sprite = sprite;
        }
    }

    //大小地图的时候调用
    void ToggleSize()
    {
        //先更改父类，之后不需要调整子元素大小了
        newSize = CurrWorldSize;
        // Resizing the parent and each marker root together keeps icon anchor positions meaningful
        // in the new size without touching every child.
        mapContent.sizeDelta = newSize;
		OREsMarkerTransform.sizeDelta = newSize;
		StaticsMarkerTransform.sizeDelta = newSize;
		DynamicsMarkerTransform.sizeDelta = newSize;
		if (OREUI)
        {
            OREUI.sizeDelta = newSize;
        }

        if (MinimapAnimator)
        {
            // Drives the compass animation: shown in full screen, hidden in the small map.
            MinimapAnimator.SetBool("CompassShow", IsFullScreen);
        }

        // Repositions and re-filters every registered icon after the size change.
        UpdateMapItem();
    }

    public Vector2 CurrWorldSize
    {
        get
        {
            if (IsFullScreen)
            {
                // Takes the larger of the screen area and a square covering the map radius plus
                // one chunk on each side, per axis. With MAP_RADIUS 100, chunkSize 16 and ratio 10
                // the square is 2320, so (1600, 1080) becomes (2320, 2320).
                return Vector3.Max(FullMapSize,
                Vector2.one * (MapManager.main.MAP_RADIUS + Chunk.chunkSize) * 2 * WorldPositionRatio);
            }
            return MiniMapSize;
        }
    }

    #region tevu
    public void OnPointerClick(PointerEventData eventData)
    {
        SetZoomPoint(eventData.pressPosition);
    }

    /// <summary>
    /// Moves the content's pivot to the clicked point while compensating its anchored position, so
    /// nothing jumps visually and later zooming scales around that point. Ignored on the small map.
    /// </summary>
    void SetZoomPoint(Vector3 zoomPoint)
    {
        if (!IsFullScreen)
        {
            return;
        }
        RectTransform zoomRect = mapContent;
        if (IsTest && red)
        {
            red.gameObject.SetActive(true);//点击出，红色的对象..
            red.position = zoomPoint;
        }
        //      NewSize(scale)= NewSize * Scale (value 1,1)
        //PosX = newOrigin + OldSize * scale * pivot.x
        //PosY = newOrigin + OldSize * scale * pivot.y
        SetOriginAnchor();

        Vector2 localPoint;
        // A null camera treats zoomPoint as a screen-space overlay position; when the point cannot
        // be mapped, nothing changes.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(ZoomRoot, zoomPoint, null, out localPoint))
        {
            if (isScale)
            {
                // The pivot is the click's offset from the content centre as a fraction of the
                // visible size, plus 0.5. With the centre at (0, 0), newSize (2000, 2000) and a
                // click at (500, -250), the pivot becomes (0.75, 0.375).
                float pivotX = (localPoint.x - originAnchor.x) / newSize.x + 0.5f;
                float pivotY = (localPoint.y - originAnchor.y) / newSize.y + 0.5f;
                zoomRect.pivot = new Vector2(pivotX, pivotY);
                Vector2 anchor = Vector2.zero;
                anchor.x = (newSize.x * (pivotX - 0.5f));
                anchor.y = (newSize.y * (pivotY - 0.5f));
                // Continuing that example, anchoredPosition becomes (500, -250), so the content
                // centre stays at (0, 0) on screen.
                zoomRect.anchoredPosition = originAnchor + anchor;

                if (IsTest)//测试
                {
                    if(green)
                        green.anchoredPosition = originAnchor + anchor;    
                }
            }
            else
            {
                // Same calculation for size-based zoom, where sizeDelta already holds the visible
                // size.
                float pivotX = (localPoint.x - originAnchor.x) / zoomRect.sizeDelta.x + 0.5f;
                float pivotY = (localPoint.y - originAnchor.y) / zoomRect.sizeDelta.y + 0.5f;
                zoomRect.pivot = new Vector2(pivotX, pivotY);
                Vector2 anchor = Vector2.zero;
                anchor.x = (zoomRect.sizeDelta.x * (pivotX - 0.5f));
                anchor.y = (zoomRect.sizeDelta.y * (pivotY - 0.5f));
                zoomRect.anchoredPosition = originAnchor + anchor;

                if (IsTest)//测试
                {
                    if (green)
                    {
                        green.anchoredPosition = originAnchor + anchor;
                    }
                        
                }
            }
        }
    }

    /// <summary>
    /// Changes zoom by val within 1..3. From 2 a step of -0.1 gives 1.9; at 1 the value stays 1,
    /// and the content is not resized but is still clamped.
    /// </summary>
    public void ZoomBy(float val = -0.1f)
    {
        if(isZoomCenter){
            // When centre zoom is on, the parent's local origin becomes the zoom point instead of
            // the last click.
            var center = mapContent.parent.TransformPoint(Vector2.zero);//设定小地图的中心为缩放中心..
            SetZoomPoint(center);
        }
        float ZoomValue_Ajust = Mathf.Clamp(ZoomValue + val, 1, 3);
        if (ZoomValue != ZoomValue_Ajust)
        {
            ZoomValue = ZoomValue_Ajust;
            SetMapContentSize();
        }
        ClampBound();
    }

    /// <summary>
    /// Two zoom modes. With isScale, the content is scaled and newSize records its visible size,
    /// since localScale leaves sizeDelta unchanged. Otherwise the content is resized and only the
    /// marker roots are scaled.
    /// </summary>
    void SetMapContentSize()
    {
        if (isScale)
        {
            mapContent.localScale = Vector3.one * ZoomValue;
            newSize = CurrWorldSize * ZoomValue;
        }
        else
        {
            mapContent.sizeDelta = CurrWorldSize * ZoomValue;
            OREsMarkerTransform.localScale = Vector3.one * ZoomValue;
            StaticsMarkerTransform.localScale = Vector3.one * ZoomValue;
            DynamicsMarkerTransform.localScale = Vector3.one * ZoomValue;
            if (OREUI)
            {
                OREUI.localScale = Vector3.one * ZoomValue;
            }
        }
    }
    #endregion
    /// <summary>
    /// Shifts every marker root by the negative of the target's anchor, so the target lands at the
    /// root origin where PlayerIcon sits and other icons appear relative to it.
    /// </summary>
    void SetMapContentAnchor()
    {
        //小地图...
        var anchor = WorldToAnchorPosition(m_Target.position);
        OREsMarkerTransform.anchoredPosition = -anchor;
        StaticsMarkerTransform.anchoredPosition = -anchor;
        DynamicsMarkerTransform.anchoredPosition = -anchor;
        PlayerIcon.rectTransform.anchoredPosition = default(Vector2);
        if (this.backgroundImage != null)
        {
            // The background follows the same negative offset, computed from a shifted target
            // position.
            backgroundImage.rectTransform.anchoredPosition = -WorldToAnchorPosition(m_Target.position + 8 * -Vector3.one);
        }
    }

    /// <summary>
    /// Anchored position the content's centre would have if its pivot were (0.5, 0.5); it is the
    /// reference for pivot changes.
    /// </summary>
    Vector2 originAnchor;
    void SetOriginAnchor()
    {
        if (isScale)
        {
            // Removes the pivot's contribution. With anchoredPosition (500, -250), pivot (0.75,
            // 0.375) and newSize 2000, the result is (0, 0).
            originAnchor.x = mapContent.anchoredPosition.x - newSize.x * (mapContent.pivot.x - 0.5f);
            originAnchor.y = mapContent.anchoredPosition.y - newSize.y * (mapContent.pivot.y - 0.5f);
        }
        else
        {
            originAnchor.x = mapContent.anchoredPosition.x - mapContent.sizeDelta.x * (mapContent.pivot.x - 0.5f);
            originAnchor.y = mapContent.anchoredPosition.y - mapContent.sizeDelta.y * (mapContent.pivot.y - 0.5f);
        }
    }

    public void ChangeHeight(float value)
    {
    }

    public void MoveBy(Vector3 worldDelta)
    {
        if (mapContent)
        {
            // The delta is in world units and is applied to the world position, then clamped back
            // inside the allowed range.
            mapContent.position += worldDelta;
        }
        ClampBound();
    }

    /// <summary>
    /// Limits the content's anchored position so the scaled content keeps covering the full-map
    /// viewport on both sides of its pivot.
    /// </summary>
    public void ClampBound()
    {
        Vector2 worldSize = CurrWorldSize;
        Vector2 pivot = mapContent.pivot;
        float scale = ZoomValue;
        float fullHeight = FullMapSize.y;
        float contentHeight = worldSize.y;
        // With pivot 0.5, scale 1, content height 2320 and viewport height 1080, maxY is 1160 -
        // 540 = 620 and minY is -620.
        float maxY = pivot.y * scale * contentHeight - fullHeight / 2;
        float minY = fullHeight / 2 - (1 - pivot.y) * scale * contentHeight;

        float fullWidth = FullMapSize.x;
        float contentWidth = worldSize.x;
        float maxX = pivot.x * scale * contentWidth - fullWidth / 2;
        float minX = fullWidth / 2 - (1 - pivot.x) * scale * contentWidth;

        Vector3 anchor = mapContent.anchoredPosition;
        anchor.x = Mathf.Clamp(anchor.x, minX, maxX);
        anchor.y = Mathf.Clamp(anchor.y, minY, maxY);
        mapContent.anchoredPosition = anchor;
    }
    public Vector3 ScreenCenterPos
    {
        get
        {
            // Centre of the map rect passed through the parent's transform and then read as a
            // screen point on MMUIRoot to get a world point.
            Vector3 center = mapContent.parent.TransformPoint(MMUIRoot.rect.center);
            Vector3 resualt;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(MMUIRoot, center, null, out resualt);
            return resualt;
        }
    }

    public Vector3 ScreenMaxPos
    {
        get
        {
            // Top-right corner of the viewport, pulled 20 units inward on each axis before the
            // same conversion.
            Vector3 max = mapContent.parent.TransformPoint(ZoomRoot.rect.max - Vector2.one*20);
            Vector3 resualt;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(ZoomRoot, max, null, out resualt);
            return resualt;
        }
    }

    public Vector3 ScreenMinPos
    {
        get
        {
            // Bottom-left corner of the viewport, pushed 20 units inward on each axis.
            Vector3 min = mapContent.parent.TransformPoint(ZoomRoot.rect.min + Vector2.one * 20);
            Vector3 resualt;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(ZoomRoot, min, null, out resualt);
            return resualt;
        }
    }
    protected override void OnDestroy()
    {
        if (ItemsList != null)
        {
            ItemsList.Clear();
        }
		m_Canvas = null;
		m_Target = null;
		PlayerIcon = null;
		MinimapAnimator = null;
		// References are dropped before the singleton's base teardown runs.
		red = OREUI = OREsMarkerTransform = MMUIRoot = mapContent = green = null;
		StaticsMarkerTransform = null;
        DynamicsMarkerTransform = null;
        base.OnDestroy();
    }
    /// <summary>
    /// Ore overlay rect; optional, and sized and scaled alongside the marker roots whenever it is
    /// assigned.
    /// </summary>
    public RectTransform OREUI;
    public RectTransform OREsMarkerTransform;
    public RectTransform StaticsMarkerTransform;
    public RectTransform DynamicsMarkerTransform;
    public RectTransform mapContent;
    public Image backgroundImage;

    public RectTransform red;
    public RectTransform green;
    /// <summary>
    /// Visible size of the content at the current zoom, set by ToggleSize and SetMapContentSize and
    /// read by the pivot math.
    /// </summary>
    public Vector2 newSize;
    /// <summary>
    /// Enables the red and green debug markers for the click point and the resulting anchor.
    /// </summary>
    public bool IsTest;

    /// <summary>
    /// Zoom factor, kept in 1..3 by ZoomBy; it is 2 when full screen opens and 1 after it closes.
    /// </summary>
    public float ZoomValue = 1f;
    /// <summary>
    /// Selects scale-based zoom over resizing; it is not serialized, so it stays true.
    /// </summary>
    private bool isScale = true;
    private bool isZoomCenter = true;
}

/// <summary>
/// Script to add on items (icons) to show on minimap
/// </summary>
public class MiniMapItem : MonoBehaviour
{
    #region ICON
    /// <summary>
    /// IconColor
    /// </summary>
    public Color IconColor = new Color(1, 1, 1, 1);

    /// <summary>
    /// Icon size
    /// </summary>
    public float IconSize = 30;
    #endregion


    [Tooltip("UI Prefab")]
    public GameObject IconItemPrefab;

    [Tooltip("Transform to UI Icon will be follow")]
    public Transform Target;

    [Tooltip("Transform to Icons ")]
    public Transform IconsRoot;

    [SeparatorAttribute("ICON BUTTON")]
    [Tooltip("UI can interact when press it?")]
    public bool IsInteractable = true;

    public string describe = "Info Icon here";

    [Header("UI")]
    public RawImage Graphic;//Sprite & Raw Image Component
    public MiniMapItemUI IconItem;//Mini Map Item

    /// <summary>
    /// Static texture cache shared by every item, keyed by icon type.
    /// </summary>
    public static Dictionary<MMIconEnum, Texture> IconMap = new Dictionary<MMIconEnum, Texture>();


    [Header("ICON")]
    public Texture NormalIcon;//icon资源
    public Texture DeathIcon;

    [Range(0, 3)]
    public float DestoryDelay = 0.3f;

    /// <summary>
    /// Group为了隐藏方便....
    /// </summary>
    public MMItemGroupEnum ItemGroup = MMItemGroupEnum.Others;

    public MMIconEnum IconEnum = MMIconEnum.Others; 
    public ItemEffect m_ItemEffect; 

    protected virtual void OnEnable()
    {
        // Waits one frame before creating the icon, so other components have run their own setup
        // first.
        StartCoroutine(DelayCreate());  
    }

    IEnumerator DelayCreate()
    {
        yield return null;
        InitMapItem();  
    }

    protected virtual void OnDisable()
    {
        // On disable, the icon is removed after DestoryDelay and shows DeathIcon while it waits.
        DestroyItem(false); 
    }

    protected virtual void OnDestroy()
    {
        DestroyItem(true);  
        if (IconMap != null)
        {
            // Clears the cache shared by all items, so later lookups load their textures from
            // resources again.
            IconMap.Clear();
        }
		Graphic = null;
		IconItem = null;
		IconItemPrefab = null;
		Target = IconsRoot = null;
		NormalIcon = DeathIcon = null;
    }

    /// <summary>
    /// Creates the UI icon only once, positions it, then registers with the map so UpdateMapItem
    /// reaches it.
    /// </summary>
    protected virtual void InitMapItem()
    {
        if (IconItem == null)
        {
            CreateIcon();
        }
        if (Graphic != null)
        {
            OnUpdatePosition();
        }
        if (MiniMap.hasInstance)
        {
            MiniMap.Instance.AddRemoveItem(this);  
        }
    }

    /// <summary>
    /// 小地图上的普通icon(头像..)
    /// </summary>
    public virtual void CreateIcon()
    {
        if (!MiniMap.hasInstance)
        {
            return;
        }
        if (IconItemPrefab == null)
        {
            // Falls back to a default icon prefab loaded from resources.
            IconItemPrefab = ResourceManager.Load<GameObject>("Perfabs/UI/Maps/MiniMap/World3DMinimapIcon", false);  
        }
        if (IconsRoot == null)
        {
            // Icons parent under the static marker root unless another root is assigned.
            IconsRoot = MiniMap.Instance.StaticsMarkerTransform;
        } 
        if (NormalIcon == null)
        {
            NormalIcon = GetSprite(IconEnum);
        }

        GameObject newItem = null;

        // Instantiating the prefab runs the icon's Awake and OnEnable before MapItem is set, which
        // is why Init is called again below.
        newItem = Instantiate(IconItemPrefab); 
        //UI 和世界坐标对应的
        newItem.name = ItemGroup + ":" + gameObject.name + transform.position;
        // With worldPositionStays false, the prefab's local layout is kept under the root,
        // whatever that root's scale.
        newItem.transform.SetParent(IconsRoot, false);//设置好位置..和缩放  

        IconItem = newItem.GetComponent<MiniMapItemUI>();
        Graphic = IconItem.Graphic;
        Graphic.texture = NormalIcon;
        Graphic.color = IconColor;

        //比如村庄和城镇的图标盖住其他的icon
        if (IconEnum == MMIconEnum.Village || IconEnum == MMIconEnum.City)           
        {
            // Last sibling draws on top, so village and city icons cover other icons.
            IconItem.transform.SetAsLastSibling();

        }

        IconItem.MapItem = this;
        IconItem.Init();
    }
    public static Texture GetSprite(MMIconEnum iconEnum)
    {
        if (IconMap.ContainsKey(iconEnum))
        {
            return IconMap[iconEnum];
        }
        Texture tex = ResourceManager.Load<Texture>("UI/Maps/MiniMap/ItemIcons/" + iconEnum.ToString(), false);
        // The result is stored even when the load returns null, so a missing texture is not looked
        // up again.
        IconMap[iconEnum] = tex;
        return tex;
    }

    public virtual void OnUpdatePosition()
    {
        if (!MiniMap.hasInstance)
        {
            return;
        }
        if (Target == null)
        {
            Target = this.transform;
        }

        //隐藏群组..
        if (MinimapUI.Instance.IsShowItemGroup(ItemGroup))
        {
            ShowItem();

        }
        else
        {
            HideItem();
        }

        //不是玩家的..
        if (transform == MiniMap.Instance.m_Target)
        {
            return;
        }

        if (Graphic)
        {
            // Anchor units are relative to the marker root, which SetMapContentAnchor offsets by
            // the target, so the icon ends up positioned relative to the target.
            Graphic.rectTransform.anchoredPosition = MiniMap.Instance.WorldToAnchorPosition(Target.position);
        }


    }

    #region 动碰
    /// <summary>
    /// 直接删除地图标记
    /// </summary>
    /// <param name="inmediate"></param>
    public virtual void DestroyItem(bool inmediate)
    {
        if (IconItem != null)
        {
            if (MiniMap.hasInstance)
            {
                MiniMap.Instance.AddRemoveItem(this, false);
            }
            if (inmediate)
            {
                IconItem.DestroyIcon(0);
            }
            else
            {
                IconItem.DestroyIcon(DestoryDelay, DeathIcon);
            }
        }
    }
    public void HideItem()
    {
        if (IconItem != null)
        {
            IconItem.ShowHideItem(false);
        }
    }

    public void ShowItem()
    {
        if (IconItem != null)
        {
            IconItem.ShowHideItem(true);
        }
    }
    #endregion

    //根据地图标记取得语言化显示..
	public virtual string GetInfo()
	{
        // Looks up localized text by the icon type's name.
        return LanguangeEx.Lang(this, PanelEnum.MMIconEnum, IconEnum.ToString());
    }
}
