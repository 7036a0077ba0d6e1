/*
 * One inventory request payload keyed by field name. The argument constructor sets the command and
 * copies each value, and it stores recently_kinds by reference.
 */
using System.Collections.Generic;
using DG.Tweening;
using MessagePack;
using UnityEngine;

[MessagePackObject(true)]
public class RequestBagData : Cmd
{
    public int user_id;
    public int inventory_time; 
    public List<string> recently_kinds;
    public int recently_time;
    public int limit;
    /// <summary>
    /// Leaves cmd unset and recently_kinds null.
    /// </summary>
    public RequestBagData() {}

    public RequestBagData(int userId, int inventory_time, List<string> recently_kinds, int recently_time, int limit)
    {
     this.cmd ="WcUserItemTrade.getInventoryByTime2"; 
        user_id = userId;
        this.inventory_time = inventory_time;
        this.recently_kinds = recently_kinds;
        this.recently_time = recently_time;
        this.limit = limit;
    }
}
