using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Register_choose_age : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler {
	
	/// <summary>
	/// Buttons placed around the wheel, indexed by slot; SetButtonSate and SetButton write data
	/// values into them.
	/// </summary>
	public List<WenbenBox> textList = new List<WenbenBox>();
	public int length = 8;//转盘上的按钮个数
	public int showLengt = 3;//转盘可显示的按钮个数。例如在转盘上有8个按钮，那么默认可显示的按钮个数为3个
	[HideInInspector]
	public int currentAngle = new  int ();//记录转盘的目标角度
	[HideInInspector]
	public bool isDown = new  bool (); //记录转盘是否处于拖拽状态
	[HideInInspector]
	public bool isStart = new  bool (); //记录转盘是否执行Lerp动作
	public Transform lunpan;
	public ChooseAge ChooseAge_Value;

	/// <summary>
	/// Slot index of the button at the fixed highlight position, set by CountCurrentAngle from the
	/// wheel's rotation.
	/// </summary>
	private int currentGoNode = new  int (); //标记当前显示数据节点的按钮
	private int dataNode = new  int (); //记录数据节点
	public float offsetAngle = 6.1f;//转盘偏移角度
	private int angle = new  int (); //记录每个按钮偏移的角度
	/// <summary>
	/// Filled in Start with the values 1 to 99; indexes wrap through CheckDataNode, so the wheel
	/// scrolls without an end.
	/// </summary>
	private List<int> dataList = new List<int>();

	private WenbenBox currentItem;//当前显示数据节点的按钮

	public void Start(){
		//先加载初始化转盘显示的数据
		for(int i=1;i<100;i++){
			dataList.Add(i);
		}
		
		// With 8 buttons each slot spans 45 degrees; the integer division truncates when length
		// does not divide 360.
		angle = 360/length;
		SetButtonSate(currentGoNode,dataNode);
		// Number of neighbours filled on each side of the centre; showLengt 3 gives 1, so slots
		// -1, 0 and +1 are set, with slot -1 wrapping to the last button.
		int b = (showLengt-1)/2;
		for(int i=1;i<=b;i++){
			SetButtonSate(currentGoNode+i,dataNode+i);
			SetButtonSate(currentGoNode-i,dataNode-i);
		}
	}

	private void OnDestroy() {
        this.lunpan = null;
		this.ChooseAge_Value = null;
		this.currentItem = null;
		if(this.dataList != null){
			this.dataList.Clear();
		}
		if(this.textList != null){
			this.textList.Clear();
		}
    }

	private void SetButtonSate(int goNode, int node){
		node = CheckDataNode(node);
		goNode = CheckGoNode(goNode);
		if(textList.Count > goNode && dataList.Count > 0 && dataList.Count > node){
			textList[goNode].GetComponent<WenbenBox>().SetText(dataList[node],node);
		}
	} 


 	void Update(){
 		// While dragging or snapping, the neighbours of the centre slot are refilled every frame
 		// and the centre value is reported.
 		if(isStart||isDown){
 			SetButton();
 		}
		if(isStart){//利用Lerp算法使转盘匀速到位
			lunpan.rotation=Quaternion.Slerp(lunpan.rotation,
                 Quaternion.Euler(0,0,currentAngle+offsetAngle),Time.deltaTime*20);
				// The snap ends once the rotation is within 1 degree of the target; it is then set
				// exactly and Slerp stops.
				if(Mathf.Abs(lunpan.rotation.eulerAngles.z - currentAngle - offsetAngle) <= 1){
					lunpan.rotation = Quaternion.Euler(0,0,currentAngle+offsetAngle);
					isStart = false;
				}
		}
	}

	private void SetButton(){
		currentItem = textList[currentGoNode];
		// The data index is read back from the centre button, so it follows whatever that button
		// was last given.
		dataNode = currentItem.node;
        if (this.dataList == null || this.dataList.Count == 0)
            return;
		
		int b = (showLengt-1)/2;
		for(int i=1;i<=b;i++){
			int preDataNode = CheckDataNode(dataNode-i);
			int nextDataNode = CheckDataNode(dataNode+i);

			int preGoNode = CheckGoNode(currentGoNode-i);
			int nextGoNode = CheckGoNode(currentGoNode+i);
			textList[preGoNode].SetText(dataList[preDataNode], preDataNode);
			textList[nextGoNode].SetText(dataList[nextDataNode], nextDataNode);
		}
		ChooseAge_Value.SelectValue (dataList [dataNode]);
	}


	//转盘旋转
	private IEnumerator OnMouseDown(){
		Vector3 mousePos = Input.mousePosition;//记录鼠标的初始位置
		float eulerZ = 0f;//记录鼠标位置的偏移量
        // Runs once per frame while the left button is held; each pixel of horizontal mouse
        // movement turns the wheel by one degree.
        while (Input.GetMouseButton(0)) {			
            if (!isDown) {
				//当按住鼠标拖拽时,判断是否进行拖拽，如果isDown值变为false，表示转盘转动结束
				MouseDownOver(eulerZ);
				yield break;
			}
			Vector3 deltaPos = Input.mousePosition - mousePos;//求出偏移量
			lunpan.Rotate (Vector3.forward * deltaPos.x);//旋转转盘
			mousePos = Input.mousePosition;//重置初始位置为鼠标当前位置
			// Keeps the last nonzero delta, so the drag direction survives frames where the mouse
			// stays still.
			if (deltaPos.x != 0)
                eulerZ = deltaPos.x;
            //根据当前转盘角度计算角度并求出最终所在的数据节点
			CountCurrentAngle (eulerZ);
            yield return new WaitForEndOfFrame();
        }
        MouseDownOver(eulerZ);
    }

	//鼠标放开事件
	private void MouseDownOver(float eulerZ){
		CountCurrentAngle(eulerZ);
		isStart = true;//利用lerp方法使转盘匀速到达当前角度
	}

	//计算角度
	private void CountCurrentAngle(float eulerZ){
        // Without a known direction the previous target angle is kept.
        if (eulerZ == 0)
            return;
        
		//始终显示高亮的状态一直停留在一个位置固定位置，应该是12点的位置，为了方便计算，需要计算当前角度，并求出当前按钮的索引
		//例如当前有8个按钮，按钮间的角度为45。
		currentAngle = (int)lunpan.eulerAngles.z;
		//如果转盘转动方向为逆时针
		if(eulerZ > 0)
			currentAngle = CheckAngle(currentAngle + angle);
		//记录当前按钮所在的索引下表
		int goNode = currentAngle / angle;
		if(this.currentGoNode != goNode)
		{
			this.currentGoNode = goNode;
		}

		// Example with 8 buttons and offset 6: z 100 turned counterclockwise becomes 100+45+6=151,
		// giving slot 3 and target 135.
		if (currentAngle != 0)
			currentAngle = ((int)Mathf.Floor (currentAngle / angle)) * angle;
	}
	
	//按下按钮
	public void OnPointerDown(PointerEventData eventData)
	{
		isDown = true;
		// Up and Exit clear isDown, which ends this coroutine through MouseDownOver.
		StartCoroutine (OnMouseDown ());
	}

	//抬起按钮时
	public void OnPointerUp(PointerEventData eventData)
	{
		isDown = false;
	}

	//离开按钮
	public void OnPointerExit(PointerEventData eventData){
		isDown = false;
	}

	private int CheckAngle(int value)
	{
		// offsetAngle is truncated to 6; the single wrap assumes input within -360 to 719.
		value += (int)offsetAngle;
		value = value >= 360 ? value - 360 : value;
		value = value < 0 ? 360 + value : value;
		return value;
	}

	private int CheckDataNode(int node)
	{
        if (this.dataList == null && this.dataList.Count == 0)
            return node;

		// One-step wrap: with 99 values, -1 becomes 98 and 99 becomes 0.
		node = node < 0 ? dataList.Count + node : node;
		node = node > dataList.Count - 1 ? node - dataList.Count : node;
		return node;
	}

	private int CheckGoNode(int node)
	{
        if (this.textList == null && this.textList.Count == 0)
            return node;

		// With 8 buttons, -1 becomes 7 and 8 becomes 0.
		node = node < 0 ? textList.Count + node : node;
		node = node > textList.Count - 1 ? node - textList.Count : node;
		return node;
	}
}
