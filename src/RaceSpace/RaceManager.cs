using UnityEngine;
using CustomData;
using SocktProtocol;
using Random = UnityEngine.Random;
using CSProtocol;
using CustomDragFunction;
using SocktProtocol.Skill;
using LuaFramework;
using UI.RacingUI;
using Avatar3D;
using RSG;
using LuaInterface;
using SocktProtocol.TrivialProtocol;
using Wow;
using Data;

namespace RaceSpace
{
    #region Race Enum

    /// <summary>
    /// Members number 0 to 2 in order, so Tutorial is the default.
    /// </summary>
    public enum RaceMode
    {
        Tutorial,
        Racing,
        Bumper
    }

    public enum RaceSkillsType
    {
        /// <summary>
        /// Null is zero, so an unset skill reads as no skill.
        /// </summary>
        Null,
        Accelerator,
        Rotating,
        Fly,
        Dynamic,
        Wheel_effects
    }
    /// <summary>
    /// The attribute only applies to types Unity serializes; the enum itself is stored as its
    /// number, Basic 0 and Rival 1.
    /// </summary>
    [System.Serializable]
    public enum HpTriggerType
    {
        Basic,
        Rival
    }
    #endregion
}
