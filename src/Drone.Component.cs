using UnityEngine;

/// <summary>A drone taxi in the world; DroneSync beside it keeps its rider's place in sync.</summary>
public class Drone : MonoBehaviour
{
}
