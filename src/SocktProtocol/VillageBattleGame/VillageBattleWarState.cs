/*
 * Pairs a city id with its VillageState value.
 */
using MessagePack;
using FenreLin.VillageBattle;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleWarState : Cmd
	{
		public int city_id;
		public VillageState war_state;
	}
}
