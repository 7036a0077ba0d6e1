using UnityEngine;

namespace Sound
{
    /// <summary>
    /// 声音类型
    /// </summary>
    public enum SounStyle
    {
        /// <summary>
        /// Zero is music, one is sound effects.
        /// </summary>
        muisc = 0,
        sfx = 1
    }
    /// <summary>
    /// 声源格式
    /// </summary>
    public enum SoundType
    {
        /// <summary>
        /// Zero is 2D, so an unset source plays as 2D.
        /// </summary>
        S2d = 0,
        S3d = 1
    }
}
