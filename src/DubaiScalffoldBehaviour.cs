using UnityEngine;

/// <summary>The scaffold of a building that the players donate to.</summary>
public class DubaiScalffoldBehaviour : MonoBehaviour
{
    /// <summary>The scaffold of a model and the level it went up to.</summary>
    public class ScalffoldInfo
    {
        public int id;
        public int level;
    }
}
