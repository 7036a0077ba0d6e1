/*
 * Comic picture numbers where several names share 1 and 6; turning 1 or 6 back into a name may
 * give any of those aliases.
 */
using UnityEngine;

namespace StoryBoardSpace
{
    /// <summary>
    /// 漫画状态
    /// </summary>
    public enum PictureState
    {
        Picture1 = 1,
        Picture1_City = 1,
        Picture1_Farm=1,
        Picture1_Factory=1,
        Picture1_Boarding=1,
        Picture1_Universe=1,
        Picture2 = 2,
        Picture3 = 3,
        Picture4 = 4,
        Picture5 = 5,
        Picture6 = 6,
        Picture6_City=6,
        Picture6_Universe=6
    }
}
