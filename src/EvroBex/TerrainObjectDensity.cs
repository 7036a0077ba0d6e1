using System.Collections.Generic;

namespace EvroBex
{
    public struct TerrainObjectDensity
    {
        /// <summary>
        /// 物件类型
        /// </summary>
        public int type;
        /// <summary>
        /// 棋盘现比例
        /// </summary>
        public float ratio;
        /// <summary>
        /// 条状密度
        /// </summary>
        public float density;
        /// <summary>
        /// 种类密度
        /// </summary>
        public float species_density;
        /// <summary>
        /// 建筑比例
        /// </summary>
        public float building_ratio;
        /// <summary>
        /// 建筑密度
        /// </summary>
        public float building_density;
        /// <summary>
        /// Each array holds terrain style data. The list may be null when the struct is left at its
        /// default.
        /// </summary>
        public List<int[]> list; //地形式样信息
    }
}
