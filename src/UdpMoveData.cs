/*
 * Holds movement data as lists of float arrays keyed by a ushort, plus the last index of the
 * previous packet.
 */
using System.Collections.Generic;
using UnityEngine;

public class UdpMoveData
{
    public Dictionary<ushort, List<float[]>> dataDic = new Dictionary<ushort, List<float[]>>();
    public ushort currentIndex = 1; //上一包的最后一个idex
    ~UdpMoveData()
    {
        if (dataDic != null)
        {
            dataDic = null;
        }

    }
}
