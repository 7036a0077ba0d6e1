/*
 * Trade command payloads keyed by field name. Each has a ToString that formats its fields for
 * logs, and the error fields default to 200.
 */
using System.Collections.Generic;
using MessagePack;


[MessagePackObject(true)]
public class TradeMessage:Cmd
{
    public override string ToString()
    {
        // The format indices put cmd first even though it is passed last. online_user_id is not
        // printed.
        return string.Format("[TradeMessage:cmd={4}, sender={0}, target={1}, trade_id={2}, error={3}]", sender, target, trade_id, error, cmd);
    }

    public int online_user_id;

    public int sender;
    public int target;
    public int trade_id;

    public int error = 200;
}

[MessagePackObject(true)]
public class TradeItemData
{
    public TradeItemData(string key, int value, string  unique_id)
    {
        Key = key;
        Value = value;
        this.unique_id = unique_id;
    }

    public string Key;
    public int Value;
    public string unique_id;
    /// <summary>
    /// Prints only Key and Value; unique_id is left out.
    /// </summary>
    public override string ToString() { return string.Format("[KeyValuePair: Key={0}, Value={1}]", Key, Value); }
}

[MessagePackObject(true)]
public class TradeUpdateMessage : Cmd
{
    public override string ToString()
    {
        return string.Format("[TradeUpdateMessage: cmd={4},trade_id={0}, user_id={1}, array={2}, error={3}]", trade_id, user_id, trade_data, error, cmd);
    }
    ~TradeUpdateMessage()
    {
        trade_data = null;
    }
    public int trade_id;
    public int user_id;
    /// <summary>
    /// Each message creates its own trade_data instance, so it is non-null from construction. It is
    /// printed in ToString through its own ToString text.
    /// </summary>
    public TradeUpdateArray trade_data = new TradeUpdateArray();

    public int error = 200;
}
