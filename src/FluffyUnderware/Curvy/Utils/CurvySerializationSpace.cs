/*
 * Which coordinate space serialized spline data uses; World is default 0.
 */
namespace FluffyUnderware.Curvy.Utils
{
    public enum CurvySerializationSpace
    {
        World = 0,
        Self = 1,
        WorldSpline = 2
    }
}
