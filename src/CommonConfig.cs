/*
 * Loads the shared game configuration from the Config/CommonStaticConfig JSON text asset into one
 * static CommonStaticConfig instance, on first use through either the Config property or the
 * constructor. CommonStaticConfig keeps the raw string settings from the JSON. It also exposes
 * arrays that split those strings on commas on first access and cache the result. Dispose drops
 * the static instance, so the next access loads the asset again.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 通用配置文件
/// </summary>
public class CommonConfig : Singleton<CommonConfig>
{
    static CommonStaticConfig curConfig;
    /// <summary>
    /// Every access calls GetConfig, so a failed load is retried on later reads; until one
    /// succeeds, Config returns null.
    /// </summary>
    public static CommonStaticConfig Config
    {
        get
        {
            GetConfig();
            return curConfig;
        }
    }
    public CommonConfig()
    {
        GetConfig();
    }

    /// <summary>
    /// Loads only while curConfig is null; a missing asset logs a message and leaves it null.
    /// </summary>
    static void GetConfig()
    {
        if (curConfig == null)
        {
            TextAsset _target = ResourceManager.Load<TextAsset>("Config/CommonStaticConfig");

            if (_target != null)
            {
                curConfig = Json.DeserializeJson<CommonStaticConfig>(_target.text,false);
				return;
            }

            UnityEngine.Debug.Log("Read config file CommonStaticConfig failed!!!");
        }
    }

    /// <summary>
    /// Clearing the static instance also drops every cached parsed array, since they live on that
    /// instance.
    /// </summary>
    public override void Dispose()
    {
        curConfig = null;
        base.Dispose();
    }
}


/// <summary>
/// Field names must match the JSON keys read by GetConfig; the plain fields keep the text, and the
/// properties below turn it into arrays.
/// </summary>
public class CommonStaticConfig
{
    //获得豪装备Buff的延迟时间
    public float brBuffDelayTime;

    //违规提醒时间
    public string brBloodReply;

    //储存武器的时间
    public float brSavaTime;
    //设置道具掉落延迟开始时间
    public float brDropDelayTime;
    //掉落物品随机之后cd时间
    public int brDropCDTime;
    //物品实例到场景3d物品的等待随机时间
    public string brItemWaitRandomTime;

    /// <summary>
    /// 宝箱随机的概率
    /// </summary>
    public string brRandomPercentage;

    /// <summary>
    /// 宝箱中物品的数量算法
    /// </summary>
    public string brItemRandomCount;

    //果汁随机配置
    public string brJuiceRandomConfig;
    //武器随机配置
    public string brArmsRandomConfig;
    //背包随机配置
    public string brBackpackRandomConfig;

    /// <summary>
    /// 直升机出现时间(精确值),格式：ID1,秒,ID2,秒,ID3,秒,ID4,秒,后面是注释
    /// </summary>
    public string skiHelicopterTime;

    /// <summary>
    /// 开始倒计时时间
    /// </summary>
    public string skiStartCountdownTime;


    #region 最终使用属性

    /// <summary>
    /// Null means not parsed yet; a failed parse leaves a field null, so each later access parses
    /// and logs again.
    /// </summary>
    float[] _SkiStartCountdownTime = null;
    float[] _SkiHelicopterTime = null;

    string[] _BrBackpackRandomConfig = null;
    string[] _BrArmsRandomConfig = null;
    string[] _BrJuiceRandomConfig = null;
    int[] _BrItemRandomCount = null;
    int[] _BrRandomPercentage = null;
    int[] _BrItemWaitRandomTime = null;
    int[] _brBloodReply = null;

    public float[] SkiStartCountdownTime
    {
        get
        {
            if (_SkiStartCountdownTime == null)
            {
                Getfloat(skiStartCountdownTime, ref _SkiStartCountdownTime);
            }
            return _SkiStartCountdownTime;
        }
    }
    /// <summary>
    /// Trims the trailing note first, so "1,30,2,45,3,60,4,90,note" yields IDs and seconds
    /// alternating: 1,30,2,45,3,60,4,90.
    /// </summary>
    public float[] SkiHelicopterTime
    {
        get
        {
            if (_SkiHelicopterTime == null)
            {
                Getfloat(TrimNote(skiHelicopterTime), ref _SkiHelicopterTime);
            }
            return _SkiHelicopterTime;
        }
    }

    public string[] BrBackpackRandomConfig
    {
        get
        {
            if (_BrBackpackRandomConfig == null)
            {
                _BrBackpackRandomConfig = GetString(brBackpackRandomConfig);
            }
            return _BrBackpackRandomConfig;
        }
    }
    public string[] BrArmsRandomConfig
    {
        get
        {
            if (_BrArmsRandomConfig == null)
            {
                _BrArmsRandomConfig = GetString(brArmsRandomConfig);

            }
            return _BrArmsRandomConfig;
        }
    }
    public string[] BrJuiceRandomConfig
    {
        get
        {
            if (_BrJuiceRandomConfig == null)
            {
                _BrJuiceRandomConfig = GetString(brJuiceRandomConfig);

            }
            return _BrJuiceRandomConfig;
        }
    }

    public int[] BrItemRandomCount
    {
        get
        {
            if (_BrItemRandomCount == null)
            {
                GetInt(brItemRandomCount, ref _BrItemRandomCount);
            }
            return _BrItemRandomCount;
        }
    }
    public int[] BrRandomPercentage
    {
        get
        {
            if (_BrRandomPercentage == null)
            {
                GetInt(brRandomPercentage, ref _BrRandomPercentage);
            }
            return _BrRandomPercentage;
        }
    }
    public int[] BrItemWaitRandomTime
    {
        get
        {
            if (_BrItemWaitRandomTime == null)
            {
                GetInt(brItemWaitRandomTime, ref _BrItemWaitRandomTime);
            }
            return _BrItemWaitRandomTime;
        }
    }
    public int[] BrBloodReply
    {
        get
        {
            if (_brBloodReply == null)
            {
                GetInt(brBloodReply, ref _brBloodReply);
            }
            return _brBloodReply;
        }
    }

    #endregion

    #region 类型转换

    /// <summary>
    /// Splits on _sub and parses each entry with int.Parse, so an empty entry, such as the middle
    /// one in "1,,2", throws FormatException; a null or empty text only logs and leaves ret
    /// unchanged.
    /// </summary>
    void GetInt(string txt, ref int[] ret, char _sub = ',')
    {

        string[] tlt = GetString(txt, _sub);
        if (tlt != null && tlt.Length > 0)
        {
            ret = new int[tlt.Length];
            for (int i = 0; i < tlt.Length; i++)
            {
                ret[i] = int.Parse(tlt[i]);

            }
        }
        else
        {
            UnityEngine.Debug.LogError("TL equals null or Length short.");
        }


    }
    void Getfloat(string txt, ref float[] ret, char _sub = ',')
    {

        string[] tlt = GetString(txt, _sub);
        if (tlt != null && tlt.Length > 0)
        {
            ret = new float[tlt.Length];
            for (int i = 0; i < tlt.Length; i++)
            {
                // float.Parse uses the invariant culture, so the decimal separator is always a dot.
                ret[i] = float.Parse(tlt[i], CultureInfo.InvariantCulture);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("TL equals null or Length short.");
        }
    }
    // Keeps the leading numeric ID/second pairs and drops the trailing note text.
    string TrimNote(string txt)
    {
        if (string.IsNullOrEmpty(txt)) return txt;
        string[] parts = txt.Split(',');
        int n = 0;
        float f;
        while (n < parts.Length && float.TryParse(parts[n], NumberStyles.Float, CultureInfo.InvariantCulture, out f)) n++;
        // Drops an unpaired trailing number: "1,30,2,note" counts 3 numbers and keeps "1,30".
        n -= n % 2;
        return string.Join(",", parts, 0, n);
    }
    /// <summary>
    /// Splits on any of the given characters; a trailing separator yields an empty last entry.
    /// </summary>
    string[] GetString(string txt, params char[] _sub)
    {
        if (txt != null && txt != "" && txt.Length > 0)
        {
            return txt.Split(_sub);
        }
        UnityEngine.Debug.LogError("Txt equals null or Length short.");

        return null;
    }
    /// <summary>
    /// Needs at least two entries and ignores any beyond the second.
    /// </summary>
    void GetVector2(string txt, ref Vector2 ret, char _sub = ',')
    {
        string[] tlt = GetString(txt, _sub);

        if (tlt != null
            && tlt.Length > 1)
        {
            ret = new Vector2(float.Parse(tlt[0]), float.Parse(tlt[1]));
        }
        else
        {
            UnityEngine.Debug.LogError("TL equals null or Length short.");
        }

    }
    /// <summary>
    /// Reads consecutive pairs into tlt.Length / 2 vectors; for example, "0,1,2,3" gives (0,1) and
    /// (2,3).
    /// </summary>
    void GetVector2(string txt, ref Vector2[] ret, params char[] _sub)
    {
        string[] tlt = GetString(txt, _sub);

        if (tlt != null
            && tlt.Length > 1)
        {
            ret = new Vector2[tlt.Length / 2];
            for (int i = 0; i < tlt.Length; i += 2)
            {
                ret[i / 2] = new Vector2(float.Parse(tlt[i]), float.Parse(tlt[i + 1]));
            }
        }
        else
        {
            UnityEngine.Debug.LogError("TL equals null or Length short.");
        }

    }

    /// <summary>
    /// Needs at least three entries and ignores any beyond the third.
    /// </summary>
    void GetVector3(string txt, ref Vector3 ret, char _sub = ',')
    {
        string[] tlt = GetString(txt, _sub);

        if (tlt != null
            && tlt.Length > 2)
        {
            ret = new Vector3(float.Parse(tlt[0]), float.Parse(tlt[1]), float.Parse(tlt[2]));
        }
        else
        {
            UnityEngine.Debug.LogError("TL equals null or Length short.");
        }

    }
    /// <summary>
    /// Reads consecutive triples into tlt.Length / 3 vectors; for example, "0,1,2,3,4,5" gives
    /// (0,1,2) and (3,4,5).
    /// </summary>
    void GetVector3(string txt, ref Vector3[] ret, params char[] _sub)
    {
        string[] tlt = GetString(txt, _sub);

        if (tlt != null
            && tlt.Length > 2)
        {
            ret = new Vector3[tlt.Length / 3];
            for (int i = 0; i < tlt.Length; i += 3)
            {
                ret[i / 3] = new Vector3(float.Parse(tlt[i]), float.Parse(tlt[i + 1]), float.Parse(tlt[i + 2]));
            }
        }
        else
        {
            UnityEngine.Debug.LogError("TL equals null or Length short.");
        }

    }
    #endregion
}
