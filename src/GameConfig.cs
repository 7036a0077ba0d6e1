/*
 * Holds compile-time constants for the game: energy costs of digging, building, sprinting and
 * falling, dig and build ranges, block hardness terms, map request sizes and intervals,
 * world-channel chat colors, and distances and timings for movement, names and trees. It has no
 * state or methods, and every member is a public const read directly as GameConfig.X.
 */
using CustomData;
using System.Security.Cryptography;
using MessagePack;
using UnityEngine;


/// <summary>
/// Because these are const, each compiled caller gets its own copy of the value, so code built in
/// another assembly keeps the old value until it is rebuilt.
/// </summary>
public class GameConfig
{
    /// <summary>
    /// 挖礦力量
    /// </summary>
    public const int ORE_HOE_POWER = 1;
    /// <summary>
    /// 挖礦消耗
    /// </summary>
    public const int DIG_ENERGY_CONSUMPTION = 1;

    public const int BUILD_ENERGY_CONSUMPTION = 1;
    /// <summary>
    /// 加速奔跑的消耗點數
    /// </summary>
    public const int SHIFT_ENERGY_CONSUMPTION = 3;
    /// <summary>
    /// 摔倒100減
    /// </summary>
    public const int FALL_ENERGY_CONSUMPTION = 100;
    /// <summary>
    /// 挖礦搜索範圍
    /// </summary>
    public const float ORE_HOE_DIG_SCOPE = 2.0f;
    /// <summary>
    /// 建造範圍
    /// </summary>
    public const float BUILD_BLOCK_SCOPE = 6.0f;
    /// <summary>
    /// 方塊挖掘的硬度的基礎值
    /// </summary>
    public const int BLOCK_HARDNESS_BASE = 5;
    /// <summary>
    /// 方塊挖掘的硬度的二次項係數
    /// </summary>
    public const int BLOCK_HARDNESS_MIXTURE = 3;

    /// <summary>
    /// 地形的層數
    /// </summary>
    public const int TERRAIN_LAYER_COUNT = 3;
    /// <summary>
    /// 每次向服務器請求地圖數據的變數
    /// </summary>
    public const int REQUEST_MAP_DATA_COUNT = 32;
    /// <summary>
    /// 再次請求數據的間隔
    /// </summary>
    public const float REQUEST_AGAIN_INTERVAL = 10f;
    /// <summary>
    /// 世界頻道時間顯示顏色
    /// </summary>
    public const string TIME_COLOR = "#00e2fd";
    /// <summary>
    /// 世界頻道名字默認顏色
    /// </summary>
    public const string NAME_DEFAULT_COLOR = "#00ffa1";
    /// <summary>
    /// 世界頻道名字系統顏色
    /// </summary>
    public const string NAME_SYSTEM_COLOR = "#bfdcee";
    /// <summary>
    /// 世界頻道消息默認顏色
    /// </summary>
    public const string MESSAGE_COLOR = "#ffffff";
    /// <summary>
    /// 聲音通訊距離
    /// </summary>
    public const int VOICE_DISTANCE = 5;
    public const float DIGORG_PROGRESS_TIME = 0.6f;
    public const float SEND_MOVEDATA_INTERVAL = 0.3f;

    public const float RESET_POSITION_RADIUS = 9f;
    public const float ZENRETEC_BASE_JUMP = 1f;
    public const float ZENRETEC_BASE_SPEED = 2f;
    public const float ZENRETEC_HEAL_SPEED = 1f;
    public const float SHIFT_SPEED_INCREASE = 1.2f;
    public const float SHIFT_JUMP_INCREASE = 0.5f;
    public const float ZENRETEC_FICTIONAL = 10f;

    public const int CHAT_MESSAGE_COUNT_LIMIT = 200;

    public const float TREE_PLAY_DISTANCE = 32f;
    public const float TREE_PLAY_INTERVAL = 15f;


    /// <summary>
    /// The BR_ pair below holds larger values for the same two distances (25 and 40, against 15 and
    /// 25). In each pair the name distance is smaller than the name-box distance.
    /// </summary>
    public const float SHOW_ZENRETEC_NAME_DISTANCE = 15f;
    public const float SHOW_ZENRETEC_NAME_BOX_DISTANCE = 25f;
    public const float BR_SHOW_ZENRETEC_NAME_DISTANCE = 25f;
    public const float BR_SHOW_ZENRETEC_NAME_BOX_DISTANCE = 40f;

    public const int GRAY_PAINT = 220054;
    /// <summary>
    /// Written as 5 * 60, which the compiler folds to 300.
    /// </summary>
    public const int CLEAR_CACHE_INTERVAL = 5 * 60;


    public const float DATA_ACCURACY = 1000f;
}
