/*
 * Fills a shared name-to-colour table when Init runs. Until Init is called the dictionary is
 * empty, so lookups by name fail.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The colour of each item colour (MelvaVo.ItemColor), by its name.</summary>
public static class RGBColor
{
    public static Dictionary<string, Color> RGBColorDic = new Dictionary<string, Color>();

    /// <summary>
    /// Assigns through the indexer, so calling Init again overwrites the same eleven entries
    /// instead of throwing on duplicate keys.
    /// </summary>
    public static void Init()
    {
        RGBColorDic["Red"] = new Color(0.9f, 0.2f, 0.2f);
        RGBColorDic["Green"] = new Color(0.3f, 0.8f, 0.3f);
        RGBColorDic["Blue"] = new Color(0.2f, 0.4f, 0.9f);
        RGBColorDic["Yellow"] = new Color(1f, 0.9f, 0.2f);
        RGBColorDic["Skyblue"] = new Color(0.5f, 0.8f, 1f);
        RGBColorDic["Orange"] = new Color(1f, 0.6f, 0.1f);
        RGBColorDic["Rose"] = new Color(1f, 0.4f, 0.6f);
        RGBColorDic["Purple"] = new Color(0.6f, 0.3f, 0.8f);
        RGBColorDic["White"] = Color.white;
        RGBColorDic["Gray"] = Color.gray;
        RGBColorDic["Black"] = Color.black;
    }
}
