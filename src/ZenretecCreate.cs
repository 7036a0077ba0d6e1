using System;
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

    public Module CurrentModule { get; private set; }

    public bool IsLoading { get; set; }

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
        Debug.Log("[ZenretecCreate.GotoTargetModule] " + module);
        EventDispatcher.Instance.DispatchEvent(CommonEventType.SWITCH_SCENE_START, module.ToString());
        SceneManager.LoadScene(module.ToString());
        CurrentModule = module;
    }

    public void CloseApplication()
    {
        Debug.Log("[ZenretecCreate.CloseApplication]");
        Application.Quit();
    }

    /// <summary>Forgets the user and goes back to the login scene.</summary>
    public void Logout()
    {
        UserManager.current = null;
        EventDispatcher.Instance.DispatchEvent(CommonEventType.LOG_OUT);
        GotoTargetModule(Module.Login);
    }
}
