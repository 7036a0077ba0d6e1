/*
 * Maps CTF buff stations by id and applies the server's next-buff messages to them. Start indexes
 * the child stations and hooks the message, and OnDestroy unhooks it. Each message stores the buff
 * on its station and gives the station a child Buff object if it has none.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The CTF buff stations, by id. The server names the next buff of a station
/// (WcCTFBuffState.nextBuffCreate): the station then shows it (buffObj).
/// </summary>
public class CTFBufferStationManager : SingletonBehaviour<CTFBufferStationManager>
{
    public Dictionary<int, CTFBufferStation> stationDic = new Dictionary<int, CTFBufferStation>();

    void Start()
    {
        foreach (CTFBufferStation station in GetComponentsInChildren<CTFBufferStation>())
        {
            // If two stations share an id, the later child in hierarchy order wins.
            stationDic[station.id] = station;
        }
        SocketManager.Instance.RegisterMsgCallBack(WcCTFBuffState.nextBuffCreate, OnNextBuffer);
    }

    protected override void OnDestroy()
    {
        if (SocketManager.Instance != null)
        {
            SocketManager.Instance.UnRegisterMessageHandler(WcCTFBuffState.nextBuffCreate);
        }
        base.OnDestroy();
    }

    bool OnNextBuffer(MsgObject msg)
    {
        BufferNext next = msg.ReadObject<BufferNext>();
        CTFBufferStation station;
        // Messages for an id that is not in the dictionary are ignored.
        if (next != null && stationDic.TryGetValue(next.station_id, out station))
        {
            station.nextBuffer = next;
            if (station.buffObj == null)
            {
                station.buffObj = new GameObject("Buff");
                station.buffObj.transform.SetParent(station.transform, false);
            }
            Debug.Log("[CTFBufferStationManager] station " + next.station_id + " buff " + (CTFBufferDataType)next.buff_type);
        }
        return true;
    }
}
