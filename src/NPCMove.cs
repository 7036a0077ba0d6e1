/*
 * Drives one NPC mover. While onMaster is set, Update simulates it with a CharacterController,
 * following the behavior requested through SetNpcMove. During that simulation it records the pose
 * into pathList and hands batches to AnimalMoveControl.sendPath. When another user owns it,
 * AnimalMoveControl feeds received samples to SetNpcState instead. Initialize sets the id written
 * into sent batches and starts the ground check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 這個腳本是讓NPC移動的腳本。
/// </summary>
public class NPCMove : MonoBehaviour
{
	/// <summary>
	/// Seconds of movement left; SetNpcMove sets 10 to 20, Update counts it down, and
	/// AnimalMoveControl treats any value above zero as moving.
	/// </summary>
	public float moveTotalTime = 0;
	// 移動速度
	public float speed = 1.0f;

	// 角色起跳初速度
	public float jumpSpeed = 6.0f;

	// 重力
	public float gravity = 20.0f;

	// 角色旋轉角度需要時間
	public float turntoDeltaTime = 3.0f;

	// 障礙物與移動時間
	public float isBarDeltaTime = 2.0f;

	// 暫停後等待的時間
	public float idleTime = 5.0f;

	// 持續移動的時間
	private float moveTime;

	/// <summary>
	/// Model id given in Initialize and written into each sent batch.
	/// </summary>
	private int animalId;
	// 方向向量
	private Vector3 moveDirection = Vector3.zero;

	// 碰撞物體倚讓Flags
	private CollisionFlags collisionFlags;

	// 記錄上次跳躍位置
	private Vector2 lastJumpPos;

	// 記錄方向
	private Vector2 currentDirection;

	//障礙物計時
	private float barTime = 0.0f;

	// 目前的狀態行為
	[HideInInspector]
	public NpcRoleBehavior behaviorState;

	/// <summary>
	/// Behavior requested through SetNpcMove; behaviorState is what is currently playing and what
	/// gets recorded.
	/// </summary>
	private NpcRoleBehavior nextBehavior = NpcRoleBehavior.Idle;

	/// <summary>
	/// Set by AnimalMoveControl.DealAnimalMaster to whether the local user owns this NPC; Update
	/// does nothing while it is false.
	/// </summary>
	public bool onMaster = false;

	/// <summary>
	/// Pose samples of seven floats from WriteAnimalPostion, waiting to be sent.
	/// </summary>
	private List<float[]> pathList = new List<float[]>();
	/// <summary>
	/// Samples recorded while moving; reaching 50 triggers a send, so a walking NPC sends about
	/// every 50 frames.
	/// </summary>
	private int savePosCount = 0;

	private bool onSendPath = false;
	void Awake()
	{
	}

	public void ShowOrHideAnimalForTest(bool soh)
	{
		int count = transform.childCount;
		for (int i = 0; i < count; i++)
		{
			transform.GetChild(i).gameObject.SetActive(soh);
		}
	}
	// Use this for initialization
	void Start()
	{
		if (transform != null)
		{
			Avatar3D.BuildAvatar.Instance.RandomAvatar(transform, true);
		}
	}

	/// <summary>
	/// The coroutine is started by name and only when active in the hierarchy, since Unity cannot
	/// start coroutines on an inactive object.
	/// </summary>
	public void Initialize(int animalid)
	{
		moveDirection = Vector3.zero;
		barTime = 0.0f;
		PlayAnimation(NpcRoleBehavior.Idle);
		animalId = animalid;
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine("CheckAnimalPos");
		}
	}

	IEnumerator CheckAnimalPos()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.0f);
			// Every three seconds, an NPC more than 1000 units below the terrain height at its
			// column is put back on the surface.
			if (transform.position.y < World.GetDirtHeight((int)transform.position.x, (int)transform.position.z, 32) - 1000)
			{
				transform.position = new Vector3(transform.position.x, World.GetDirtHeight((int)transform.position.x, (int)transform.position.z, 32), transform.position.z);
			}
		}
	}

	/// <summary>
	/// Decodes one sample from WriteAnimalPostion: values are in thousandths, so [1500, 2000, 0, 0,
	/// 90000, 0, s] means position (1.5, 2, 0), yaw 90 and behavior s; the animation changes only
	/// when the behavior differs.
	/// </summary>
	public void SetNpcState(float[] data)
	{
		transform.position = new Vector3(data[0] / 1000, data[1] / 1000, data[2] / 1000);
		transform.eulerAngles = new Vector3(data[3] / 1000, data[4] / 1000, data[5] / 1000);
		NpcRoleBehavior tmpState = (NpcRoleBehavior)(int)data[6];
		if (tmpState != behaviorState)
		{
			PlayAnimation(tmpState);
			behaviorState = tmpState;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (onMaster)
		{
			CharacterController controller = GetComponent<CharacterController>();

			// 加上重力
			moveDirection.y -= this.gravity * Time.deltaTime;
			idleTime -= Time.deltaTime;
			// For Idle and Sitdowm, an airborne NPC sinks at 10 × speed units per second and
			// records each step; once grounded, the switch to the requested animation is recorded
			// once.
			if (nextBehavior == NpcRoleBehavior.Idle || nextBehavior == NpcRoleBehavior.Sitdowm)
			{
				if (!controller.isGrounded)
				{
					controller.Move(new Vector3(0, -10, 0) * Time.deltaTime * this.speed);
					WriteAnimalPostion();
					onSendPath = true;
				}
				else if (behaviorState != nextBehavior)
				{
					moveDirection.x = transform.position.x;
					moveDirection.z = transform.position.z;
					PlayAnimation(nextBehavior);
					WriteAnimalPostion();
					onSendPath = true;
				}
			}
            if(nextBehavior == NpcRoleBehavior.Move)
            {
				// 計算持續移動時間與原地轉圈時間
				moveTime += Time.deltaTime;
				moveTotalTime -= Time.deltaTime;
				// When the move time runs out on the ground, the NPC switches to Idle and records
				// that once, but nextBehavior stays Move until AnimalMoveControl picks again.
				if(moveTotalTime < 0 && controller.isGrounded)
                {
					if (behaviorState != NpcRoleBehavior.Idle)
					{
						PlayAnimation(NpcRoleBehavior.Idle);
						WriteAnimalPostion();
						onSendPath = true;
					}
				}
				else
				{
				// 原地遊走的狀態下轉向
				if (moveTime > turntoDeltaTime && controller.isGrounded)
				{
					// A new random heading every turntoDeltaTime seconds; subtracting instead of
					// zeroing carries any overshoot into the next turn.
					Vector3 direct = RandomDirection();
					moveDirection.x = direct.x;
					moveDirection.z = direct.z;
					moveTime -= turntoDeltaTime;
				}
				//移動的狀態下，障礙物計時
				if (barTime > isBarDeltaTime)
				{
					//判斷是否在障礙物打轉
					if (GetDistaceFromLastJumpPos(lastJumpPos, transform.position) < 0.5f)
					{
						Vector3 direct = RandomDirection();
						moveDirection.x = direct.x;
						moveDirection.z = direct.z;
					}
					barTime -= isBarDeltaTime;
				}
				// 如果碰撞到障礙物則跳
				if (IsTouchCollider(controller))
				{
					// Jumps when the last Move hit something at the side while standing on ground,
					// remembering where for the stuck check above.
					moveDirection.y = jumpSpeed;
					lastJumpPos = new Vector2(transform.position.x, transform.position.z);
					PlayAnimation(NpcRoleBehavior.Jump);
				}
				else if (controller.isGrounded)
				{
                    PlayAnimation(NpcRoleBehavior.Run);
                }
				//修改 對象: moveDirection
				//使用勾股定理計算出向量長度，該數值矯正移動距離
				float leng = (float)System.Math.Sqrt(moveDirection.x * moveDirection.x + moveDirection.z * moveDirection.z);
				if (leng == 0)
				{
					return;
				}
				Vector3 tmpVec = new Vector3(moveDirection.x, 0, moveDirection.z) / leng;
				tmpVec.y = moveDirection.y;
                //轉換方向
                transform.LookAt(new Vector3(tmpVec.x + transform.position.x, transform.position.y, tmpVec.z + transform.position.z), Vector3.up);
				//控制器移動
				controller.Move(tmpVec * Time.deltaTime * this.speed);
				WriteAnimalPostion();
				savePosCount++;
				if (savePosCount >= 50)                    
                {                   
                    onSendPath = true;
                }
				}
			}
            else
            {
				// Whenever the request is not Move, its animation is played here every frame;
				// PlayAnimation returns at once when it is already playing.
				PlayAnimation(nextBehavior);
			}
			if (onSendPath)
			{
				if (pathList != null && pathList.Count > 0)
				{
					AnimalMoveProtocol.AnimalMoveData newData = new AnimalMoveProtocol.AnimalMoveData();
					newData.model_id = animalId;
					// Recovers the model name from the object's path_id name: for
					// prefix/Farm/NpcMover_17 the text from the last slash up to the underscore is
					// /NpcMover, giving Farm/NpcMover.
					int slashIndex = transform.name.LastIndexOf('/');
					int partLength = transform.name.LastIndexOf('_') - slashIndex;
					string namePart = transform.name.Substring(slashIndex, partLength);
					newData.model_name = "Farm" + namePart;
					newData.pos_list = new List<float[]>(pathList);
					AnimalMoveControl.instance.sendPath.Add(newData);
					pathList.Clear();
				}
				savePosCount = 0;
				onSendPath = false;
			}
		}
	}
	
	/// <summary>
	/// Each value is truncated to an integer in thousandths before being stored as a float: x =
	/// 1.2345 is saved as 1234.
	/// </summary>
	private void WriteAnimalPostion()
	{
		float[] data = new float[7];
		data[0] = (int)(transform.position.x * 1000);
		data[1] = (int)(transform.position.y * 1000);
		data[2] = (int)(transform.position.z * 1000);
		data[3] = (int)(transform.eulerAngles.x * 1000);
		data[4] = (int)(transform.eulerAngles.y * 1000);
		data[5] = (int)(transform.eulerAngles.z * 1000);
		data[6] = (int)behaviorState;
		pathList.Add(data);
	}

    #region 動作
    /// <summary>
    /// Ignores None and a repeat of the current request. Move grants 10 to 20 seconds; any other
    /// state becomes a 3 to 7 second rest that is Sitdowm or Idle with equal chance, so asking for
    /// Idle can yield Sitdowm.
    /// </summary>
    public void SetNpcMove(NpcRoleBehavior _state)
    {
		if (nextBehavior != _state && _state != NpcRoleBehavior.None)
		{
			nextBehavior = _state;
			System.Random rnd = new System.Random();
            switch (_state)
            {
				case (NpcRoleBehavior.Move):
					moveTotalTime = rnd.Next(10, 21);
					break;
				default:
					idleTime = rnd.Next(3, 8);
					if (rnd.Next(0, 100) < 50)
					{
						nextBehavior = NpcRoleBehavior.Sitdowm;
					}
					else
					{
						nextBehavior = NpcRoleBehavior.Idle;
					}
					break;
			}
		}
    }

    #endregion

	private bool IsGrounded()
	{
		return ((collisionFlags & CollisionFlags.CollidedBelow) != 0);
	}

	/// <summary>
	/// 計算亂數方向向量
	/// </summary>
	private Vector3 RandomDirection()
	{
		// Components range from -100 to 100 and are left unnormalized for Update to scale; both
		// can be zero.
		System.Random rand = new System.Random();
		int x = rand.Next(-100, 101);
		int z = rand.Next(-100, 101);
		return new Vector3(x, 0, z);
	}

	/// <summary>
	/// 判斷是否撞到障礙物
	/// </summary>
	private bool IsTouchCollider(CharacterController controller)
	{
		// Uses the flags from the controller's most recent Move, requiring side and below contact
		// together.
		return ((controller.collisionFlags & CollisionFlags.CollidedSides) != 0) && ((controller.collisionFlags & CollisionFlags.CollidedBelow) != 0);
	}

	/// <summary>
	/// 判斷障礙物跳躍
	/// </summary>
	private float GetDistaceFromLastJumpPos(Vector2 lastJumpPos, Vector3 currentPos)
	{
		// lastJumpPos keeps z in its y component, so this is the distance on the ground plane.
		return Mathf.Sqrt(Mathf.Pow(currentPos.x - lastJumpPos.x, 2) + Mathf.Pow(currentPos.z - lastJumpPos.y, 2));
	}

    /// <summary>
    /// 播放動畫
    /// </summary>
    private void PlayAnimation(NpcRoleBehavior newBehavior)
	{
		// Walk and Run share the Run clip and Sitdowm uses Idle; the chosen clip must exist on the
		// Animation component and is set to loop.
		if (behaviorState == newBehavior)
		{
			return;
		}
		behaviorState = newBehavior;
		string aniName = "Idle";
		switch (behaviorState)
		{
			case NpcRoleBehavior.Idle:
				aniName = "Idle";
				break;
			case NpcRoleBehavior.Walk:
				aniName = "Run";
				break;
			case NpcRoleBehavior.Run:
				aniName = "Run";
				break;
			case NpcRoleBehavior.Jump:
				aniName = "Jump";
				break;
			case NpcRoleBehavior.Sitdowm:
				aniName = "Idle";
				break;
			case NpcRoleBehavior.Drink:
				aniName = "Drink";
				break;
		}
		GetComponent<Animation>()[aniName].wrapMode = WrapMode.Loop;
		GetComponent<Animation>().Play(aniName);
	}
}
