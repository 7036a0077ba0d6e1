using MessagePack;
using System.Collections.Generic;
using UnityEngine;
 
[MessagePackObject(true)]
public class ItemWorth : Cmd 
{
    /// <summary>
    /// Any other holder of the data list sees it emptied once this object is collected.
    /// </summary>
    ~ItemWorth()
    {
        if (data != null)
        {
            data.Clear();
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
