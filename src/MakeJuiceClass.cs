using System.Collections.Generic;
using MessagePack;

/*
 * 請求結構
 * 這裡只是臨時結構
*/

[MessagePackObject(true)]
public class RequestMakeJuiceTempClass : Cmd
{
    public string item_id;    // 要製造的物品id
    public int successful_count;  // 想要成功的次數
    public int item_count;    // 物品數值
}

[MessagePackObject(true)]
public class CallbackMakeJuiceTempClass : Cmd
{
    public int user_id; //自己的 user_id
    public int item_id; //自己的 item_id
    public int successful_count;  // 想要成功的次數
    /// <summary>
    /// The error field defaults to 200, so a reply without that key reads as success.
    /// </summary>
    public int error = 200;
}

public class NeedMaterialClass
{
    public string item_id;    // 需求物item_id
    public int item_number;  // 需求物體的數量
}

/*
 * 讀取qsv圖紙結構
*/
public class MakeJuiceDrawClass
{
    /// <summary>
    /// Only the reference is dropped here; a materials list shared with other objects stays intact.
    /// </summary>
    ~MakeJuiceDrawClass()
    {
        if (materials!=null)
        {
            materials = null;
        }
    }
    public List<NeedMaterialClass> materials; //需求物資
    public int drawing_id;    // 圖紙id
    public string new_item;   // 可以生產的物件 item_id
    public int number;   // 可以生產物件item_id的數值
}
