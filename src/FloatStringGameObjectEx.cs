using UnityEngine;

/// <summary>The hover tips of FloatStringGameObject, called on the object they are for.</summary>
public static class FloatStringGameObjectEx
{
    public static void AddGameObjectFloatStringTips(this GameObject go, string value, bool isOpen = true)
    {
        FloatStringGameObject.AddGameObjectFloatStringTips(go, value, isOpen);
    }
}
