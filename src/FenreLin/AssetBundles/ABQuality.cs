/*
 * Two quality levels, Low at 0 and Hight at 1.
 */
using UnityEngine;

namespace FenreLin.AssetBundles
{
    public enum ABQuality
    {
        Low,
        Hight
    }
}
