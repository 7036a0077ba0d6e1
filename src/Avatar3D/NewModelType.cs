using LuaInterface;
using UnityEngine;

namespace Avatar3D
{
    /// <summary>
    /// Each value is written out, so new parts must take a fresh number rather than be inserted in
    /// the middle.
    /// </summary>
    public enum NewModelType
    {
        Cloth = 0, //衣服
        Eye = 1, //眼睛
        Eyebrow = 2, //眉毛
        Hairs = 3, //头发
        Hats = 4, //帽子
        Mouth = 5, //嘴巴
        Nose = 6, //鼻子
        Trousers = 7, //裤子
        Shoe = 8,  //鞋子
        Bag = 9, //背包
        Hand = 10, //手
        Glasses = 11, //眼镜
        Skin = 12, //皮肤
        Suit = 13, //套装
        Hair_Color = 14, //头发颜色
        Eyebrow_Color = 15, //眉毛颜色
    }
}
