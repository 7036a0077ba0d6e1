/*
 * Log levels numbered 0 (Log) to 3 (Excited) in declared order.
 */
using UnityEngine;

namespace FenreLin.AssetBundles
{
    public enum ABLog
    {
        Log,
        Warning,
        Error,
        Excited
    }
}
