/*
 * Option sets for the spline tools: connection heading, Bezier handle modes, clamping,
 * interpolation, orientation and swirl, planes, position modes, repeat order, update timing and
 * axes.
 */
namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Minus is -1, so the default value 0 is Sharp, not Minus.
    /// </summary>
    public enum ConnectionHeadingEnum
    {
        Minus = -1,
        Sharp = 0,
        Plus = 1,
        Auto = 2
    }

    /// <summary>
    /// Uses 1, 2 and 8 like the bit values of the next enum but leaves out 4, and carries no Flags
    /// attribute.
    /// </summary>
    public enum CurvyAdvBezierModeEnum
    {
        None = 0,
        Direction = 1,
        Length = 2,
        Combine = 8
    }

    public enum CurvyBezierModeEnum
    {
        None = 0,
        Direction = 1,
        Length = 2,
        Connections = 4,
        Combine = 8
    }

    public enum CurvyClamping
    {
        Clamp = 0,
        Loop = 1,
        PingPong = 2
    }

    public enum CurvyInterpolation
    {
        Linear = 0,
        CatmullRom = 1,
        TCB = 2,
        Bezier = 3
    }

    public enum CurvyOrientation
    {
        None = 0,
        Dynamic = 1,
        Static = 2
    }

    public enum CurvyOrientationSwirl
    {
        None = 0,
        Segment = 1,
        AnchorGroup = 2,
        AnchorGroupAbs = 3
    }

    public enum CurvyPlane
    {
        XY = 0,
        XZ = 1,
        YZ = 2
    }

    /// <summary>
    /// Relative is 0, so an unset value reads as relative rather than world units.
    /// </summary>
    public enum CurvyPositionMode
    {
        Relative = 0,
        WorldUnits = 1
    }

    public enum CurvyRepeatingOrderEnum
    {
        Random = 0,
        Row = 1
    }

    public enum CurvyUpdateMethod
    {
        Update = 0,
        LateUpdate = 1,
        FixedUpdate = 2
    }

    public enum OrientationAxisEnum
    {
        Up = 0,
        Down = 1,
        Forward = 2,
        Backward = 3,
        Left = 4,
        Right = 5
    }

    public enum OrientationModeEnum
    {
        None = 0,
        Orientation = 1,
        Tangent = 2
    }
}
