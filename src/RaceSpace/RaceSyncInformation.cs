using System;
using UnityEngine;

namespace RaceSpace
{
    /// <summary>The first byte of a race packet's body: what the body holds.</summary>
    public enum GameDataType : byte
    {
        RaceSync = 1,
        SyncHP = 2,
        SyncCoins = 5
    }

    /// <summary>A car's place in the race, sent over UDP: [1][position 3 floats][euler angles 3 floats][speed float].</summary>
    public class RaceSyncInformation
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public float speed;

        public byte[] getBytes()
        {
            byte[] bytes = new byte[29];
            bytes[0] = (byte)GameDataType.RaceSync;
            float[] values = { position.x, position.y, position.z, eulerAngles.x, eulerAngles.y, eulerAngles.z, speed };
            for (int i = 0; i < values.Length; i++)
            {
                Array.Copy(BitConverter.GetBytes(values[i]), 0, bytes, 1 + i * 4, 4);
            }
            return bytes;
        }

        public void setData(byte[] data, ref RaceSyncInformation info)
        {
            if (data != null && data.Length >= 29)
            {
                info.position = new Vector3(BitConverter.ToSingle(data, 1), BitConverter.ToSingle(data, 5), BitConverter.ToSingle(data, 9));
                info.eulerAngles = new Vector3(BitConverter.ToSingle(data, 13), BitConverter.ToSingle(data, 17), BitConverter.ToSingle(data, 21));
                info.speed = BitConverter.ToSingle(data, 25);
            }
        }
    }

    /// <summary>A car's hit points in the race, sent over UDP: [2][hp int16].</summary>
    public class RaceHpInfo
    {
        public Int16 hp;

        public void setData(byte[] data, ref RaceHpInfo info)
        {
            if (data != null && data.Length >= 3)
            {
                info.hp = BitConverter.ToInt16(data, 1);
            }
        }
    }
}
