using SocktProtocol.Balloon;
using UnityEngine;

/// <summary>An elevator of a balloon station: its station, its settings and the floor it is at.</summary>
public class FireBalloonElevator : MonoBehaviour
{
    public int elevatorId;
    public int stationId;
    public int floor;
    public FirBallonElevatorConfigData config;

    public void InitElevator(int stationId)
    {
        this.stationId = stationId;
    }

    public void InitElevatorConfig(FirBallonElevatorConfigData config)
    {
        this.config = config;
    }

    public void UpdateElevatorConfig(FireBalloonElevatorUpdateConfig update)
    {
        floor = update.floor;
        Debug.Log("[FireBalloonElevator] station " + stationId + " elevator " + elevatorId + " at floor " + floor);
    }
}
