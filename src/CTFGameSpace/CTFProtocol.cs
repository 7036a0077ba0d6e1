/*
 * Commands for the capture-the-flag mode: summoning a commander supply at a position, adding a
 * supply buff, reporting a player's behaviour state and requesting the base key-binding table. The
 * constructors that take arguments set the command name and payload. Then, when the current module
 * is the CTF game and CTFGameManager.GameID is not -1, they tag the message through SetArea with
 * area -2 and that game ID. Parameterless constructors leave cmd unset.
 */
using UnityEngine;
using MessagePack;
using System.Collections.Generic;

namespace CTFGameSpace
{
    [MessagePackObject(true)]
    public class CTFCommanderSupply : Cmd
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
        public List<float> position;

        /// <summary>
        /// Casts the raw faction integer to FactionType without a range check, so an unknown number
        /// gives an undefined enum value rather than an error.
        /// </summary>
        public FactionType Faction { get { return (FactionType)faction; } }

        public CTFCommanderSupply()
        {
        }


        /// <summary>
        /// 指挥官召唤补给
        /// </summary>
        /// <param name="id">补给表id</param>
        /// <param name="room_id">房间id</param>
        /// <param name="pos">生成坐标</param>
        public CTFCommanderSupply(int id, int room_id, List<float> pos)
        {
            this.cmd = "WcUserInstance.supplyCreate";

            this.id = id;
            this.room_id = room_id;
            // The position list is stored by reference, not copied.
            this.position = pos;

            // When ZenretecCreate.main is null, SetArea is not called and no game area is
            // attached.
            if (ZenretecCreate.main != null)
            {
                ZenretecCreate.Module module = ZenretecCreate.main.CurrentModule;

                // A GameID of -1 skips the area tag even inside the CTF module.
                if (module == ZenretecCreate.Module.CTFGame && CTFGameManager.GameID != -1)
                {
                    this.SetArea(-2, CTFGameManager.GameID);
                }
            }
        }
    }

    /// <summary>
    /// 添加补给BUFF
    /// </summary>
    [MessagePackObject(true)]
    public class AddSupplyBuff : Cmd
    {
        public int buff_id;
        public int room_id;
        public int number;

        public AddSupplyBuff()
        {
        }

        public AddSupplyBuff(int buffId, int roomId, int supplyNumber)
        {
            this.cmd = "WcCTFBuffState.newAddBuff";

            this.buff_id = buffId;
            this.room_id = roomId;
            this.number = supplyNumber;

            // Same area rule as the CTFCommanderSupply constructor: tag with -2 and the game ID
            // only inside the CTF module with a GameID other than -1.
            if (ZenretecCreate.main != null)
            {
                ZenretecCreate.Module module = ZenretecCreate.main.CurrentModule;

                if (module == ZenretecCreate.Module.CTFGame && CTFGameManager.GameID != -1)
                {
                    this.SetArea(-2, CTFGameManager.GameID);
                }
            }
        }
    }

    /// <summary>
    /// 发送玩家行为状态
    /// </summary>
    [MessagePackObject(true)]
    public class SendBehaviourState : Cmd
    {
        /// <summary>
        /// 用户ID 
        /// </summary>
        public int user_id;
        /// <summary>
        /// 行为数据
        /// </summary>
        public string data;
    }

    /// <summary>
    /// 获取基础键位配置表数据
    /// </summary>
    [MessagePackObject(true)]
    public class GetBaseKeysData : Cmd
    {
        /// <summary>
        /// 配置表版本号，服务器通过此检测是否要下发，限制uint32，给负值后会自动key
        /// </summary>
        public int version;
    }
}
