using BlockSpace;
using CTFGameSpace;
using UnityEngine;

namespace CTFGameSpace
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum PropsType
    {
        /// <summary>
        /// Zero is Block, so an unset prop type reads as a block.
        /// </summary>
        Block = 0,//积木

        AK47 =1
     
    }

}
