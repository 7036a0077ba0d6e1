/*
 * Defines the MessagePack message bodies for the supply commands. The request and push types carry
 * a cmd string defaulted from CmdDefine and a worker_area array. CTFSupplyConfig and
 * CTFApplyCommand have neither, because they travel only as elements of the list fields of
 * CTFSupplyData and CTFGetApplyCommand. With keyAsPropertyName, each member name is its map key on
 * the wire, and the formatters in MessagePack.Formatters.CTFGameSpace match keys by these exact
 * names.
 */
using System.Collections.Generic;
using CMD;
using MessagePack;
using libx;

namespace CTFGameSpace
{
    #region CTFProtocol

    /// <summary>
    /// 获取补给配置
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class CTFGetSupplyConfig
    {
        /// <summary>
        /// The default gives a new request its command name without the caller setting it. A
        /// received message takes whatever value is on the wire, and the formatter leaves cmd null
        /// when the key is absent.
        /// </summary>
        public string cmd = CmdDefine.SUPPLY_GET_CONFIG;
        public int[] worker_area;
    }

    /// <summary>
    /// 应答补给配置数据
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class CTFSupplyConfig
    {
        public int id;
        public string name;
        public string description;
        public int type;
        public int extra;
        public int life_time;
        public float interval_time;
        public int time;
    }

    /// <summary>
    /// 补给配置列表
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class CTFSupplyData
    {
        public List<CTFSupplyConfig> list;
        public string cmd = CmdDefine.SET_SUPPLY_CONFIG;
        public int[] worker_area;
    }

    /// <summary>
    /// 呼叫司令部补给
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class CTFApplyCommand
    {
        public int user_id;
        public int faction;
        /// <summary>
        /// This is a plain cast of faction with no range check. The formatter writes it under its
        /// own key but never reads it back, so faction is the only source.
        /// </summary>
        public FactionType Faction => (FactionType)faction;
    }

    /// <summary>
    /// 获取司令部补给申请列表
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class CTFGetApplyCommand
    {
        public List<CTFApplyCommand> list;
        public string cmd = CmdDefine.SUPPLY_GET_APPLY_TMP_LIST;
        public int[] worker_area;
    }

    /// <summary>
    /// 指挥官投送补给
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class CTFCommanderSupply
    {
        public int id;
        public int room_id;
        public int number;
        public string name;
        public string description;
        public int type;
        public int extra;
        public int life_time;
        public int faction;
        public FactionType Faction => (FactionType)faction;
        public List<float> position;
        public string cmd = CmdDefine.SUPPLY_COMMANDER_SUPPLY;
        public int[] worker_area;
    }

    /// <summary>
    /// 补给包buff
    /// </summary>
    [MessagePackObject(keyAsPropertyName = true)]
    public partial class AddSupplyBuff
    {
        public int buff_id;
        public int room_id;
        public int number;
        public string cmd = CmdDefine.ADD_SUPPLY_BUFF;
        public int[] worker_area;
    }
    #endregion
}
