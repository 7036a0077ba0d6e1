using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tunable car, nitro and wheel parameter lists, held together in one serializable group.
/// </summary>
[System.Serializable]
public class CarParamGroup
{
	//车辆参数
	public List<SettingPropertyData> carParams = new List<SettingPropertyData>();
	//氮气参数
	public List<SettingPropertyData> nitroParams = new List<SettingPropertyData>();
	//轮胎参数
	public List<SettingPropertyData> wheelParams = new List<SettingPropertyData>();

    /// <summary>
    /// The finalizer runs on the garbage collector's thread at a time that cannot be predicted, so
    /// it only drops the list references and leaves the lists intact for any other holder.
    /// </summary>
    ~CarParamGroup()
    {
        if (carParams != null)
        {
            carParams = null;
        }
        if (wheelParams != null)
        {
            wheelParams = null;
        }
        if (nitroParams != null)
        {
            nitroParams = null;
        }
    }
}

/// <summary>
/// One tunable parameter with its allowed range. The constructor takes the range before the value,
/// in the order name, min, max, value.
/// </summary>
[System.Serializable]
public class SettingPropertyData
{
    public SettingPropertyData() { }

    public SettingPropertyData(string name, float minValue, float maxValue, float value, string arg = "")
    {
        this.name = name;
        this.value = value;
        this.minValue = minValue;
        this.maxValue = maxValue;
        this.arg = arg;
    }

    public string name;
	public float value;
	public float minValue;
	public float maxValue;
    public string arg;
}
