using System.Collections.Generic;

namespace WelvoNor
{
    /// <summary>
    /// 吃點心資訊
    /// </summary>
    public class FoodData
    {
        /// <summary>
        /// 吃後恢復總量
        /// </summary>
        public int energy_recover;
        /// <summary>
        /// 每次間隔吃掉量
        /// </summary>
        public int energy_recover_each;
        /// <summary>
        /// 時間持續
        /// </summary>
        public float time_duration;
        /// <summary>
        /// 間隔
        /// </summary>
        public int time_interval;
    }

    /// <summary>
    /// 吃點心設定檔
    /// </summary>
    public class FoodConfig
    {
        /// <summary>
        /// 資料
        /// </summary>
        public List<FoodData> data;
        /// <summary>
        /// 更新時間
        /// </summary>
        public double update_time;

        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so the time it runs is not
        /// fixed.
        /// </summary>
        ~FoodConfig()
        {
            if (data != null)
            {
                data = null;
            }
        }
    }
}
