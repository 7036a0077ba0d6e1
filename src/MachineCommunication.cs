using System.Collections.Generic;
using MessagePack;
using MessagePack.Resolvers;
using MessagePack.Formatters;

/// <summary>
/// Without the MessagePackObject attribute this class cannot go through the attribute-based
/// resolver, so it is filled some other way.
/// </summary>
public class MachineStatus
{
    public int id;
    public int user_id;
    public int machine_id;
    public int machine_type;
    public int drawing_id;
    public int item_id;
    public double time_use;
}

//Create MachineConditiontMachineAttribute
public class MachineAttribute
{
    public int type;
    public string machine_name;
    public int machineId;
    public List<int> product_list;
    public int lastProductId;
}

//Create MachineConditiontPproductInformation
public class NeedMaterial
{
    public int item_id;
    public int amount;
}

public class Drawing
{
    /// <summary>
    /// Only the reference is dropped here, so any other holder of the same materials list keeps
    /// its contents once the drawing is collected.
    /// </summary>
    ~Drawing()
    {
        if (materials!=null)
        {
            materials = null;
        }
    }
    public int drawing_id;
    public int duration;
    public int product_id;
    public List<NeedMaterial> materials;
}

public class ProductInformation
{
    public int product_id;
    public List<int> drawings;
}

// communication
[MessagePackObject(true)]
public class UseMachineClass : Cmd
{
    public int room_id;
    public int room_type;
    public int room_level;
    public int machine_type;
    public int machine_id;
    public int drawing_id;
}

[MessagePackObject(true)]
public class UsePaintingMachineClass : Cmd
{
    public int room_id;
    public int room_type;
    public int room_level;
    public int machine_type;
    public int machine_id;
    public int item_id;
    public int paint_id;
    /// <summary>
    /// The unique_id names one bought item instance, while item_id names its kind.
    /// </summary>
    public string unique_id; //玩家已經購買的物品
}
[MessagePackObject(true)]
public class CheckProductStatusClass : Cmd
{
    public int user_id;
    public string user_name;
    public int room_id;
    public int room_type;
    public int room_level;
    public int machine_type;
    public int machine_id;
    public int product;
}

/// <summary>
/// The list is null when the key is absent, and the finalizer checks for that before dropping it.
/// </summary>
[MessagePackObject(true)]
public class PaintingDrawingList : Cmd
{
    ~PaintingDrawingList()
    {
        if (list!=null)
        {
            list = null;
        }
    }
    public List<PaintingDrawing> list;
}
[MessagePackObject(true)]
public class PaintingDrawing
{
    public int item_id;
    public string item_name;
    public int item_color;
    public int kind;
    public int level;
    public int paint_time;
}

// communication
[MessagePackObject(true)]
public class MakeProductionClass : Cmd
{

    public int user_id;
    public int error;
    public int factory_id;
    public int machine_id;
    public int machine_type;
    /// <summary>
    /// 1 代表工作中  0 代表空闲状态
    /// </summary>
    public int is_run;
    public int drawing_id;
    public int duration;
    public double start_time;
}
