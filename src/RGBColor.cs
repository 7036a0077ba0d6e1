using System;
using System.Collections.Generic;
using MelvaVo;
using UnityEngine;

/// <summary>The items' colours as RGB, by the colour's name (ItemColor), filled by Init.</summary>
public static class RGBColor
{
    public static Dictionary<string, Color> RGBColorDic = new Dictionary<string, Color>();

    private static readonly Dictionary<ItemColor, string> hex = new Dictionary<ItemColor, string>
    {
        { ItemColor.Red, "#E53935" }, { ItemColor.Green, "#43A047" }, { ItemColor.Blue, "#1E88E5" },
        { ItemColor.Yellow, "#FDD835" }, { ItemColor.Skyblue, "#4FC3F7" }, { ItemColor.Orange, "#FB8C00" },
        { ItemColor.Rose, "#EC407A" }, { ItemColor.Purple, "#8E24AA" }, { ItemColor.White, "#FFFFFF" },
        { ItemColor.Gray, "#9E9E9E" }, { ItemColor.Black, "#212121" },
    };

    public static void Init()
    {
        RGBColorDic.Clear();
        foreach (ItemColor color in Enum.GetValues(typeof(ItemColor)))
        {
            string code;
            Color rgb = Color.white;
            if (hex.TryGetValue(color, out code))
            {
                ColorUtility.TryParseHtmlString(code, out rgb);
            }
            RGBColorDic[color.ToString()] = rgb;
        }
    }
}
