/// <summary> 
/// Base class of singleton non-monobehaviour.
/// </summary>
public class Singleton<T> where T : new()
{
    private static T m_Instance = default(T);
    private static object s_objectLock = new object();
    public static T Instance
    {
        get
        {
            lock (s_objectLock)
            {
                // For a reference type default(T) is null, so new T() is built once under the
                // lock. Later reads return that same object.
                if (m_Instance == null)
                {
                    m_Instance = default(T) != null ? default(T) : new T();
                }
            }
            return m_Instance;
        }
    }
    protected Singleton()
    {
    }

    public static bool hasInstance => m_Instance != null;

    /// <summary>
    /// Clearing the static means the next Instance read builds a fresh object.
    /// </summary>
    public virtual void Dispose()
    {
        m_Instance = default(T);
    }
}
