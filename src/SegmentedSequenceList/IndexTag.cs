namespace SegmentedSequenceList {
    /// <summary>
    /// 下标标记
    /// </summary>
    public class IndexTag {

        /// <summary>
        /// 第几段
        /// </summary>
        public int paragraph;

        /// <summary>
        /// 第几个坐标
        /// </summary>
        public int index;

        /// <summary>
        /// 构造函数
        /// </summary>
        public IndexTag() {
            // Both fields start at -1 until set.
            paragraph = index = -1;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_paragraph"></param>
        /// <param name="_index"></param>
        public IndexTag(int _paragraph,int _index) {
            // Both values are stored as given, with no range checks.
            paragraph = _paragraph;
            index = _index;
        }
    }
}
