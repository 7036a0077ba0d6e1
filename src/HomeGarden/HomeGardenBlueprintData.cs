using System.Collections.Generic;
using MapCopySpace;
using MessagePack;
using UnityEngine;

namespace HomeGarden
{
    /// <summary>
    /// One blueprint of the home garden as the server keeps it (read and written by
    /// HomeGardenMessagePackFormatter).
    /// </summary>
    [MessagePackObject(true)]
    public class GameInstanceHomeGardenBlueprintConfigData : Cmd
    {
        public int id;
        public string data1;
        public List<BlueprintItemData> data;
        public BluePrintLockState blueprintstate;
        public int x;
        public int y;
        public int z;
        public int area_id;
        public int foundation_x;
        public int foundation_z;
        public int foundation_y;
        public string name;
        public string time;
        public float max_x;
        public float min_x;
        public float max_y;
        public float min_y;
        public float max_z;
        public float min_z;
        public Vector3 bluePrintCenterPos;
    }

    /// <summary>
    /// The blueprints of one garden area.
    /// </summary>
    [MessagePackObject(true)]
    public class GameInstanceHomeGardenAreaBlueprintData : Cmd
    {
        public List<GameInstanceHomeGardenBlueprintConfigData> data;
    }

    /// <summary>
    /// A blueprint's new lock state sent by the server.
    /// </summary>
    [MessagePackObject(true)]
    public class UpdataBlueprintDataStateFormServer : Cmd
    {
        public int bluePrint_id;
        public BluePrintLockState status;
    }

    /// <summary>
    /// A garden area's new state sent by the server.
    /// </summary>
    [MessagePackObject(true)]
    public class UpdateGardenAreaStateFormServer : Cmd
    {
        public int area_id;
        public HomeGardenAreaState garden_area_state;
    }

    /// <summary>
    /// The client's answer to a blueprint state update.
    /// </summary>
    [MessagePackObject(true)]
    public class OnReceiveUpdataBlueprintDataStateFormServer : Cmd
    {
        public bool result;
    }
}
