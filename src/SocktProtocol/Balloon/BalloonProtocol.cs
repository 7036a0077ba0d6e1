using MessagePack;

namespace SocktProtocol.Balloon
{
    /// <summary>An elevator of a balloon station that has moved (BalloonMove.updateElevator).</summary>
    [MessagePackObject(true)]
    public class FireBalloonElevatorUpdateConfig : Cmd
    {
        public int station_id;
        public int elevator_id;
        /// <summary>The floor the elevator is at now.</summary>
        public int floor;
    }

    /// <summary>The elevators' settings of a station (web API Balloon.getStationElevatorConfig2).</summary>
    public class FirBallonElevatorConfigData
    {
        /// <summary>Seconds an elevator takes from one floor to the next.</summary>
        public float move_time;
        /// <summary>The floors an elevator goes between.</summary>
        public int floors;
    }
}
