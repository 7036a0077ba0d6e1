/*
 * Two MessagePack payloads keyed by field name. GetCoinsData's constructor sets the command and
 * sends user name, id and amount as strings, and code and current_coins are read back on the same
 * type.
 */
using DG.Tweening;
using MessagePack;
using UnityEngine;

[MessagePackObject(true)]
public class ResetQuestLineClass : Cmd
{

    public int line;
}

[MessagePackObject(true)]
public class GetCoinsData : Cmd
{
    public GetCoinsData(string user_name, string id, string amount)
    {
        this.cmd = "ZenretecCreateUser.coinsHandle";
        this.user_name = user_name;
        this.id = id;
        this.amount = amount;
    }
    public string user_name;
    public string id;
    public string amount;
    public int code;

    /// <summary>
    ///  当前可用的金币数量.
    /// </summary>
    public int current_coins;
}
