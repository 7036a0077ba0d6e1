using CharacterSpace;
using SocktProtocol.WcUserLevel;
using UnityEngine;
using ZenretecPlayerSpace;

/// <summary>A player's avatar in the 3D world: the role attribute it was built from, its level, and its body.</summary>
public class ZenretecPlayer : MonoBehaviour
{
    public RoleAttribute Attribute;
    public LevelData_Receive LevelData;

    public ZenretecBody Body
    {
        get { return GetComponentInChildren<ZenretecBody>(); }
    }
}
