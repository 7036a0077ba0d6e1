/*
 * Messages for editing terrain and loading the map. A block position travels as a chunk origin
 * (x_set, y_set, z_set) plus one packed offset per block in index_set. The offset is z + y*S +
 * x*S*S, where S is EditTerrain.serverChunkSize. BrushBlocks and EditBlocks pack positions this
 * way, and SetBlocks.GetEditBlocks unpacks them. RequestMapData asks for chunks together with
 * their known md5 values. The reply, NetMapData, holds MapData chunks whose raw arrays
 * World.GetEditBlocks turns into ChunkData, along with ModelData building records.
 */
using System;
using MessagePack;
using CustomData.Map;

namespace SocktProtocol.WcWorldChunk {
    /// <summary>
    /// 上傳方塊修改資訊
    /// </summary>
    [MessagePackObject(true)]
    public class SetBlocks : Cmd {
        public int receive_user_id;             //給誰顯示
        public int[] x_set;                 //內容的chunk座標
        public int[] y_set;
        public int[] z_set;
        public int[] index_set;              //內容壓縮座標
        public int[] data_set;               //內容
        public double time;


        /// <summary>
        /// Rebuilds absolute block coordinates by adding each unpacked offset to the chunk origin
        /// of the same entry. With S = 16 and index 291, x gains 291 / 256 = 1, y gains (291 % 256)
        /// / 16 = 2 and z gains 291 % 16 = 3. The count comes from x_set, so the other arrays must
        /// be at least that long.
        /// </summary>
        public CustomData.Map.BlockEdit[] GetEditBlocks() {
            int count = this.x_set.Length;
            CustomData.Map.BlockEdit[] result = new CustomData.Map.BlockEdit[count];
            for (int i = 0; i < count; ++i) {
                result[i].x = this.x_set[i] + this.index_set[i] / (EditTerrain.serverChunkSize * EditTerrain.serverChunkSize);
                result[i].y = this.y_set[i] + (this.index_set[i] % (EditTerrain.serverChunkSize * EditTerrain.serverChunkSize)) / EditTerrain.serverChunkSize;
                result[i].z = this.z_set[i] + this.index_set[i] % EditTerrain.serverChunkSize;
                result[i].value = this.data_set[i];
            }
            return result;
        }
    }

    [MessagePackObject(true)]
    public class BrushBlocks : Cmd {      // 筆刷編輯地形方塊
        public int[] x_set;              //內容的chunk座標
        public int[] y_set;
        public int[] z_set;
        public int[] index_set;          //內容壓縮座標
        public int[] data_set;           //方塊顏色

        /// <summary>
        /// valueList is stored by reference and must line up with posList by index. Each position
        /// is split into the chunk origin from World.GetChunkWorldPos and a packed offset inside
        /// that chunk.
        /// </summary>
        public BrushBlocks(WorldPos[] posList, int[] valueList) {
            this.x_set = new int[posList.Length];
            this.y_set = new int[posList.Length];
            this.z_set = new int[posList.Length];
            this.index_set = new int[posList.Length];
            this.data_set = valueList;
            this.cmd = "WcWorldChunk.updateBlocksSelf";
            for (int i = 0; i < posList.Length; ++i) {
                WorldPos chunkPos = World.GetChunkWorldPos(posList[i], EditTerrain.serverChunkSize);
                this.x_set[i] = chunkPos.x;
                this.y_set[i] = chunkPos.y;
                this.z_set[i] = chunkPos.z;
                WorldPos p = posList[i] - chunkPos;
                // Packs the in-chunk offset with z as the lowest base-S digit, which is the order
                // GetEditBlocks expects. Each axis offset must lie in 0..S-1 for the packing to be
                // reversible.
                this.index_set[i] = (p.z + p.y * EditTerrain.serverChunkSize + p.x * EditTerrain.serverChunkSize * EditTerrain.serverChunkSize);
            }
        }
    }

    /// <summary>
    /// Adds dig_set and add_xp to SetBlocks and sends the updateBlocks2 command instead of
    /// BrushBlocks' updateBlocksSelf. The id argument goes into receive_user_id.
    /// </summary>
    public class EditBlocks : SetBlocks  //單機修改方塊
    {
        public int[] dig_set;
        public bool add_xp;

        public EditBlocks() { }
        /// <summary>
        /// oldValueList must be at least as long as posList. For each block whose old value is
        /// nonzero, dig_set records the id of the item that ItemManager maps that old block to,
        /// parsed from its string id. The entry stays 0 when the old value is 0, when
        /// ItemManager.main is null or when the item lookup returns a null item.
        /// </summary>
        public EditBlocks(WorldPos[] posList, int[] valueList, int[] oldValueList, int id, bool addXP = false) {
            this.x_set = new int[posList.Length];
            this.y_set = new int[posList.Length];
            this.z_set = new int[posList.Length];
            this.index_set = new int[posList.Length];
            this.dig_set = new int[posList.Length];
            this.data_set = valueList;
            this.cmd = "WcWorldChunk.updateBlocks2";
            this.add_xp = addXP;
            this.receive_user_id = id;

            for (int i = 0; i < posList.Length; ++i) {
                WorldPos chunkPos = World.GetChunkWorldPos(posList[i], EditTerrain.serverChunkSize);
                this.x_set[i] = chunkPos.x;
                this.y_set[i] = chunkPos.y;
                this.z_set[i] = chunkPos.z;
                WorldPos p = posList[i] - chunkPos;
                this.index_set[i] = (p.z + p.y * EditTerrain.serverChunkSize + p.x * EditTerrain.serverChunkSize * EditTerrain.serverChunkSize);
                if (oldValueList[i] != 0 && ItemManager.main != null) {
                    var itemData = ItemManager.main.GetItemData(MelvaVo.ItemKind.Block, MelvaVo.ItemColor.Gray, oldValueList[i]);
                    this.dig_set[i] = itemData.IsNull ? 0 : int.Parse(itemData.id);
                }
            }
        }
        /// <summary>
        /// Single-block form of the array constructor. It builds one-entry arrays with the same
        /// offset packing and the same dig_set rule.
        /// </summary>
        public EditBlocks(WorldPos pos, int value, int oldValue, int id, bool addXP = false) {
            WorldPos chunkPos = World.GetChunkWorldPos(pos, EditTerrain.serverChunkSize);
            x_set = new int[] { chunkPos.x };
            y_set = new int[] { chunkPos.y };
            z_set = new int[] { chunkPos.z };
            WorldPos p = pos - chunkPos;
            int index = (p.z + p.y * EditTerrain.serverChunkSize + p.x * EditTerrain.serverChunkSize * EditTerrain.serverChunkSize);
            index_set = new int[] { index };
            data_set = new int[] { value };
            this.dig_set = new int[1];
            if (oldValue != 0 && ItemManager.main != null) {
                var itemData = ItemManager.main.GetItemData(MelvaVo.ItemKind.Block, MelvaVo.ItemColor.Gray, oldValue);
                this.dig_set[0] = itemData.IsNull ? 0 : int.Parse(itemData.id);
            }
            this.cmd = "WcWorldChunk.updateBlocks2";
            this.add_xp = addXP;
            this.receive_user_id = id;
        }
    }

    /// <summary>
    /// 請求地形資料
    /// </summary>
    [MessagePackObject(true)]
    public class RequestMapData : Cmd {
        public int[] x_set;                 //內容的chunk座標
        public int[] y_set;
        public int[] z_set;
        public string[] md5_set;          //檢查地形的md5值，用以增量更新

        public RequestMapData() { }

        /// <summary>
        /// The base constructor receives the command name and areaPos. Null md5 entries are
        /// replaced with empty strings in the caller's own array, because that array is then stored
        /// as md5_set.
        /// </summary>
        public RequestMapData(WorldPos[] list, string[] md5List, WorldPos areaPos)
            : base("WcWorldChunk.getNetMapDataV2", areaPos) {
            for (int i = 0; i < md5List.Length; ++i) {
                if (string.IsNullOrEmpty(md5List[i])) {
                    md5List[i] = "";
                }
            }
            this.SetData(list, md5List);
        }

        void SetData(WorldPos[] list, string[] md5List) {
            // With a null list, the coordinate arrays and md5_set are all left null.
            if (list == null) return;
            x_set = new int[list.Length];
            y_set = new int[list.Length];
            z_set = new int[list.Length];
            for (int i = 0; i < list.Length; ++i) {
                x_set[i] = list[i].x;
                y_set[i] = list[i].y;
                z_set[i] = list[i].z;
            }
            // An absent or empty md5 list is sent as an empty array rather than null.
            if (md5List == null || md5List.Length == 0) {
                md5_set = new string[0];
            }
            else {
                this.md5_set = md5List;
            }
        }
    }

    /// <summary>
    /// 地形資料
    /// </summary>
    [MessagePackObject(true)]
    public class NetMapData : Cmd {
        public MapData[] data;


        private int[] aIdx() {
            return new int[] { 1, 0, 3, 2 };
        }

        ~NetMapData() {
            this.data = null;
        }
    }

    /// <summary>
    /// 單一地形塊
    /// </summary>
    [MessagePackObject(true)]
    public class MapData {
        public int x;                   //地形塊xyz
        public int y;
        public int z;
        public int[] chunks;            //內容
        public ModelData[] models;
        public string[] md5;          //獨立建築的md5值

        ~MapData() {
            this.models = null;
        }

        /// <summary>
        /// 由隨server回傳的地形id資料 產出方塊陣列
        /// </summary>
        public CustomData.Map.ChunkData[] GetUpdateDatas(int size) {
            // Returns null when the chunk carries no raw array. Otherwise World.GetEditBlocks
            // builds the data from this chunk's position, the given size and chunks.
            if (this.chunks == null) return null;
            return World.GetEditBlocks(this.GetChunkPos(), size, this.chunks);
        }
        /// <summary>
        /// Accepts only indexes 0 and 1. Any other index, or a null md5 array, yields an empty
        /// string.
        /// </summary>
        public string GetMd5(int index) {
            if (this.md5 == null || 2 <= index || index < 0) {
                return "";
            }
            return this.md5[index];
        }
        /// <summary>
        /// Ignores indexes outside 0 and 1 and allocates the two-slot array on first use. After
        /// SetMd5(1, v) on a fresh MapData, slot 0 is null, so GetMd5(0) returns null, not an empty
        /// string.
        /// </summary>
        public void SetMd5(int index, string value) {
            if (index < 0 || index >= 2) {
                return;
            }
            if (this.md5 == null) {
                this.md5 = new string[2];
            }
            this.md5[index] = value;
        }

        public CustomData.Map.WorldPos GetChunkPos() {
            return new CustomData.Map.WorldPos(x, y, z);
        }
    }

    /// <summary>
    /// 單一建物物件
    /// </summary>
    [Serializable]
    [MessagePackObject(true)]
    public class ModelData : ModelPos
    {
        public int[] sub_models;     //內含物件
        public int city_id;              //收納城市
        public int parent_model;      //父物件
        public int building_id;     //建物對應文字
        public string building_type;     //建物種類
        public int level;
        public int animation_id;
        public string nickname;

        private int[] aIdx() {
            return new int[] { 9, 13, 11, 14, 15, 17, 18, 2, 0, 1, 3, 4, 5, 6, 7, 8 };
        }
    }   
}
