using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The app's root object: it lives through every scene, knows which game module (scene) is
/// current and switches between them.
/// </summary>
public class ZenretecCreate : MonoBehaviour
{
    public enum Module
    {
        Login,
        Zenretec3D,
        BattleRoyale,
        CTFGame,
        CTFTrainMode,
        InstanceGame01
    }

    public static ZenretecCreate main;

    /// <summary>Every how many frames a class's periodic check runs, by class name (none: every frame).</summary>
    public System.Collections.Generic.Dictionary<string, int> intervalDic = new System.Collections.Generic.Dictionary<string, int>();

    public int GetIntervalDicByClassName(string className)
    {
        int interval;
        return intervalDic.TryGetValue(className, out interval) ? interval : 0;
    }

    public Module CurrentModule { get; private set; }

    public bool IsLoading { get; set; }

    /// <summary>A video plays (the education or help videos).</summary>
    public bool IsVideoPlaying { get; set; }

    /// <summary>Raises the frame rate (to 60) while a video plays; false puts it back (30).</summary>
    public static void SetFpsTargetFrameRate(bool high)
    {
        Application.targetFrameRate = high ? 60 : 30;
    }

    /// <summary>A new player is going through the first story (the avatar is not made yet).</summary>
    public bool IsNewCommerMode { get; set; }

    /// <summary>The new player's avatar styles (body_style, hair_style…) chosen before the register form.</summary>
    public System.Collections.Generic.Dictionary<string, string> NewCommerAvatar;

    /// <summary>A new player is doing the first tasks; the 3D world then starts in their bedroom.</summary>
    public bool IsNewUserTaskMode { get; set; }

    /// <summary>The modules gone through, the last one on top.</summary>
    private readonly Stack<Module> lastModules = new Stack<Module>();

    /// <summary>Download limits; the server may replace them.</summary>
    public ZenretecDownload.MultitaskingLimit GetMultitaskLimit = new ZenretecDownload.MultitaskingLimit();

    void Awake()
    {
        main = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>Takes the module from the active scene's name; a scene that is no module keeps the current one.</summary>
    public void SetCurrentModule()
    {
        Module module;
        if (Enum.TryParse(SceneManager.GetActiveScene().name, out module))
        {
            CurrentModule = module;
        }
    }

    /// <summary>Tells the listeners that the scene is switching, then loads the module's scene.</summary>
    public void GotoTargetModule(Module module)
    {
        if (module != CurrentModule)
        {
            lastModules.Push(CurrentModule);
        }
        LoadModule(module);
    }

    /// <summary>Goes back to the module the player came from; when that is the login, it logs out.</summary>
    public void BackToLastLayer()
    {
        Module last = lastModules.Count > 0 ? lastModules.Pop() : Module.Login;
        if (last == Module.Login)
        {
            Logout();
            return;
        }
        LoadModule(last);
    }

    private void LoadModule(Module module)
    {
        Debug.Log("[ZenretecCreate.GotoTargetModule] " + module);
        EventDispatcher.Instance.DispatchEvent(CommonEventType.SWITCH_SCENE_START, module.ToString());
        SceneManager.LoadScene(module.ToString());
        CurrentModule = module;
    }

    /// <summary>Turns the screen, and the desktop window, to landscape, the 3D world's layout.</summary>
    public void SetUILayoutLandscape()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if (ZenretecResolution.main != null)
        {
            ZenretecResolution.main.SetOrientation(true);
        }
    }

    public void CloseApplication()
    {
        Debug.Log("[ZenretecCreate.CloseApplication]");
        Application.Quit();
    }

    /// <summary>Goes back to the login scene, whose load ends the old scene's objects (the world's leave names the user),
    /// then forgets the user.</summary>
    public void Logout()
    {
        lastModules.Clear();
        EventDispatcher.Instance.DispatchEvent(CommonEventType.LOG_OUT);
        LoadModule(Module.Login);
        UserManager.current = null;
    }
}
