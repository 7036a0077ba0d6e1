/*
 * Extends Unity's EventTrigger to turn pointer input into click, long-press, drag, scroll and
 * pinch events for C# subscribers. Pointer-down and drag handlers store the current
 * PointerEventData and the press time. Every frame, Update reads that state to raise OnLongPress
 * and to measure pinch distance, either from two touches or, in the editor, from the mouse
 * mirrored through the screen center while mFingerKey is held. Pointer up, pointer exit and
 * deselect call Clear, which ends the press state. OnTwist is declared but never raised here.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 手势
/// </summary>
public class ZenretecTouch : EventTrigger {
	/// <summary>
	/// Non-null while a pointer is held or dragging. Update uses it as the gate for long press and
	/// pinch.
	/// </summary>
	[SerializeField]
	private PointerEventData pointDownData = null;

	public KeyCode mFingerKey = KeyCode.LeftControl;

	public float StationaryThreshold = 0.01f;

	public float doubleClickTime = 0.2f;

	/// <summary>
	/// Start time of the current press. Drag events and Clear reset it to the current time.
	/// </summary>
	private float pointDownTime = 0.5f;

	/// <summary>
	/// Set on pointer up to whether the press had been long, so the click that Unity sends right
	/// after the up event is dropped. It is reset on the next pointer down.
	/// </summary>
	private bool releasedAfterLongPress;

	public float LongPressThreshold = 0.5f;

	/// <summary>
	/// Reset to 0 at the start of each Update. A non-zero value blocks drags through IsCanDrag.
	/// </summary>
	public float deltaPinch = 0;

	private Vector3 lastMousePosition;
	/// <summary>
	/// 手势在触摸缩放时间上
	/// </summary>
	public bool isOverTouch;

	public bool isDragging;

	/// <summary>
	/// 是否长按
	/// </summary>
	public bool IsLongPress {
		get {
			// With the default threshold of 0.5, a press held for 0.6 s counts as long.
			return LongPressDeltaTime > LongPressThreshold;
		}
	}
	public Texture texture;
	/// <summary>
	/// 长按计时器
	/// </summary>
	/// <value>The long press delta time.</value>
	[SerializeField] public float LongPressDeltaTime{
		get { return Time.realtimeSinceStartup - pointDownTime; }
	}
	/// <summary>
	/// 触摸大小
	/// </summary>
	/// <value>The touch rect.</value>
	public Rect touchRect{
		get{ return GetComponent<RectTransform> ().rect; }
	}
	/// <summary>
	///单击触摸事件
	/// </summary>
	public event UnityAction<PointerEventData> OnClick;
	//双击事件
	public event UnityAction<PointerEventData> OnDoubleClick;
	/// <summary>
	/// 长按事件
	/// </summary>
	public event UnityAction<PointerEventData> OnLongPress;
	/// <summary>
	/// 拖动事件
	/// </summary>
	public event UnityAction<PointerEventData> OnDraging;
	/// <summary>
	/// 拖动结束事件
	/// </summary>
	public event UnityAction<PointerEventData> OnDragEnd;
	/// <summary>
	/// 鼠标滚动
	/// </summary>
	public event UnityAction<PointerEventData> OnMouseScroll;
	/// <summary>
	/// 缩放
	/// </summary>
	public event UnityAction<float> OnPinch;
	/// <summary>
	/// 转动
	/// </summary>
	public event UnityAction<float> OnTwist;

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	void OnDestroy(){
		texture = null;
		pointDownData = null;
		OnTwist = OnPinch = null;
		OnClick = OnMouseScroll = OnLongPress = OnDraging = OnDragEnd = OnDoubleClick = null;
	}
	private void Update() {
		if (pointDownData != null) {
			isDragging = pointDownData.dragging;
		}
		if (pointDownData != null && pointDownData.pointerPress != null){
			// Fires on every frame, not once, for as long as the press stays long and pointerPress
			// is set.
			if( IsLongPress && OnLongPress != null ){
				OnLongPress (pointDownData);
			}
		}
		deltaPinch = 0;
		if (Input.touchCount == 2 && pointDownData != null ) {
			Touch newTouch1 = Input.GetTouch(0);
			Touch newTouch2 = Input.GetTouch(1);

			// Previous positions are rebuilt from deltaPosition. If the fingers were 100 px apart
			// and are now 120 px apart, deltaPinch is 20, which is positive when spreading.
			Vector2 oldPos1 = newTouch1.position - newTouch1.deltaPosition;
			Vector2 oldPos2 = newTouch2.position - newTouch2.deltaPosition;

			var oldPressLen = (oldPos1 - oldPos2).magnitude;

			var newPressLen = (newTouch1.position - newTouch2.position).magnitude;

			deltaPinch = newPressLen - oldPressLen;

			if (OnPinch != null){
				OnPinch (deltaPinch);
				return;
			}
		}else if( Application.isEditor && Input.GetKey( mFingerKey ) && Input.GetMouseButton(0) && pointDownData != null ){
			var screenCenterPos = new Vector3( Screen.width , Screen.height ) / 2;

			var middle1 = lastMousePosition;

			// Mirrors the mouse through the screen center, so the measured distance is twice the
			// distance from the center. With center (400,300), moving from (500,300) to (510,300)
			// gives 220 − 200 = 20.
			var middle2 = screenCenterPos - (middle1-screenCenterPos);

			var oldPos1 = Input.mousePosition;
			var oldPos2 = screenCenterPos - (oldPos1 - screenCenterPos);

			lastMousePosition = oldPos1;
			// After Clear, lastMousePosition is zero, so the first frame only records the position
			// and raises no pinch.
			if (middle1 != Vector3.zero) {
				if (oldPos1 != middle1) {
					var oldPressLen = (middle1 - middle2).magnitude;

					var newPressLen = (oldPos1 - oldPos2).magnitude;

					deltaPinch = newPressLen - oldPressLen;

					if (OnPinch != null){
						OnPinch (deltaPinch);
					}
				}
			}
		}
	}
	protected virtual void OnGUI() {
		
	}
	/// <summary>
	/// 添加监听
	/// </summary>
	/// <param name="triggerType">Trigger type.</param>
	/// <param name="listener">Listener.</param>
	public void AddListener(EventTriggerType triggerType, UnityAction<BaseEventData> listener)
	{
		AddListener (this, triggerType, listener);
	}

	/// <summary>
	/// Each call appends a new Entry, so adding the same listener twice makes it run twice.
	/// </summary>
	public static void AddListener (ZenretecTouch zenretecTouch, EventTriggerType triggerType, UnityAction<BaseEventData> listener)
	{
		if (zenretecTouch == null) {
			Debug.LogWarning ("ZenretecTouch Not Null.");
			return;
		}
		var entry = new EventTrigger.Entry ();
		entry.eventID = triggerType;
		entry.callback = new EventTrigger.TriggerEvent ();
		entry.callback.AddListener (listener);
		zenretecTouch.triggers.Add (entry);
	}
	private bool IsCanDrag{
		get{
			// Drags are blocked when this frame's deltaPinch is non-zero, or when two or more
			// touches coexist with mFingerKey held, pressed or released.
			return deltaPinch == 0 && 
				(Input.touchCount < 2 || (!Input.GetKey(mFingerKey) && !Input.GetKeyDown (mFingerKey) && !Input.GetKeyUp (mFingerKey)));
		}
	}
	public override void OnInitializePotentialDrag(PointerEventData eventData)
	{
		base.OnInitializePotentialDrag(eventData);
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (IsCanDrag) {
			base.OnBeginDrag (eventData);
			// The base call is skipped too when dragging is blocked, so EventTrigger entries for
			// drags do not run either.
			pointDownData = eventData;
			pointDownTime = 	Time.realtimeSinceStartup;
		}
	}

	public override void OnDrag(PointerEventData eventData)
	{
		if (IsCanDrag) {
			base.OnDrag (eventData);
			pointDownData = eventData;
			// Restarting the timer on each drag frame keeps a moving press from counting as long.
			pointDownTime = 	Time.realtimeSinceStartup;
			
			if (OnDraging != null)
				OnDraging (eventData);
		}
	}

	public override void OnDrop(PointerEventData eventData)
	{
		base.OnDrop(eventData);
		
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		if (IsCanDrag) {
			base.OnEndDrag (eventData);
			pointDownData = eventData;
			pointDownTime = 	Time.realtimeSinceStartup;
			if (OnDragEnd != null)
				OnDragEnd (eventData);
		}
	}

	public override void OnPointerClick (PointerEventData eventData)
	{
		// A click is raised only when the press was short, did not end as a long press and was not
		// a drag.
		if (!IsLongPress && !releasedAfterLongPress && !eventData.dragging)
		{
			if (!doubleClick (eventData)) {
				base.OnPointerClick (eventData);
				if (OnClick != null)
					OnClick (eventData);
			}
		}
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		releasedAfterLongPress = false;
		pointDownData = eventData;
		pointDownTime = 	Time.realtimeSinceStartup;
	}
	
	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		isOverTouch = true;

	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		base.OnPointerExit(eventData);
		isOverTouch = false;
		// Only the pointer that started the press clears the state, so another pointer leaving
		// does not cancel it.
		if (pointDownData != null && pointDownData.pointerId == eventData.pointerId) {
			Clear ();
		}
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		base.OnPointerUp(eventData);
		if (pointDownData != null && pointDownData.pointerId == eventData.pointerId) {
			// Read before Clear, because Clear resets pointDownTime and IsLongPress would then be
			// false.
			releasedAfterLongPress = IsLongPress;
			Clear ();
		}
	}

	public override void OnSelect(BaseEventData eventData)
	{
		base.OnSelect(eventData);
	}

	public override void OnUpdateSelected(BaseEventData eventData)
	{
		base.OnUpdateSelected(eventData);
	}

	public override void OnDeselect(BaseEventData eventData)
	{
		base.OnDeselect(eventData);
		// Clears whenever a press is stored, whichever pointer it belongs to.
		if (pointDownData != null ) {
			Clear ();
		}
	}

	public override void OnSubmit(BaseEventData eventData)
	{
		base.OnSubmit(eventData);
	}

	public override void OnCancel(BaseEventData eventData)
	{
		base.OnCancel(eventData);
	}

	public override void OnMove(AxisEventData eventData)
	{
		base.OnMove(eventData);
	}

	public override void OnScroll(PointerEventData eventData)
	{
		base.OnScroll(eventData);
		if( OnMouseScroll != null ){
			OnMouseScroll (eventData);
		}
	}
	void Clear(){
		pointDownData = null;
		// Resetting the time keeps IsLongPress false for the click that follows. Zeroing
		// lastMousePosition restarts the editor pinch.
		pointDownTime = 	Time.realtimeSinceStartup;
		lastMousePosition = Vector2.zero;
	}
	
	private bool doubleClick (PointerEventData data)
	{ return false;
	}
}
