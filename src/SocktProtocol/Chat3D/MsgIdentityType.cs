using UnityEngine;
using SocktTool;
using LuaFramework;
using LuaInterface;
using SocktProtocol.Chat3D;

namespace SocktProtocol.Chat3D 
{
    /// <summary>
    /// 类型标志 
    /// </summary>
    public enum MsgIdentityType
    {
        /// <summary>
        /// 最新信息
        /// </summary>
        newMsg = 0,
        /// <summary>
        /// 历史信息
        /// </summary>
        historyMsg = 1
    }

   
}
