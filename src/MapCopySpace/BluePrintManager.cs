using CustomData;
using SQLite;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using SocktProtocol;

using MapCopySpace;
using BlockSpace;

using SG;

namespace MapCopySpace
{
    /// <summary>
    /// 图纸数据类型
    /// </summary>
    public enum GameInstanceType{
        /// <summary>
        /// Values are written out, so each number stays tied to its kind when members move.
        /// </summary>
        BlueprintInstance=0,//副本图纸
        AttackPirateAndAnswerQuestion=1,//跑酷打怪答题
        CapturePirate=2,//活捉小怪
        DigMineInstance=3,//老i矿地图
        MyHomeGarden=4,//我的花园
        CapturePirateAndDigMineInstance=5//活捉小怪和挖矿

    }

    /// <summary>
    /// 传送门类型
    /// </summary>
    public enum TransferType
    {
        /// <summary>
        /// Zero is the wooden gate, so an unset portal type reads as wooden.
        /// </summary>
        Wooden_Gate=0,//木制门
        Stone_Gate=1,//石制门
        Portal_Wormhole=2,//传送门虫洞
    }


    /// <summary>
    /// 图纸列表显示状态类型
    /// </summary>
    public enum BluePrintState
    {
   
        /// <summary>
        /// Zero is Normal, so an unset list state reads as undisturbed.
        /// </summary>
        Normal=0,//没有打搅
        RePlaceMaterials=1,//补充材料
        NotBuild=2//没有建造
    }

}
