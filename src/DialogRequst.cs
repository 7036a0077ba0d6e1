using MessagePack;
using UnityEngine;

/// <summary>
/// The message holds JSON on success and error text otherwise, so it is parsed only on success.
/// </summary>
[MessagePackObject(true)]
public class DialogRequst : Cmd
{
    /// <summary>
    /// 请求的npc_id
    /// </summary>
    public int npc_id;
    /// <summary>
    /// npc_name </br>
    /// right 
    /// </summary>
    public string npc_name;
    /// <summary>
    /// right : return json</br>
    /// error stirng
    /// </summary>
    public string message;
}
