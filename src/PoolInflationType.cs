using UnityEngine;

/// <summary>
/// Growth mode for a pool that runs out: INCREMENT adds a fixed step, DOUBLE doubles the current
/// size.
/// </summary>
public enum PoolInflationType : int
{
    INCREMENT,	//增量式
    DOUBLE		//2倍大小增长
}
