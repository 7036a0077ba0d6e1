/*
 * Enums for instance blueprints: the kind of land a blueprint is for, and the display state of a
 * blueprint list entry, from empty at 0 to finish at 4.
 */
using GameInstanceBlueprint;
using LitJson;
using MapCopySpace;
using SocktProtocol;
using UnityEngine;
using UnityEngine.Networking;
 

namespace GameInstanceBlueprint
{
    /// <summary>
    /// 副本图纸类型
    /// </summary>
    public enum BlueprintInstanceType
    {
        normal = 0,//起始地
        type1=1,//副本地
        type2=2,//家园地
        type3=3//职业地
    }

    /// <summary>
    /// 图纸条目显示状态
    /// </summary>
    public enum BluePrintItemShowState
    {
        empty = 0,
        Unavailable = 1,
        UnavailableNoLine = 2,
        available = 3,
        finish = 4
    }

}
