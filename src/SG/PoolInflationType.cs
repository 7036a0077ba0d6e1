/*
 * Pool growth choice: INCREMENT (0, the default) or DOUBLE.
 */
using UnityEngine;

namespace SG
{
    public enum PoolInflationType
    {
        INCREMENT,
        DOUBLE
    }
}
