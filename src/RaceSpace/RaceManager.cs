/*
 * Race enums for mode, skill and HP trigger kind, plus a race manager holding one finished flag.
 */
using UnityEngine;
using CustomData;
using SocktProtocol;
using Random = UnityEngine.Random;
using CustomDragFunction;
using LuaFramework;
using Avatar3D;
using LuaInterface;
using SocktProtocol.TrivialProtocol;

namespace RaceSpace
{
    #region Race Enum

    /// <summary>
    /// Tutorial is 0 and so the default.
    /// </summary>
    public enum RaceMode
    {
        Tutorial,
        Racing,
        Bumper
    }

    public enum RaceSkillsType
    {
        Null,
        Accelerator,
        Rotating,
        Fly,
        Dynamic,
        Wheel_effects
    }
    [System.Serializable]
    public enum HpTriggerType
    {
        Basic,
        Rival
    }
    #endregion
}

namespace RaceSpace
{
    /// <summary>The race under way: whether its ranking has come (the race is over).</summary>
    public class RaceManager : Singleton<RaceManager>
    {
        /// <summary>
        /// Publicly settable; it stays false until a caller sets it.
        /// </summary>
        public bool IsGameFinished { get; set; }
    }
}
