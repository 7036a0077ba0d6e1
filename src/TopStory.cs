/*
 * A story request payload keyed by field name, and a plain story entry record.
 */
using MessagePack;

[MessagePackObject(true)]
public class StoryRequest : Cmd
{
    public int type;
     
    public int time;

    public int platform;

    /// <summary>
    /// language defaults to "en".
    /// </summary>
    public string language = "en";
    /*
 *设备平台
 *
 *'android'（统一表示：Android），值为：1
 *
 *'ios'（统一表示：iOS），值为：2
 *
 *'web'（统一表示：Web），值为：8
 *
 *'unknown' （未知）值为：0
 */
}

public class StoryData
{
    public int id;

    public int type;

    public string resource;

    public int sequence;

    public int time;

    public string text;
}
