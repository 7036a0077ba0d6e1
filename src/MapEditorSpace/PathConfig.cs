/*
 * Holds a path between two cities, with each endpoint packed as six floats: position at indices 0
 * to 2 and Euler angles at 3 to 5.
 */
using UnityEngine;

namespace MapEditorSpace
{
    public struct PathConfig
    {
        public int start_city_id;
        public string start_fire_balloon;
        public int end_city_id;
        public string end_fire_balloon;
        /// <summary>
        /// Each array needs at least six elements, or the getters below throw.
        /// </summary>
        public float[] start;
        public float[] end;

        public Vector3 GetStartPosition()
        {
            return new Vector3(start[0], start[1], start[2]);
        }

        public Vector3 GetStartEuler()
        {
            return new Vector3(start[3], start[4], start[5]);
        }

        public Vector3 GetEndPosition()
        {
            return new Vector3(end[0], end[1], end[2]);
        }

        public Vector3 GetEndEuler()
        {
            return new Vector3(end[3], end[4], end[5]);
        }
    }
}
