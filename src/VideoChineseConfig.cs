/// <summary>One line of a video's subtitles: its text from Start to End (seconds of the video).</summary>
public class VideoChineseConfig
{
    public double Start;
    public double End;
    public string Text;
}
