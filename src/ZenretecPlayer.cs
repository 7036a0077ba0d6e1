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

    public bool isWater;
    public bool isOnParachute;

    /// <summary>Swimming: in the water on foot (a rider in the water is taken off the vehicle).</summary>
    public bool isSwimming
    {
        get { return isWater && (Props == null || !Props.OnVehicle); }
    }

    /// <summary>The hit points, which attack results take off and give back (AttackControl).</summary>
    public int MyHp = 100;

    /// <summary>Downed in battle royale (the yellow health), and whether the downed state was interrupted.</summary>
    public bool isYellowMyHp;
    public bool isDoMyHp;

    /// <summary>Called when a state change ends the drink.</summary>
    public System.Action DrinkJuiceCall;

    public PlayerProps Props { get { return GetComponent<PlayerProps>(); } }
    public ZenretecBehaviour Behavior { get { return GetComponent<ZenretecBehaviour>(); } }
    public ZenretecBrBehaviour BrBehavior { get { return GetComponent<ZenretecBrBehaviour>(); } }
    public BRPlayerBehaviour BrPlayer { get { return GetComponent<BRPlayerBehaviour>(); } }
    public ZenretecUseProps UseProp { get { return GetComponent<ZenretecUseProps>(); } }

    /// <summary>The controller that moves the player: the local player's, none for the others.</summary>
    public CharacterControl Controller
    {
        get { return CharacterControl.hasInstance && CharacterControl.Instance.me == this ? CharacterControl.Instance : null; }
    }

    /// <summary>The capsule of the controller takes the vehicle's size (or the one on foot).</summary>
    public void UpdateController(CalteNex.VehicleConfig config, bool onVehicle)
    {
        CharacterController cc = GetComponent<CharacterController>();
        if (cc != null && config != null)
        {
            cc.center = config.GetCenter;
            cc.height = config.height;
            cc.radius = config.radius;
        }
    }
}
