/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using SocktProtocol.Balloon;
using UnityEngine.UI;
using SocktProtocol.WcWorldChunk;

public class FireBalloonUI : MonoBehaviour 
{
}
