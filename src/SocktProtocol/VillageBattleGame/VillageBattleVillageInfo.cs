/*
 * City information request and reply for village battles. The constructor sets the command,
 * city_id and situation. war_info starts empty, and the remaining state, time and name fields stay
 * at their defaults until assigned.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
    [MessagePackObject(true)]
    public class VillageBattleVillageInfo : Cmd
    {
        public int city_id;
        public int state;
        public double protect_time;
        public string city_name;
        public int self_city;
        public int self_state;
        public double war_end_time;
        public int situation;
        public int war_related;
        public int is_battleground;
        public List<int> war_info = new List<int>();
        
        /// <summary>
        /// situation1 defaults to 0, so new VillageBattleVillageInfo(5) sends city_id 5 with
        /// situation 0.
        /// </summary>
        public VillageBattleVillageInfo(int city, int situation1 = 0)
        {
            cmd = "WcVillageBattle.getCityVBInfo";
            city_id = city;
            situation = situation1;
        }
    }
}
