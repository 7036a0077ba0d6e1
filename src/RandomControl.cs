/*
 * Picks a list index at random, weighting each index by its value in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomControl
{
    //将多个几率转化为0-1之间的几率，随机产生几
    public static int Random(List<float> _ranListPro, float _ranRange = 100f)
    {
        // Null lists, single-entry lists and ranges below 1 skip the draw and return 0.
        if (_ranListPro != null && _ranListPro.Count > 1 && (_ranRange >= 1))
        {
            float sum = 0;//几率总和
            for (int i = 0; i < _ranListPro.Count; i++)
            {
                sum += _ranListPro[i];
            }
            for (int i = 0; i < _ranListPro.Count; i++)
            {
                // Overwrites the caller's list with the normalized weights.
                _ranListPro[i] = _ranListPro[i] / sum;//几率归一
            }
            sum = 0;

            float ran = UnityEngine.Random.Range(0f, _ranRange) / _ranRange;
            for (int i = 0; i < _ranListPro.Count; i++)
            {
                // Weights 1 and 3 normalize to 0.25 and 0.75, so a draw of 0.5 returns index 1.
                if (ran >= sum && ran < (_ranListPro[i] + sum))
                {
                    return i;
                }
                sum += _ranListPro[i];
            }
        }
        return 0;
    }
}
