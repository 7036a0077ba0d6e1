using MessagePack;
using System.Collections.Generic;
using UnityEngine;
 
[MessagePackObject(true)]
public class ItemWorth : Cmd 
{
    /// <summary>
    /// Drops this object's reference to the data list once it is collected; other holders keep their contents.
    /// </summary>
    ~ItemWorth()
    {
        if (data != null)
        {
            data = null;
        }
    }
    public List<ItemPrice> data;
} 

[MessagePackObject(true)]
public class ItemPrice
{
    public int id;
    public int price_buy;
    public int price_sell;
    public int old_price_buy;
    public int old_price_sell;
    public string time; 
}
