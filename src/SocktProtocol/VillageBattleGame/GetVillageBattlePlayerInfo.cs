/*
 * Messages for the village battle fighter list. GetVillageBattlePlayerInfo carries per-player
 * entries under the updateFightList command. VillageBattlePlayerHP carries one player's HP change
 * under broadcastUserHP, and VillageBattleFightInfo carries a plain list of ints.
 * VillageBattlePlayerInfo is also marked System.Serializable.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using FenreLin.VillageBattle;

namespace SocktProtocol.VillageBattleGame
{
    [MessagePackObject(true)]
    public class GetVillageBattlePlayerInfo : Cmd
    {
        /// <summary>
        /// Starts as an empty list, so it is not null unless something assigns null.
        /// </summary>
        public List<VillageBattlePlayerInfo> fight_man = new List<VillageBattlePlayerInfo>();

        public GetVillageBattlePlayerInfo()
        {
            cmd = "WcVillageBattle.updateFightList";

        }
    }

    [System.Serializable]
    [MessagePackObject(true)]
    public class VillageBattlePlayerInfo
    {
        public int user_id;
        public VBPlayerState attack_status;
        public int quit;
        public int playerCurrentHp;
        public int maxHP;
        public bool isDie;
    }

    [MessagePackObject(true)]
    public class VillageBattlePlayerHP : Cmd
    {
        public int attacker_id;
        public int user_id;
        public int currentHP;
        public int maxHP;
        public int itemId;
        public VBPlayerState attack_status;

        /// <summary>
        /// The constructor does not set itemId, so it stays 0.
        /// </summary>
        public VillageBattlePlayerHP(int attacker_id, int id, int cHp, int mHp, VBPlayerState state)
        {
            cmd = "WcVillageBattle.broadcastUserHP";
            user_id = id;
            this.attacker_id = attacker_id;
            currentHP = cHp;
            maxHP = mHp;
            attack_status = state;
        }

    }

    [MessagePackObject(true)]
    public class VillageBattleFightInfo : Cmd
    {
        public List<int> fight_list;
    }
}
