/*
 * War detail message: a list of per-city entries, each a city name with a list of strings. Both
 * types extend Cmd.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
    [MessagePackObject(true)]
    public class VillageWarDetail : Cmd
    {
        public List<VillageWarDetailInfo> detail;
    }

    [MessagePackObject(true)]
    public class VillageWarDetailInfo : Cmd
    {
        public string city_name;
        public List<string> list;
    }
}
