// The stand-in for the game's servers: the world's map of the game socket. WcWorldChunk.getNetMapDataV2
// answers each chunk asked for (16 blocks a side): the ground is one layer of grass (value 1) at y -1,
// with tin ore in its middle block, in the chunks whose y is -16; the others have no blocks. A chunk's
// models are the settings' "models" that stand in it (a balloon station...). WcWorldModel.getBesideModelV2
// and getBesidePrimaryModel answer where the first of those models of the building_type asked for
// stands (data: x, y, z; empty when there is none).
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private const int ChunkSize = 16;

    private JArray mapModels = new JArray();

    private void HandleMap(Client client, string cmd, JObject message)
    {
        if (cmd == "WcWorldModel.getBesideModelV2" || cmd == "WcWorldModel.getBesidePrimaryModel")
        {
            var place = new JArray();
            foreach (JObject model in mapModels)
            {
                if ((string)model["building_type"] == (string)message["building_type"])
                {
                    place = (JArray)model["pos"];
                    break;
                }
            }
            Send(client, new JObject { { "cmd", cmd }, { "data", place } });
            return;
        }
        if (cmd != "WcWorldChunk.getNetMapDataV2")
        {
            return;
        }
        var data = new JArray();
        JArray xs = message["x_set"] as JArray ?? new JArray();
        for (int i = 0; i < xs.Count; i++)
        {
            int x = (int)xs[i], y = (int)message["y_set"][i], z = (int)message["z_set"][i];
            var chunk = new JObject { { "x", x }, { "y", y }, { "z", z }, { "chunks", null } };
            if (y == -ChunkSize)
            {
                // One value per block, index x*s*s + y*s + z: the top layer (y 15) is grass, its
                // block at (8, 15, 8) grass with tin ore (mixture 3: value 301).
                var blocks = new JArray();
                for (int index = 0; index < ChunkSize * ChunkSize * ChunkSize; index++)
                {
                    int value = index % (ChunkSize * ChunkSize) / ChunkSize == ChunkSize - 1 ? 1 : 0;
                    blocks.Add(index == (8 * ChunkSize + ChunkSize - 1) * ChunkSize + 8 ? 301 : value);
                }
                chunk["chunks"] = blocks;
            }
            var models = new JArray();
            foreach (JObject model in mapModels)
            {
                JArray pos = (JArray)model["pos"];
                if (InChunk((float)pos[0], x) && InChunk((float)pos[1], y) && InChunk((float)pos[2], z))
                {
                    models.Add(model);
                }
            }
            chunk["models"] = models;
            data.Add(chunk);
        }
        Send(client, new JObject { { "cmd", cmd }, { "data", data } });
    }

    private static bool InChunk(float value, int corner)
    {
        return value >= corner && value < corner + ChunkSize;
    }
}
