/*
 * Shared map types: a block edit with an id and time, callbacks for dug or placed blocks, flags
 * for map objects, the kinds of map, and a record for removing a map object.
 */
using System;
using BlockSpace;

namespace CustomData.Map
{
    /// <summary>
    /// Wraps a block edit with an id and a time held as a double.
    /// </summary>
    public struct BlockEditV2
    {
        public BlockEdit block;
        public int id;
        public double time;
    }

    /// <summary>
    /// Called after a dig succeeds, with the chunk and block positions, the block and a sharpness
    /// value.
    /// </summary>
    public delegate void DigBlockSuccessful(WorldPos chunkPos, WorldPos blockPos, Block block, int sharpness);

    public delegate void SetBlockCallBack(Block block);

    /// <summary>
    /// 地图对象标志
    /// </summary>
    public enum MapFlag
    {
        CreateChunk = 0,
        CreateTree = 1,
        CreateModel = 2,
        Update = 3
    }

    /// <summary>
    /// 地图类型
    /// </summary>
    [Serializable]
    public enum MapType
    {
        /// <summary>
        /// Values run from 0 to 17 with no gaps; the type is serializable, so stored data refers to
        /// members by these numbers and changing them alters what it reads back as.
        /// </summary>
        WorldMap = 0,
        Factory = 1,
        ShowRoom = 2,
        RacingLobby = 3,
        InstanceGame = 4,
        CTFGame = 5,
        HomeGarden = 6,
        BattleRoyale = 7,
        Ski = 8,
        Athletics = 9,
        BaberShop = 10,
        FacultyLobby = 11,
        MeetingRoom = 12,
        Library = 13,
        LivingRoom = 14,
        BedRoom = 15,
        MiniFarm = 16,
        Camp = 17
    }

    [Serializable]
    public struct RemoveMapObject
    {
        public MapFlag flag;
        public WorldPos pos;
        public float delTime;
    }
}
