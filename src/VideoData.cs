using System.Collections.Generic;

/// <summary>
/// An education video with the player's progress in its questions: its level, the answers given at
/// this level and the score the next level needs, and the reward for watching it to the end.
/// </summary>
public class VideoData
{
    public int id;
    public string path;
    public string video_name;
    public List<RewardData> watch_bonus;
    public int current_level;
    public int upgrade_level;
    public int max_level;
    public int answered_amount;
    public int rolling_value;
    public int progress;
    public int hit_rate;
}
