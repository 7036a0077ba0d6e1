/*
 * Keeps DataList ordered by squared distance from origin. Add finds each item's place by a linear
 * scan and inserts it there, so each insert computes one distance per item already held.
 */
using System;
using System.Collections.Generic;

namespace CustomData.Map
{
    /// <summary>
    /// A list kept in order of distance from origin (nearest first when ascending), each item's
    /// position given by getPos.
    /// </summary>
    public class WorldPosSort<T>
    {
        private readonly WorldPos origin;
        private readonly Func<T, WorldPos> getPos;
        private readonly bool ascending;

        public List<T> DataList = new List<T>();

        public WorldPosSort(WorldPos origin, Func<T, WorldPos> getPos, bool ascending)
        {
            this.origin = origin;
            this.getPos = getPos;
            this.ascending = ascending;
        }

        public void Add(T item)
        {
            long distance = Distance(item);
            int i = 0;
            // Passing over equal distances keeps ties in arrival order: ascending [1,4,4] plus a 4
            // inserts at index 3.
            while (i < DataList.Count && (ascending ? Distance(DataList[i]) <= distance : Distance(DataList[i]) >= distance))
            {
                i++;
            }
            DataList.Insert(i, item);
        }

        private long Distance(T item)
        {
            WorldPos d = getPos(item) - origin;
            // Squares are summed in long, and the square root is skipped because it would not
            // change the order.
            return (long)d.x * d.x + (long)d.y * d.y + (long)d.z * d.z;
        }
    }
}
