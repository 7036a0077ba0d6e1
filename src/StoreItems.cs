/*
 * A store trade payload, with a reply type that adds an error string to the trade fields.
 */
using DG.Tweening;
using MessagePack;
using UnityEngine;

[MessagePackObject(true)]
public class StoreGoodTrade : Cmd
{
    public string unique_id = "";
    public int item_id;
    public int amount;
    public int npc_type;

    public StoreGoodTrade()
    {
    }

    /// <summary>
    /// The caller supplies the command. guid defaults to "0", while the parameterless constructor
    /// keeps unique_id as "".
    /// </summary>
    public StoreGoodTrade(string cmd, int itemId, int amount, string guid = "0", int npcType=0)
    {
        unique_id = guid;
        this.cmd = cmd;
        item_id = itemId;
        this.amount = amount;
        npc_type = npcType;
    }
}

[MessagePackObject(true)]
public class StoreGoodBack : StoreGoodTrade
{
    public string error;
}
