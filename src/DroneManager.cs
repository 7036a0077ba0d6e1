using System.Collections.Generic;
using MessagePack;
using UnityEngine;

/// <summary>
/// The drone taxis: the host of a ride tells the others of it (WcDroneTaxi.hostTransmit), and a
/// ride ends with the drone's landing (WcDroneTaxi.landing).
/// </summary>
public class DroneManager : SingletonBehaviour<DroneManager>
{
    [MessagePackObject(true)]
    public class WcDroneTaxiTakeOff : Cmd
    {
        public int user_id;
        public int drone_id;
        public float[] position;
    }

    [MessagePackObject(true)]
    public class HostSyncData : Cmd
    {
        public enum DataType
        {
            droneHeart
        }

        public DataType type;
        public Dictionary<string, object> data = new Dictionary<string, object>();

        public HostSyncData() { }

        public HostSyncData(DataType type)
        {
            this.cmd = "WcDroneTaxi." + WcDroneTaxi.hostTransmit;
            this.type = type;
        }

        public void Add(string key, object value)
        {
            data[key] = value;
        }
    }

    public void AddOtherSync(HostSyncData data)
    {
        SocketManager.Instance.SendNetworkMessage(data);
    }

    /// <summary>Lands the drone of the ride.</summary>
    public void Landing(WcDroneTaxiTakeOff data)
    {
        data.cmd = "WcDroneTaxi." + WcDroneTaxi.landing;
        SocketManager.Instance.SendNetworkMessage(data);
    }
}
