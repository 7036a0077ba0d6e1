/*
 * Garage payloads keyed by field name: IDData pairs a unique_id with an item_id, and the Cmd types
 * request parts, current levels, upgrades and parameters. Only constructors that take arguments
 * assign cmd, so parameterless ones leave it at its inherited default. PartAttriData, Attri,
 * ReceiveGarageHttpData, GarageLvData and GaragedetailData carry no MessagePack attribute.
 * GaragedetailData exposes its five level fields as one list.
 */
using System.Collections.Generic;
using DG.Tweening;
using MessagePack;
using UnityEngine;

[MessagePackObject(true)]
public class IDData
{
    // 需要升级的部件Unicode
    public string unique_id;
    //需要查询的部件item_id 如果要查询当前等级的 item_id 需要查100000
    public string item_id;

    public IDData() { }
    public IDData(string u_id, string i_id)
    {
        unique_id = u_id;
        item_id = i_id;
    }
}

//发送请求单个部件数据
[MessagePackObject(true)]
public class SendGarageHttpData : Cmd
{
    public string item_id;
    public string name;

    public SendGarageHttpData()
    {
    }

    /// <summary>
    /// _name defaults to "", so this constructor never leaves name null.
    /// </summary>
    public SendGarageHttpData(string item_id,string _name="")
    {
        this.cmd = "WcRacingGame.getParts";
        this.item_id = item_id;
        this.name = _name; 
    }
}

//发送请求当前 和 最大等级的数据接口
[MessagePackObject(true)]
public class SendGarageLvHttpData : Cmd
{
    ~SendGarageLvHttpData()
    {
        if (data != null)
        {
            data = null;
        }
    }
    public List<IDData> data;
    public SendGarageLvHttpData() { }
    /// <summary>
    /// The list is stored by reference; the finalizer only drops it, so the caller's list is kept.
    /// </summary>
    public SendGarageLvHttpData(List<IDData> ids)
    {
        this.cmd = "WcRacingGame.getCurrentParts";
        data = ids;
    }
}

[MessagePackObject(true)]
public class UpgradeParts : Cmd
{
    public string item_id;
    public string unique_id;

    public string part_name;

    public int part_item_id;

    public UpgradeParts()
    { }
    /// <summary>
    /// item_id and unique_id are strings, but part_item_id is an int. partName and partItemId map
    /// to the snake_case fields.
    /// </summary>
    public UpgradeParts(string item_id, string unique_id,string partName,int partItemId)
    {
        this.cmd = "WcRacingUpgrade.upgrade";
        this.item_id = item_id;
        this.unique_id = unique_id;

        this.part_name = partName;
        this.part_item_id = partItemId;
    }
    }


[MessagePackObject(true)]
public class PartParameter: Cmd
{
    public List<string> item_ids;
    public PartParameter()
    {

    }
    public PartParameter(List<string> item_ids)
    {
        this.cmd = "WcRacingGame.getPartParameter"; 
        this.item_ids = item_ids;
    }
}

[MessagePackObject(true)]
public class RequestUpgradePart : Cmd
{
    public string item_id;
    //升级部件
    public int current;
    //是否升级成功
    public int code;
}





//发送请求单个部件数据
public class PartAttriData
{
    public string item;

    public List<Attri> parts = new List<Attri>();
}

public class Attri
{
    public string name;
    public float value;
}


//设置保存的数据
public class ReceiveGarageHttpData
{
    public GarageLvData current;
    public string unique_id;
    public List<GaragedetailData> parts = new List<GaragedetailData>();
}

public class GarageLvData
{
    public int id;
    /// <summary>
    /// Every part level starts at 1, while id stays 0 until set.
    /// </summary>
    public int suspend = 1;
    public int brake = 1;
    public int engine = 1;
    public int gearbox = 1;
    public int turbo = 1;
    public int nitro = 1;
}

public class GaragedetailData
{
    public Garage.GarageEnum name;
    public string kind;
    public int max_level;
    public int level_1;
    public int level_2;
    public int level_3;
    public int level_4;
    public int level_5;
    public int CurrntLv;
    public int id;

    /// <summary>
    /// A new five-element list is built on every read, ordered level_1 to level_5, so index 2 holds
    /// level_3. Changing the returned list does not change the fields.
    /// </summary>
    public List<int>  PicId_Level { get { return new List<int>() { level_1, level_2, level_3, level_4, level_5 }; } }
}
