using UnityEngine;

// Stands in for the Time of Day asset's sky (not on NuGet): the instance in the scene and the
// sky's colour, which this stand-in holds and does not compute.
public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public Color skyColor = Color.gray;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public Color SampleSkyColor()
    {
        return skyColor;
    }
}
