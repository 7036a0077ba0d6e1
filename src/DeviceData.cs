/*
 * Snapshots the current device's hardware and OS properties from Unity's SystemInfo into a plain
 * data object, flags machines whose name ends in "tester", and can serialize that snapshot to
 * JSON. Each call to GetDeviceDataJSON builds a fresh snapshot, so no state is shared between
 * calls.
 */
using UnityEngine;

/// <summary>
/// 設備數據
/// </summary>
public class DeviceData
{
    public string deviceName;                           //設備名稱
    public string deviceUniqueIdentifier;               //設備唯一識別碼
    public string deviceModel;                          //設備型號
    public string deviceType;                           //設備類型
    public string operatingSystem;                      //作業系統
    public int processorCount;                        //處理器核心數量
    public int processorFrequency;                    //處理器頻率
    public string processorType;                        //處理器名稱
    public int systemMemorySize;                      //系統記憶體大小
    public string graphicsDeviceName;                   //顯卡名稱
    public int graphicsDeviceID;                        //顯卡 ID
    public string graphicsDeviceType;                   //顯卡類型
    public string graphicsDeviceVersion;                //顯卡版本
    public int graphicsMemorySize;                    //顯卡記憶體容量
    public int graphicsShaderLevel;                   //顯卡著色等級
    public int maxTextureSize;                        //最大紋理尺寸
    //測試機，所有機器名稱結尾為"tester"
    public bool tester;

    /// <summary>
    /// 獲得設備數據
    /// </summary>
    public static DeviceData GetDeviceData()
    {
        DeviceData deviceData = new DeviceData();
        //初始化設備數據
        deviceData.deviceName = SystemInfo.deviceName;
        deviceData.deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
        deviceData.deviceModel = SystemInfo.deviceModel;
        // Enum values are stored as their names through ToString, so the JSON carries text rather
        // than numbers.
        deviceData.deviceType = SystemInfo.deviceType.ToString();
        deviceData.operatingSystem = SystemInfo.operatingSystem;
        deviceData.processorCount = SystemInfo.processorCount;
        deviceData.processorFrequency = SystemInfo.processorFrequency;
        deviceData.processorType = SystemInfo.processorType;
        deviceData.systemMemorySize = SystemInfo.systemMemorySize;
        deviceData.graphicsDeviceName = SystemInfo.graphicsDeviceName;
        deviceData.graphicsDeviceID = SystemInfo.graphicsDeviceID;
        deviceData.graphicsDeviceType = SystemInfo.graphicsDeviceType.ToString();
        deviceData.graphicsDeviceVersion = SystemInfo.graphicsDeviceVersion;
        deviceData.graphicsMemorySize = SystemInfo.graphicsMemorySize;
        deviceData.graphicsShaderLevel = SystemInfo.graphicsShaderLevel;
        deviceData.maxTextureSize = SystemInfo.maxTextureSize;
        //測試機，所有機器名稱結尾為"tester"
        string testerStr = "tester";
        // The Contains check guards the Substring below because it guarantees the name is at least
        // six characters long, so Length minus six is never negative. For example, "lab-tester"
        // has length 10, so Substring(4, 6) yields "tester" and the flag is set. "tester-01"
        // contains the word, but its last six characters are "ter-01", so the flag stays false.
        if (deviceData.deviceName.Contains(testerStr))
        {
            if (deviceData.deviceName.Substring(deviceData.deviceName.Length - testerStr.Length, testerStr.Length) == testerStr)
            {
                deviceData.tester = true;
            }
        }
        return deviceData;
    }



    public static string GetDeviceDataJSON()
    {
        // Takes a fresh snapshot on every call rather than caching one.
        return Json.SerializerJson<DeviceData>(DeviceData.GetDeviceData(),false,false,false);
    }

}
