/*
 * Requests and replies for standalone building models: loading one model or a batch, searching for
 * a nearby model or primary vehicle by building type, searching by name, and fetching a preset
 * model list. Positions come back as float arrays, and the accessors return Vector3.zero when the
 * array has an unexpected length. RequestLoadModels encodes a position into key as x_y_z, and
 * ReceiveLoadModels.GetPos parses a key of that form back into a WorldPos.
 */
using CustomData.Map;
using MessagePack;
using UnityEngine;

#region 獨立建築物
namespace SocktProtocol.WcWorldModel {

    /// <summary>
    /// 請求獨立物件資料
    /// </summary>
    [MessagePackObject(true)]
    public class RequestModel : Cmd {
        public int id;

        public RequestModel() { }
        public RequestModel(int id) {
            this.id = id;
            this.cmd = "WcWorldModel.getModel";
        }
    }

    /// <summary>
    /// 藍圖方案建物資料
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveModel : Cmd {
        public int id;
        public float[] data;        //建物資料
        public string name;           //建物名
        public int[] sub_models;     //內含物件

        public Vector3 GetPosition() {
            // Requires exactly six floats, with the position in 0..2 and the angles read by
            // GetAngles in 3..5. Any other length, or null, gives Vector3.zero.
            if (data == null || data.Length != 6) {
                return Vector3.zero;
            }
            return new Vector3(data[0], data[1], data[2]);
        }
        public Vector3 GetAngles() {
            if (data == null || data.Length != 6) {
                return Vector3.zero;
            }
            return new Vector3(data[3], data[4], data[5]);
        }
    }

    /// <summary>
    /// 請求獨立物件資料批量
    /// </summary>
    [MessagePackObject(true)]
    public class RequestLoadModels : Cmd {
        public int[] ids;
        public string key;

        public RequestLoadModels() { }
        public RequestLoadModels(int[] ids, WorldPos pos, WorldPos areaPos)
            : base("WcWorldModel.getLoadModels", areaPos) {
            this.ids = ids;
            // Joins the coordinates with underscores, so (3, -1, 7) becomes "3_-1_7". The minus
            // sign survives because only '_' separates the parts.
            this.key = pos.x + "_" + pos.y + "_" + pos.z;
        }
    }

    /// <summary>
    /// 藍圖方案建物資料批量
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveLoadModels : Cmd {
        public WcWorldChunk.ModelData[] data;
        public string key;

        ~ReceiveLoadModels() {
            this.data = null;
        }

        public WorldPos GetPos() {
            // Splits key on '_' and parses the first three parts as integers, so "3_-1_7" gives
            // (3, -1, 7). key must hold at least three numeric parts.
            string[] keys = this.key.Split('_');
            return new WorldPos(int.Parse(keys[0]), int.Parse(keys[1]), int.Parse(keys[2]));
        }
    }


    /// <summary>
    /// 搜尋尋獨立物件建物請求
    /// </summary>
    [MessagePackObject(true)]
    public class SearchModel : Cmd {
        public string building_type;         //對叫物件名稱        
        public int city_id;
        public SearchModel() { }
        public SearchModel(string name, int city_id_) {
            building_type = name;
            this.cmd = "WcWorldModel.getBesideModelV2";
            this.city_id = city_id_;
        }
    }

    /// <summary>
    /// 搜尋尋主載具建物請求
    /// </summary>
    [MessagePackObject(true)]
    public class SearchPrimaryModel : Cmd {
        public string building_type;         //對叫物件名稱        
        public int city_id;
        public SearchPrimaryModel() { }
        public SearchPrimaryModel(string name, int city_id_) {
            building_type = name;
            this.cmd = "WcWorldModel.getBesidePrimaryModel";
            this.city_id = city_id_;
        }
    }

    /// <summary>
    /// 搜尋回傳物件
    /// </summary>
    [MessagePackObject(true)]
    public class BesideModel : Cmd {
        public int id;          //建物ID
        public float[] data;        //建物放置位置
        public string building_type;     //建物種類
        public Vector3 GetPosition() {
            // This array holds only a position, so exactly three floats are required. Other
            // lengths give Vector3.zero.
            if (data == null || data.Length != 3) {
                return Vector3.zero;
            }
            return new Vector3(data[0], data[1], data[2]);
        }
    }

    /// <summary>
    /// 搜尋群落名
    /// </summary>
    [MessagePackObject(true)]
    public class SearchCityName : Cmd {
        public string name;          //對叫名稱

        public SearchCityName() { }
        public SearchCityName(string name) {
            this.name = name;
            this.cmd = "WcWorldModel.getBesidePrimaryModel";
        }
    }

    /// <summary>
    /// 固定內建物件清單請求
    /// </summary>
    public class BasicModels : Cmd {
        public int cv_id;
        /// <summary>
        /// Stays null until assigned, because the constructor sets only cv_id and cmd.
        /// </summary>
        public System.Collections.Generic.List<WcWorldChunk.ModelPos> data;

        public BasicModels(int id) {
            this.cv_id = id;
            this.cmd = "WcWorldModel.getPresetModels";
        }
    }

}
#endregion
