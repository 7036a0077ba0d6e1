/*
 * Writes a JSON room layout into StreamingAssets, built from the direct children of this object.
 * Start builds the file path from room and level. CreateConfig then loads any existing file of
 * that name, sets rootPath, the main entry and the model list from each child's name, position and
 * rotation, and writes the result back.
 */
using UnityEngine;
using CustomData;
using Map = CustomData.Map;
using Config = CustomData.Config;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using SocktProtocol;
using MessagePack;
using LitJson;
using FenreLin.Language;
using FenreLin.UI;


public class CreateRoomConfig : MonoBehaviour
{
    string path;
    public Map.MapType room;
    public int level;

    public string rootPath;
    // Use this for initialization
    void Start()
    {
        // For room WorldMap at level 2 the file is RoomConfig_WorldMap_LV2.json, so renaming an
        // enum member changes the file name.
        path = Path.Combine(Application.streamingAssetsPath, "RoomConfig_" + room.ToString() + "_LV" + level + ".json");
        CreateConfig();
    }

    /// <summary>
    /// Config路徑
    /// </summary>
    private void CreateConfig()
    {
        Config.RoomConfig roomConfig = new Config.RoomConfig();
        // An existing file is read first, so fields this method does not set are carried over; it
        // is deleted only once the children are parsed, just before the rewrite.
        if (File.Exists(path))
        {
            roomConfig = Json.ReadJsonFile<Config.RoomConfig>(path);
        }

        roomConfig.rootPath = rootPath;
        List<SocktProtocol.WcWorldChunk.ModelPos> allmodels = new List<SocktProtocol.WcWorldChunk.ModelPos>();
        foreach (Transform mt in this.transform)
        {
            // Names end in _main or _<number>. For example, "Rock_12" gives part "12" and name
            // "Rock", and "Big_Rock_main" gives name "Big_Rock". A name with no underscore makes
            // Remove(-1) throw.
            string[] features = mt.name.Split('_');
            string part = features[features.Length - 1];
            int subIndex = mt.name.LastIndexOf("_");
            string name = mt.name.Remove(subIndex);
            if (part == "main")
            {
                if (roomConfig.main == null)
                    roomConfig.main = new SocktProtocol.WcWorldChunk.ModelPos();
                roomConfig.main.id = 0;
                roomConfig.main.name = name;
                roomConfig.main.SetPosition( mt.position);
                roomConfig.main.SetEulerAngles( mt.eulerAngles);
            }
            else
            {
                var model = new SocktProtocol.WcWorldChunk.ModelPos();
                // int.Parse throws on a suffix that is not a whole number, which ends the run
                // before the file is deleted.
                model.id = int.Parse(part);
                model.name = name;
                model.SetPosition( mt.position);
                model.SetEulerAngles( mt.eulerAngles);
                allmodels.Add(model);
            }
        }
        // models is rebuilt from the children on every run, but main is updated only when a _main
        // child exists, so otherwise the main read from the file is kept.
        roomConfig.models = allmodels.ToArray();

        File.Delete(path);
        File.WriteAllText(path, Json.SerializerJson<Config.RoomConfig>(roomConfig));
    }

}
