/*
 * Compass sides numbered 1 to 4; default 0 matches no member.
 */
using UnityEngine;

namespace BalloonPath
{
    public enum StationDirection
    {
        east = 1,
        south = 2,
        west = 3,
        north = 4
    }
}
