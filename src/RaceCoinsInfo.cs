/*
 * Serializes and parses a coin count as a three-byte record: tag byte 5, then the 16-bit coins
 * value in BitConverter byte order.
 */
using System;
using RaceSpace;
using UnityEngine;

public class RaceCoinsInfo
{
    public Int16 coins;

    public byte[] getBytes()
    {
        byte[] bytes = new byte[3];
        bytes[0] = 5;
        Array.Copy(BitConverter.GetBytes(coins), 0, bytes, 1, 2);

        return bytes;
    }

    public void setData(byte[] data, ref RaceCoinsInfo info)
    {
        if (data != null && data.Length >= 3)
        {
            info.coins = BitConverter.ToInt16(data, 1);
        }
    }
}
