/*
 * Holds the metadata for voice messages and stores their audio in local files. UploadVoiceData
 * packs two ids, a client message id, a length and an optional group flag into a caret-separated
 * string, and parses that string back. VoiceAttribute holds a voice message's ids, time, url and
 * Message. VoiceResources turns a VoiceAttribute into a file path under
 * persistentDataPath/{myID}/Voice/, then writes, reads or deletes files there. Only myID, time and
 * url decide the path, so a voice saved without a url can be read back only with the same myID and
 * time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class UploadVoiceData
{
    public int myID;
    public int serverID;
    public string clientID;
    public int length;
    public bool isGroupChat;
    public UploadVoiceData(int _myID, int _serverID, string _clientID, int _length,bool _isGroupChat=false)
    {
        this.myID = _myID;                  //自己ID
        this.serverID = _serverID;          //对方ID
        this.clientID = _clientID;          //客户端消息ID
        this.length = _length;              //录音长度(*/8)
        this.isGroupChat = _isGroupChat;    //群聊
    }

    /// <summary>
    /// 编码 "^分隔
    /// </summary>
    public override string ToString()
    {
        // Example: myID 3, serverID 7, clientID "abc", length 40 in a group chat gives
        // "3^7^abc^40^1". Without the group flag the fifth field is left out, which is why
        // decoding accepts both 4 and 5 parts.
        return this.myID + "^" + this.serverID + "^" + this.clientID + "^" + length + (isGroupChat ? "^1" : "");
    }
    /// <summary>
    /// 编码 "^分隔(静态)
    /// </summary>
    public static string ToString(int _myID, int _serverID, string _clientID, int _length, bool _isGroupChat = false)
    {
        return _myID + "^" + _serverID + "^" + _clientID + "^" + _length + (_isGroupChat ? "^1" : "");
    }

    /// <summary>
    /// 解码 "^"分隔
    /// </summary>
    public static UploadVoiceData DecodeFromString(string str)
    {
        // RemoveEmptyEntries drops empty fields, so an empty clientID leaves 3 parts and the
        // method returns null. A clientID containing '^' adds a part and shifts every later field.
        string[] msg = str.Split(new char[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
        if (msg.Length == 4 || msg.Length == 5)
            try
            {
                int _myID = int.Parse(msg[0]);
                int _serverID = int.Parse(msg[1]);
                string _clientID = msg[2];
                int _length = int.Parse(msg[3]);
                
                bool _isGroupChat = false;
                // Only the value 1 marks a group chat; any other integer means false, and text
                // that is not a number throws into the catch below.
                if (msg.Length > 4) _isGroupChat = (int.Parse(msg[4]) == 1 ? true : false);

                return new UploadVoiceData(_myID, _serverID, _clientID, _length, _isGroupChat);
            }
            catch (Exception e)
            {
                // Parse failures, whether bad format or overflow, are logged and turned into null,
                // so callers must check for null.
                Debug.Log("Get UploadVoiceData Error: " + e);
                return null;
            }
        else
        {
            return null;
        }
    }
}

public class VoiceAttribute
{
    public int myID;
    public int friendID;
    public string clientID = null;
    public bool isMyVoice = false;
    public int length;
    public string url = null;

    /// <summary>
    /// 消息实体 到群用friendID表示群id
    /// </summary>
    public Message message;
    /// <summary>
    /// 群聊
    /// </summary>
    public bool isGroupChat = false;
    /// <summary>
    /// 正在发送消息量
    /// </summary>
    public int uploadingProgress = 0;
    public double time;
    /// <summary>
    /// 上传用
    /// </summary>
    public VoiceAttribute()
    {

    }

    ~VoiceAttribute()
    {
        message = null;
    }

    public VoiceAttribute(int _mid, int _fid, string _cid, bool _isMyVoice, double _time)
    {
        this.myID = _mid;
        this.friendID = _fid;
        this.clientID = _cid;
        this.isMyVoice = _isMyVoice;
        this.time = _time;
    }

    /// <summary>
    /// 常用构造 未知长度
    /// </summary>
    public VoiceAttribute(int _mid, int _fid, string _cid, bool _isMyVoice, Message _msg)
    {
        this.myID = _mid;
        this.friendID = _fid;
        this.clientID = _cid;
        this.isMyVoice = _isMyVoice;
        this.message = _msg;
    }
    /// <summary>
    /// 常用构造 已知长度
    /// </summary>
    public VoiceAttribute(int _mid, int _fid, string _cid, bool _isMyVoice, Message _msg, int _length, bool _isGroupChat = false)
    {
        this.myID = _mid;
        this.friendID = _fid;
        this.clientID = _cid;
        this.isMyVoice = _isMyVoice;
        this.length = _length;
        this.message = _msg;
        this.isGroupChat = _isGroupChat;
        // _msg must not be null here because its time is read. That time later decides the hashed
        // file name.
        this.time = _msg.time;
    }
}

/// <summary>
/// 语音资源管理
/// </summary>
public static class VoiceResources
{
    /// <summary>
    /// 保存音频至本地
    /// </summary>
    public static bool Save(AudioClip audioClio, string name, string path)
    {
        return ResourceManager.SaveAudiosource(audioClio, name, path);
    }

    /// <summary>
    /// 按一定规则保存声音文件
    /// </summary>
    /// <param name="voiceData">声音asf数据</param>
    /// <param name="aa"></param>
    /// <param name="callback">str参数为voiceID string"</param>
    /// <returns></returns>
    public static bool SaveVoice(byte[] voiceData, VoiceAttribute aa, Action<string> callback = null)
    {
        string path = GetVoicePath(aa);
        string directPath = Path.GetDirectoryName(path);
        // WriteAllBytes fails when the folder is missing, so the per-user Voice folder is created
        // first.
        if (!System.IO.Directory.Exists(directPath))
        {
            System.IO.Directory.CreateDirectory(directPath);
        }

        // Any existing file at the same path is overwritten.
        System.IO.File.WriteAllBytes(path, voiceData);

        //如果有回调则调用
        if (callback != null)
            callback(aa.clientID);
        return true;
    }

    /// <summary>
    /// 获取保存自己的语音路径(不传url则用时间 保证可以存取
    /// 调用此方法时用时间为参数
    /// </summary>
    public static string GetVoicePath(int _myID, double time, string url)
    {
        // Builds a temporary attribute holding only the fields GetVoicePath reads, so it returns
        // the same path as a full attribute with equal myID, time and url.
        return GetVoicePath(new VoiceAttribute() { myID = _myID, time = time, url = url });
    }

    /// <summary>
    /// 获取保存路径
    /// </summary>
    public static string GetVoicePath(VoiceAttribute aa)
    {
        string resultPath = Application.persistentDataPath + "/" + aa.myID + "/Voice/";
        string fileName = "";
        if (aa.url != null)
            if (aa.url.Length > 10)
            {
                string[] spiStr = aa.url.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (spiStr.Length > 0)
                {
                    fileName = spiStr[spiStr.Length - 1];
                    resultPath += fileName + ".ws";
                    return resultPath;
                }

            }
        // For example, myID 5 and time 1.5 hash the string "5_1.5". The time goes through double's
        // default string form, so reading must pass exactly the same value.
        fileName = ResourcesEncryption.GetMD5HashFromString(aa.myID + "_" + aa.time);
        resultPath += fileName + ".ws";
        return resultPath;
    }

    public static byte[] ReadVoiceInLocal(UploadVoiceData uvd, Message msg)
    {
        // url is set to null so the path always comes from the hash. friendID, clientID and the
        // group flag do not change the path.
        VoiceAttribute vac = new VoiceAttribute() {
            myID = UserManager.current.ID,
            friendID = uvd.serverID,
            clientID = uvd.clientID,
            isMyVoice = true,
            isGroupChat = uvd.isGroupChat,
            url = null
        };
        // The message time must equal the time used when the file was saved, or the hash points to
        // a different file.
        vac.time = msg.time;
        string path = VoiceResources.GetVoicePath(vac);
        if (System.IO.File.Exists(path))
            return System.IO.File.ReadAllBytes(path);
        else
            return null;
    }

    public static byte[] ReadVoiceInLocal(VoiceAttribute va)
    {
        // Returns null when no file exists yet at that path.
        string path = VoiceResources.GetVoicePath(va);
        if (System.IO.File.Exists(path))
            return System.IO.File.ReadAllBytes(path);
        else
            return null;
    }

    /// <summary>
    /// 删除旧文件夹 让声音集中存放到一个文件夹
    /// </summary>
    public static void DeleteOldVoiceDirectory(int userID)
    {
        string myPath = Application.persistentDataPath + "/" + userID;
        // Only the older MyVoice and FriendVoice folders are removed; the current Voice folder is
        // kept.
        VoiceResources.DeleteDirectory(myPath + "/MyVoice/");
        VoiceResources.DeleteDirectory(myPath + "/FriendVoice/");
    }

    /// <summary>
    /// 删除文件夹
    /// </summary>
    private static void DeleteDirectory(string path)
    {
        if (Directory.Exists(path))
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // Recursive delete: the folder's files and subfolders are removed too.
            di.Delete(true);
        }
    }
}
