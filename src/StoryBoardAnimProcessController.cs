/*
 * Tracks which storyboard picture the scene shows, collects the cameras under one group so a
 * single one can be switched on by name, and gives static helpers that reach the live controller.
 * Awake publishes the picture to the shared currentPic and caches the cameras, while Start
 * registers the instance, so the static lookups return null until Start has run. LoadNextAnimation
 * makes StoryBoardManager.main load, unlock or add models for the next picture, then instantiates
 * a prefab of the same name under the manager. On the sixth picture, Start launches a coroutine
 * that changes earlier models' states with short waits between them.
 */
using UnityEngine;
using System.Collections;
/*这个脚本处理关于第二页提前加载动画，第三页加载动画的相关操作*/
public class StoryBoardAnimProcessController : MonoBehaviour {
    //单例
    public static StoryBoardAnimProcessController Instance;
    /// <summary>
    /// Set per scene; Awake copies it to currentPic, and Picture6 makes Start launch the unload
    /// coroutine.
    /// </summary>
    public StoryBoardSpace.PictureState myPic = StoryBoardSpace.PictureState.Picture1;
    //摄像机组
    public Transform CameraGroup;
    //各个摄像机
    GameObject[] MyCamera;
    /// <summary>
    /// Shared by all instances, so the controller whose Awake ran last decides its value.
    /// </summary>
    public static StoryBoardSpace.PictureState currentPic = StoryBoardSpace.PictureState.Picture1;
    //页面销毁时 
    void OnDestroy()
    {
        CameraGroup = null;
        MyCamera = null;
    }
    //页面初始化时
    void Awake()
    {
        StoryBoardAnimProcessController.currentPic = myPic;
        if (CameraGroup!=null)
        {
            // The children are captured once here, so children added to CameraGroup later cannot
            // be switched to.
            MyCamera = new GameObject[CameraGroup.childCount];
            for (int index=0;index<CameraGroup.childCount;index++)
            {
                MyCamera[index] = CameraGroup.GetChild(index).gameObject;
            }
        }
    }
    // Use this for initialization
    void Start () {
        // Set in Start rather than Awake, so another script's Awake still sees the previous
        // instance or null.
        StoryBoardAnimProcessController.Instance = this;
        // The last picture lets the models of the pictures before it go.
        if (myPic == StoryBoardSpace.PictureState.Picture6 && StoryBoardManager.main != null)
        {
            StartCoroutine(_UnLoadMulRes());
        }
	}
    /// <summary>
    /// 静态方法获取控制器中某些物体
    /// </summary>
    public static GameObject GetObject(string childName)
    {
        if (StoryBoardAnimProcessController.Instance != null)
        {
            // A null or empty name returns the controller's own object instead of a child.
            if (childName == "" || childName == null)
            {
                return StoryBoardAnimProcessController.Instance.gameObject;
            }

            // Transform.Find takes a child name or a slash-separated path and yields null when
            // nothing matches.
            Transform t = StoryBoardAnimProcessController.Instance.transform.Find(childName);
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// 切换摄像机视角
    /// </summary>
    /// <param name="CameraName">摄像机名称</param>
    public void SwitchCamera(string CameraName)
    {
        if (MyCamera==null)
        {
            return;
        }
        for (int index=0;index<MyCamera.Length;index++)
        {
            // With unique names exactly one camera stays on; an unknown name turns every camera
            // off.
            MyCamera[index].SetActive(MyCamera[index].name == CameraName);
        }
    }
    /// <summary>
    /// 加载下一个模块的预设动画
    /// </summary>
    public static void LoadNextAnimation(string AnimationPrefabName)
    {
		if (StoryBoardManager.main != null) {
			// Names not listed skip this step, but their prefab is still loaded below.
			switch (AnimationPrefabName) {
			case "Picture2":
				StoryBoardManager.main.LoadPic (2);
					break;
			case "Picture3":
				StoryBoardManager.main.SetModelState (3, (int)StoryBoardModelState.UnLock);
				StoryBoardManager.main.AddModel (4);
					break;
			case "Picture4":
				StoryBoardManager.main.SetModelState (4, (int)StoryBoardModelState.UnLock);
				StoryBoardManager.main.AddModel (5);
					break;
			case "Picture5":
				StoryBoardManager.main.SetModelState (5, (int)StoryBoardModelState.UnLock);
				StoryBoardManager.main.AddModel (1);
				// The models of pictures 3 and 4 are only deactivated, and only if found under
				// modelRoot.
				Transform gameObjectToDie3 = StoryBoardManager.main.modelRoot.Find ("3_Pic3_Fireballoonstation-building");
				if (gameObjectToDie3 != null) {
					gameObjectToDie3.gameObject.SetActive (false);
				}
				Transform gameObjectToDie4 = StoryBoardManager.main.modelRoot.Find ("4_Pic4_HaiDao");
				if (gameObjectToDie4 != null) {
					gameObjectToDie4.gameObject.SetActive (false);
				}
				break;
			case "Picture6_City":
				StoryBoardManager.main.LoadPic (6);
					break;
			}
			//加载动画
			Debug.Log("[StoryBoardAnimProcessController.LoadNextAnimation]:"+AnimationPrefabName);
			// For example, "Picture3" loads "Perfabs/NewStoryBoard/Picture/Picture3".
			GameObject prefab = ResourceManager.Load<GameObject> ("Perfabs/NewStoryBoard/Picture/" + AnimationPrefabName, false);
			if (prefab != null) {
				//生成预设动画
				GameObject animationObject = GameObject.Instantiate (prefab);
				if (animationObject != null && StoryBoardManager.main) {
					animationObject.SetActive (true);
					animationObject.transform.parent = StoryBoardManager.main.transform;
					// Renaming drops the "(Clone)" suffix that Instantiate adds, so the object
					// carries the requested name.
					animationObject.transform.name = AnimationPrefabName;		
				}
			}
		}
    }
    IEnumerator _UnLoadMulRes()
    {
        StoryBoardManager.main.SetModelState(1,(int)StoryBoardModelState.UnLock);
        // Model 1 is unlocked first, then models 3, 4 and 5 exit at 0.1 s steps, about 0.3 s in
        // all.
        yield return new WaitForSeconds(0.1f);
        StoryBoardManager.main.SetModelState(3, (int)StoryBoardModelState.Eixt);
        yield return new WaitForSeconds(0.1f);
        StoryBoardManager.main.SetModelState(4, (int)StoryBoardModelState.Eixt);
        yield return new WaitForSeconds(0.1f);
        StoryBoardManager.main.SetModelState(5, (int)StoryBoardModelState.Eixt);
    }

    /// <summary>
    /// Same lookup as GetObject.
    /// </summary>
    public static GameObject FindObject(string childName)
    {
        if (StoryBoardAnimProcessController.Instance != null)
        {
            if (childName == "" || childName == null)
            {
                return StoryBoardAnimProcessController.Instance.gameObject;
            }

            Transform t = StoryBoardAnimProcessController.Instance.transform.Find(childName);
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }	
}
