using UnityEngine;

/// <summary>
/// Base of MonoBehaviour singletons. Instance is the live component; when there is none, it is
/// looked up in the scene, else created on a new GameObject named after the type.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
        set { instance = value; }
    }

    public static T main
    {
        get { return Instance; }
    }

    public static bool hasInstance
    {
        get { return instance != null; }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
