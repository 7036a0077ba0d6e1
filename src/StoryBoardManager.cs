/*
 * Runs the 3D storyboard scene, from loading through skipping and exiting. Awake publishes the
 * static main, wires the skip and exit buttons, overrides frame rate and volumes unless isDebug is
 * set, and reads a JSON config mapping picture ids to models. Start's coroutine shows a loading
 * UI, queues picture 1's models, instantiates the first picture prefab with its music, and then
 * reveals those models. Queued models are instantiated one per frame in Update and kept inactive
 * in models under "picId_modelName" keys, which SetModelState later hides, shows or destroys. Skip
 * advances StoryBoardAnimProcessController to the next picture or exits on the last one. Exit
 * restores the saved settings, returns to the login screen and unloads the scene shortly after.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenreLin.AppMain;
using UnityEngine.UI;
using Sound;
using FenreLin.Language;
using StoryBoardSpace;
using ZenretecPlayerSpace;
using CharacterSpace;
using MelvaVo;

/// <summary>
/// 3D动态故事板管理器.
/// </summary>
public class StoryBoardManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; _LoadPic2 also reaches the manager through it.
    /// </summary>
    public static StoryBoardManager main;
    /// <summary>
    /// Track most recently started by PlayStoryBoardBGSound, used to ignore repeat requests and to
    /// stop the previous track.
    /// </summary>
    private string currentBgm;
    public Button btnSkip;
    public Button btnExit;

    public bool isDebug;

    /// <summary>
    /// Captured by InitEnvSetting for RestoreEnvSetting; volumes are stored on a 0–10 scale, so a
    /// MusicVolume of 0.75 is kept as 7.
    /// </summary>
    private int previousFps;
    private int previousMusicVolume;
    private int previousVolume3D;

    private float time;
    private float sum;
    private int count;

    /// <summary>
    /// Instantiated models keyed by "picId_modelName"; the same string is used as the GameObject
    /// name.
    /// </summary>
    public Dictionary<string, GameObject> models = new Dictionary<string, GameObject>();
    /// <summary>
    /// Cloned config entries waiting to be instantiated, consumed from the front by
    /// LoadModelObeject.
    /// </summary>
    public List<BasicModelData> creatList = new List<BasicModelData>();
    /// <summary>
    /// createCount counts frames since the last instantiation; with createRate 1, one queued model
    /// is created every frame.
    /// </summary>
    private int createCount = 1;
    private int createRate = 1;

    public Transform modelRoot;
    /// <summary>
    /// Config loaded from JSON mapping a picture id to the models it needs; it stays null if the
    /// asset is missing or empty.
    /// </summary>
    public Dictionary<int, List<BasicModelData>> modelDic;

    /// <summary>
    /// World position where CreateZenretecCharacter places the character.
    /// </summary>
    private Vector3 zenretecPos = new Vector3(-6.65f, 110.4f, 4.67f);
    public GameObject myZenretec;

    public GameObject UpBar;
    public GameObject BottomBar;

    /// <summary>
    /// Clears the static main and the animation controller's static Instance so neither keeps
    /// pointing at objects of this scene.
    /// </summary>
    private void OnDestroy()
    {
        main = null;
        modelRoot = null;
        btnSkip = btnExit = null;
        UpBar = BottomBar = null;
        myZenretec = null;

        StoryBoardAnimProcessController.Instance = null;

        if (models != null)
        {
            models.Clear();
        }

        if (modelDic != null)
        {
            modelDic.Clear();
        }

        if (creatList != null)
        {
            creatList.Clear();
        }
    }

    /// <summary>
    /// main is set first, and the config is read here so that Start's coroutine finds modelDic
    /// loaded when it calls AddModel(1).
    /// </summary>
    private void Awake()
    {
        main = this;

        if (btnSkip != null)
        {
            btnSkip.onClick.AddListener(() =>
            {
                OnSkip();
            });
        }

        if (btnExit != null)
        {
            btnExit.onClick.AddListener(() =>
            {
                OnExit();
            });
        }

        // Debug runs keep the current frame rate and volumes.
        if (!isDebug)
        {
            InitEnvSetting();
        }

        ReadModelDataConfig();
        
        // The skip and exit buttons hide 10 s after start; a later screen click shows them again.
        Invoke("HideGreenBtns", 10f);
    }

    private void Start()
    {
        StartCoroutine(_LoadScene());
    }

    private void Update()
    {
        // At most one queued model is instantiated per frame, before the click check.
        LoadModelObeject();

        time += Time.deltaTime;
        sum += 1 / Time.deltaTime;
        ++count;
        if (time > 1f)
        {
            count = (int)Mathf.Floor(sum / count);
            time -= 1.0f;
            count = 0;
            sum = 0;
        }

        // Any left click brings back the skip and exit buttons.
        if (Input.GetMouseButtonDown(0))
        {            
            BtnBehaviour();
        }
    }

    #region Common Methods
    /// <summary>
    /// Removes the AudioListener on this object, loads the first picture prefab under this
    /// transform, and starts the first BGM. The delayed PlayStoryBoardBGDefaultSound repeats the
    /// same request, which PlayStoryBoardBGSound ignores when currentBgm already holds that track.
    /// </summary>
    private void InitPicture()
    {
        AudioListener tmpAudio = this.gameObject.GetComponent<AudioListener>();
        if (tmpAudio != null)
        {
            Destroy(tmpAudio);
        }

        string name = "Picture1_City";
        GameObject picture = ResourceManager.Load<GameObject>("Perfabs/NewStoryBoard/Picture/" + name);
        if (picture != null)
        {
            picture = Instantiate(picture);
            picture.transform.parent = this.transform;
            // Naming the instance lets GetAnimation find it by name under this transform.
            picture.transform.name = name;
            picture.SetActive(true);
        }

        Invoke("PlayStoryBoardBGDefaultSound", 0.2f);

        //---------------------------
        // 播放BGM
        //---------------------------
        PlayStoryBoardBGSound(SoundURLConfig.Instance.STORYBOARD_BGM1);
    }

    public void PlayStoryBoardBGDefaultSound()
    {
        PlayStoryBoardBGSound(SoundURLConfig.Instance.STORYBOARD_BGM1);
    }

    /// <summary>
    /// Saves the current frame rate and volumes, then sets targetFrameRate to -1 (the platform
    /// default) and raises music and effects volume to 10.
    /// </summary>
    private void InitEnvSetting()
    {
        previousFps = Application.targetFrameRate;
        previousMusicVolume = (int)(PlaySound.MusicVolume * 10);
        previousVolume3D = (int)(PlaySound.Volume3D * 10);

        Application.targetFrameRate = -1;

        AudioUISettings.SetMusicVolume(10);
        AudioUISettings.SetSFXVolume(10);
    }

    /// <summary>
    /// Puts back the values captured by InitEnvSetting.
    /// </summary>
    private void RestoreEnvSetting()
    {
        Application.targetFrameRate = previousFps;

        AudioUISettings.SetMusicVolume(previousMusicVolume);
        AudioUISettings.SetSFXVolume(previousVolume3D);
    }
    #endregion

    #region Animation Processing Methods
    /// <summary>
    /// 获取动画
    /// </summary>
    /// <param name="animationName">动画名</param>
    /// <returns></returns>
    public GameObject GetAnimation(string animationName)
    {
        // transform.Find searches direct children by name, or follows a slash-separated path, and
        // returns null when nothing matches.
        Transform aniTransform = transform.Find(animationName);
        if (aniTransform != null)
        {
            return aniTransform.gameObject;
        }

        return null;
    }
    #endregion

    #region PlaySound
    /// <summary>
    /// 播放设定故事中的背景声音
    /// </summary>
    /// <param name="bgm"></param>
    public void PlayStoryBoardBGSound(string bgm)
    {
        // Without a SoundManager nothing happens. The same track as currentBgm is a no-op; a
        // different one stops the old track first, then starts the new one unless SoundManager
        // already reports it playing. currentBgm only changes when this method starts the track
        // itself.
        if (SoundManager.main != null)
        {
            if (currentBgm == bgm)
            {
                return;
            }
            else if (currentBgm != null)
            {              
                StopStoryBoardBGSound(currentBgm);
            }

            if (!SoundManager.main.IsPlayingMusic(bgm))
            {
                SoundManager.main.PlayMusicSound(bgm, true);
                currentBgm = bgm;
            }
        }
    }

    public void StopStoryBoardBGSound(string bgm)
    {
        if (SoundManager.main != null)
        {
            SoundManager.main.StopMusic(bgm);
        }
    }
    #endregion

    #region BtnMethods
    /// <summary>
    /// 动态故事板跳过按钮触发事件
    /// </summary>
    public void OnSkip()
    {
        PlaySound.StopAll2DSound();
        PlaySound.StopAll3DSound();

        // Before Picture6, skipping destroys the parent object of the current animation controller
        // and loads the next picture; nothing is loaded if Instance or its parent is missing. On
        // Picture6 it exits instead.
        if (StoryBoardAnimProcessController.currentPic != PictureState.Picture6)
        {
            if (StoryBoardAnimProcessController.Instance != null && StoryBoardAnimProcessController.Instance.transform.parent != null)
            {
                DestroyImmediate(StoryBoardAnimProcessController.Instance.transform.parent.gameObject);
                // Depends on PictureState values being consecutive. For example, Picture3 + 1
                // loads "Picture4"; 6 has several names, and its picture is "Picture6_City".
                PictureState next = (PictureState)((int)StoryBoardAnimProcessController.currentPic + 1);
                StoryBoardAnimProcessController.LoadNextAnimation(next == PictureState.Picture6 ? "Picture6_City" : next.ToString());
            }
        }
        else
        {
            Debug.Log("Quit!");
            OnExit();
        }
    }

    /// <summary>
    /// 动态故事板退出按钮触发事件
    /// </summary>
    public void OnExit()
    {
        // Restores settings, shows the login panel in registration mode, stops all sound and
        // disables listeners right away, then unloads the storyboard scene asset after 0.2 s.
        // LoginControl.main must exist.
        RestoreEnvSetting();

        LoginControl.main.gameObject.SetActive(true);
        LoginControl.main.SwitchRegist(true);

        PlaySound.StopAll2DSound();
        PlaySound.StopAll3DSound();
        PlaySound.StopStoryBoardBGSound();

        UnLoadAudioListener();
        Invoke("UnLoadScene", 0.2f);
    }

    private void UnLoadScene()
    {
        ResourceManager.UnloadSceneAsset("NewStoryBoard/NewStoryBoard", true);
    }

    /// <summary>
    /// 将所有故事板物体上的声音组件进行禁用
    /// </summary>
    private void UnLoadAudioListener()
    {
        // The default overload skips inactive children, so only listeners on active objects under
        // this transform, including its own, are disabled.
        AudioListener[] tmpListeners = this.transform.GetComponentsInChildren<AudioListener>();
        foreach (AudioListener al in tmpListeners)
        {
            al.enabled = false;
        }
    }

    /// <summary>
    /// 屏幕点击事件
    /// </summary>
    private void BtnBehaviour()
    {
        // The 5 s auto-hide is scheduled only when the exit button was hidden, so clicks while the
        // buttons are visible queue no extra hides.
        if (!btnSkip.gameObject.activeInHierarchy)
        {
            btnSkip.gameObject.SetActive(true);
        }

        if (!btnExit.gameObject.activeInHierarchy)
        {
            btnExit.gameObject.SetActive(true);
            Invoke("HideGreenBtns", 5f);
        }
    }

    /// <summary>
    /// Invoked by name from Awake and BtnBehaviour, so the string passed to Invoke must match this
    /// method name.
    /// </summary>
    private void HideGreenBtns()
    {
        if (btnSkip.gameObject.activeInHierarchy)
        {
            btnSkip.gameObject.SetActive(false);
        }

        if (btnExit.gameObject.activeInHierarchy)
        {
            btnExit.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Model Methods
    /// <summary>
    /// 读取模型配置文件
    /// </summary>
    public void ReadModelDataConfig()
    {
        // A missing or empty asset leaves modelDic as it was, null on first use; a parse that
        // returns null only logs.
        TextAsset config = ResourceManager.Load<TextAsset>("Config/NewStoryBoard/StoryBoardModelConfig");
        if (config != null)
        {
            if (string.IsNullOrEmpty(config.text))
            {
                return;
            }

            modelDic = Json.DeserializeJson<Dictionary<int, List<BasicModelData>>>(config.text);
            if (modelDic == null)
            {
                Debug.Log("ReadModelDataConfig: conifg have no data!");
            }
        }
    }

    /// <summary>
    /// 抛出创建物体
    /// </summary>
    /// <param name="picID"></param>
    public void AddModel(int picID)
    {
        // Queues a clone of each config entry for picID whose "picId_modelName" key is not yet
        // instantiated, leaving the entries in modelDic unchanged. The queue itself is not
        // checked, so entries already waiting are queued again on a second call.
        if (modelDic != null)
        {
            if (modelDic.ContainsKey(picID))
            {
                foreach (BasicModelData data in modelDic[picID])
                {
                    if (!models.ContainsKey(data.picId + "_" + data.modelName))
                    {
                        creatList.Add((BasicModelData)data.Clone());
                    }
                }
            }
            else
            {
                Debug.Log("ReadModelDataConfig: conifg have no picId:" + picID + " data!");
            }
        }
    }

    /// <summary>
    /// 设置模型状态
    /// </summary>
    /// <param name="picId"></param>
    /// <param name="state"></param>
    public void SetModelState(int picId, int state)
    {
        // State 0 hides, 1 shows and 2 destroys and forgets each instantiated model of picId;
        // other values log. Models still waiting in the queue are skipped.
        if (modelDic == null || !modelDic.ContainsKey(picId))
        {
            Debug.Log("SetModelState: have no picId:" + picId + " data!");
            return;
        }

        // Keys are built from each entry's own picId and modelName and deduplicated, so two
        // entries with picId 3 and modelName "Tree" give one key "3_Tree". Walking this separate
        // list lets case 2 remove keys from models during the loop.
        List<BasicModelData> datas = modelDic[picId];
        //list用于防止重复的id
        List<string> list = new List<string>();
        foreach (BasicModelData data in datas)
        {
            if (!list.Contains(data.picId + "_" + data.modelName))
            {
                list.Add(data.picId + "_" + data.modelName);
            }
        }

        foreach (string id in list)
        {
            if (models.ContainsKey(id))
            {
                switch (state)
                {
                    case 0:
                        models[id].SetActive(false);
                        break;
                    case 1:
                        models[id].SetActive(true);
                        break;
                    case 2:
                        Destroy(models[id]);
                        models.Remove(id);
                        break;
                    default:
                        Debug.Log("SetModelState: state:" + state + "is invalid!");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 匀速生成模型物体，避免卡机
    /// </summary>
    private void LoadModelObeject()
    {
        // Instantiates the front entry, inactive, at its configured position under modelRoot. The
        // entry is dequeued even when the prefab fails to load, so one bad name does not stall the
        // queue.
        if (creatList.Count > 0)
        {
            createCount++;
            if (createCount >= createRate)
            {
                GameObject go = ResourceManager.Load<GameObject>("Perfabs/NewStoryBoard/Model/" + creatList[0].modelName);
                if (go != null)
                {
                    go = Instantiate(go);
                    go.transform.parent = modelRoot;
                    go.transform.position = creatList[0].GetModelPos();
                    go.transform.name = creatList[0].picId + "_" + creatList[0].modelName;
                    go.SetActive(false);
                    // A key already present keeps its first object; this new instance stays under
                    // modelRoot without being tracked.
                    if (!models.ContainsKey(go.transform.name))
                    {
                        models.Add(go.transform.name, go);
                    }
                }

                creatList.RemoveAt(0);
                createCount = 0;
            }
        }
    }
    #endregion

    #region Coroutine
    /// <summary>
    /// After the 2.5 s wait SetModelState(1, 1) shows picture 1's models; any not instantiated by
    /// then are skipped and stay inactive.
    /// </summary>
    private IEnumerator _LoadScene()
    {
        SingletonBehaviour<AppView>.Instance.ShowUI(LanguangeEx.Lang(this, PanelEnum.None, "Loading"), true);
        AddModel(1);
        yield return new WaitForSeconds(2.5f);

        InitPicture();
        SetModelState(1, 1);
        yield return new WaitForSeconds(0.5f);

        SingletonBehaviour<AppView>.Instance.HideUI(true, true, true, true);
    }

    /// <summary>
    /// Only picture ids 2 and 6 trigger model work; other ids do nothing.
    /// </summary>
    public void LoadPic(int picId)
    {
        switch (picId)
        {
            case 2:
                StartCoroutine(_LoadPic2());
                break;
            case 6:
                StartCoroutine(_LoadPic6());
                break;
        }
    }

    /// <summary>
    /// Destroys picture 1's models, then queues picture 3's models one frame later.
    /// </summary>
    private IEnumerator _LoadPic2()
    { 
        main.SetModelState(1, 2);
        yield return new WaitForEndOfFrame();
        AddModel(3);
    }

    /// <summary>
    /// Shows picture 1's models again and destroys those of pictures 3, 5 and 4, one step per
    /// frame.
    /// </summary>
    private IEnumerator _LoadPic6()
    {
        SetModelState(1, 1);
        yield return new WaitForEndOfFrame();
        SetModelState(3, 2);
        yield return new WaitForEndOfFrame();
        SetModelState(5, 2);
        yield return new WaitForEndOfFrame();
        SetModelState(4, 2);
    }
    #endregion

    #region Zenretec Methods
    /// <summary>
    /// Builds avatar attributes from the string values in NewCommerAvatar; each key present is
    /// parsed with Convert.ToInt32, which throws on non-numeric text, and missing keys leave the
    /// RoleAttribute defaults.
    /// </summary>
    public void CreateZenretecCharacter()
    {
        // zenretec's avatar
        RoleAttribute roleAttribute = null;
        if (ZenretecCreate.main != null && ZenretecCreate.main.NewCommerAvatar != null)
        {
            roleAttribute = new RoleAttribute();
            string tmpValue = null;
            if (ZenretecCreate.main.NewCommerAvatar.TryGetValue("body_style", out tmpValue))
            {
                roleAttribute.body_style = Convert.ToInt32(tmpValue);
            }
            if (ZenretecCreate.main.NewCommerAvatar.TryGetValue("hair_style", out tmpValue))
            {
                roleAttribute.hair_style = Convert.ToInt32(tmpValue);
            }
            if (ZenretecCreate.main.NewCommerAvatar.TryGetValue("eyes_style", out tmpValue))
            {
                roleAttribute.eyes_style = Convert.ToInt32(tmpValue);
            }
            if (ZenretecCreate.main.NewCommerAvatar.TryGetValue("eyebrow_style", out tmpValue))
            {
                roleAttribute.eyebrow_style = Convert.ToInt32(tmpValue);
            }
            if (ZenretecCreate.main.NewCommerAvatar.TryGetValue("mouth_style", out tmpValue))
            {
                roleAttribute.mouth_style = Convert.ToInt32(tmpValue);
            }
        }

        // The instance is parented here, placed at zenretecPos, named, given the avatar if one was
        // built, made the camera target and stored in myZenretec.
        GameObject zenretec = ResourceManager.Load<GameObject>(World.modelPath + "Zenretec/StoryBoardZenretec");
        if (zenretec != null)
        {
            zenretec = Instantiate(zenretec);
            zenretec.transform.parent = this.transform;
            zenretec.transform.localScale = Vector3.one;
            zenretec.transform.position = zenretecPos;
            zenretec.transform.name = "Character_YoungZenretec";
            if (roleAttribute != null)
            {
                zenretec.GetComponent<ZenretecBody>().Initialize(roleAttribute);
            }
            // CameraController.main must exist when a prefab was loaded.
            CameraController.main.SetTarget(zenretec.transform, false);
            myZenretec = zenretec;
        }

        // Runs even if the prefab failed to load; GoOnSkateBoard then does nothing because
        // myZenretec is null.
        GoOnSkateBoard();
    }

    /// <summary>
    /// Builds a level-0 purple skateboard item with a fixed id and equips it through PlayerProps;
    /// RGBColor.Init runs even when no character exists.
    /// </summary>
    public void GoOnSkateBoard()
    {
        ItemData item = new ItemData();
        item.kind = ItemKind.Skateboard;
        item.level = 0;
        item.color = ItemColor.Purple;
        item.id = "220103";
        RGBColor.Init();

        if (myZenretec != null)
        {
            myZenretec.GetComponent<PlayerProps>().SetUseProp(item, true, true, null);
        }
    }

    /// <summary>
    /// An empty ItemData with false takes the prop off; nothing happens without a character.
    /// </summary>
    public void GoDownSkateBoard()
    {
        if (myZenretec != null)
        {
            myZenretec.GetComponent<PlayerProps>().SetUseProp(new ItemData(), false, true, null);
        }
    }

    /// <summary>
    /// UpBar and BottomBar must both be assigned; they are switched together.
    /// </summary>
    public void SetBarState(bool active)
    {
        UpBar.SetActive(active);
        BottomBar.SetActive(active);
    }

    /// <summary>
    /// Sets both buttons directly; unlike BtnBehaviour, it schedules no auto-hide.
    /// </summary>
    public void SetButtonState(bool active)
    {
        btnSkip.gameObject.SetActive(active);
        btnExit.gameObject.SetActive(active);
    }
    #endregion
}
