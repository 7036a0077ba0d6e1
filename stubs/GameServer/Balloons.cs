// The stand-in for the game's servers: the fire balloons of the web API, from the settings' "balloon"
// ({"config": {...}, "elevator": {...}, "open": {station id: [entrance names]}}):
// Balloon.getBalloonConfig gives the balloons' timings, Balloon.getStationElevatorConfig2 a station's
// elevators, Balloon.getOpeningSituation a station's open entrances ("409" when it has none).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private JObject balloon = new JObject();

    private string BalloonApiReply(string cmd, JObject message)
    {
        switch (cmd)
        {
            case "Balloon.getBalloonConfig":
                return (balloon["config"] ?? new JObject()).ToString(Formatting.None);
            case "Balloon.getStationElevatorConfig2":
                return (balloon["elevator"] ?? new JObject()).ToString(Formatting.None);
            case "Balloon.getOpeningSituation":
                JArray open = balloon["open"]?[((int?)message["station_id"] ?? 0).ToString()] as JArray;
                return open == null || open.Count == 0 ? "409" : open.ToString(Formatting.None);
        }
        return null;
    }
}
