/*
 * GameSettingData collects audio, camera, shadow, display and level-of-detail settings keyed by
 * field name. SendSettingData wraps one instance as update_value for sending. Mixed int, float,
 * bool and string fields keep their own types on the wire.
 */
using DG.Tweening;
using MessagePack;
using UnityEngine.UI.Extensions.Examples;
using UnityEngine;

[MessagePackObject(true)]
public class GameSettingData
{
    public int user_id;
    public int music_vlume;
    public int sfx_vlume;
    public int shadow_type_value;
    public int shadow_level_value;
    public int view_distances;
    public float camera_rotation_speed;
    public float camera_follow_rotation_speed;
    public float shadow_distance;
    public float target_framerate;
    public int snow_value;
    public bool camera_free_mode;
    public bool map_fog;
    /// <summary>
    /// radar and user_pos_ui default to true. Every other bool defaults to false, and every number
    /// defaults to 0.
    /// </summary>
    public bool radar=true;
    public bool user_pos_ui=true;
    public bool is_show_user_list;
    public bool is_show_ping;
    
    public string update_time;
    public float resolution_scale;
    /// <summary>
    /// 分辨率调整的 比例
    /// </summary>
    public string resolution_scale_ticks;
    public bool is_show_FPS;
    public int map_cache_size;
    //失焦状态下的帧率控制
    public int unfocused_target_frame_rate;
    //主角模型阴影开关
    public bool zenretec_shadow;
    public bool enable_shadow;

    public bool name_label;
    public bool progress_bar;
    public int lod_quality;
    public string lod_config;
    public float ssao_value;
}

[MessagePackObject(true)]
public class SendSettingData : Cmd
{
    ~SendSettingData()
    {
        update_value = null;
    }
    /// <summary>
    /// Each SendSettingData creates its own GameSettingData, so update_value is non-null from
    /// construction until the finalizer drops the reference.
    /// </summary>
    public GameSettingData update_value = new GameSettingData();
}
