/*
 * Building donation messages. RequestDuBaiBuildingProcess asks for a building's progress and gets
 * back level, progress and per-item requirements. RequestDuBaiBuildingUpGrade donates an amount of
 * one item to a building. Both types pass their command name to the Cmd base constructor in every
 * constructor, including the parameterless one.
 */
using System.Collections.Generic;

using MessagePack;

namespace SocktProtocol.WcBuildingUpgrade
{
	[MessagePackObject(true)]
	public class RequestDuBaiBuildingProcess : Cmd
	{
		public int code; // -1 系统错误 1 ok 2捐献建筑已满级 3 建筑物ID错误
		public int model_id;

		public float progress;
		public int level;
		public int max_level;
		/// <summary>
		/// Neither constructor sets item_list, so it stays null until assigned.
		/// </summary>
		public List<DuBaiBuildingProcessItemInfo> item_list;

		public RequestDuBaiBuildingProcess():base("WcAloneBuilding.getBuildingProgress") {
		}

		public RequestDuBaiBuildingProcess(int id):base("WcAloneBuilding.getBuildingProgress") {
			this.model_id = id;
		}
	}

	[MessagePackObject(true)]
	public class DuBaiBuildingProcessItemInfo
	{
		public int item_id;
		public int requirement; 
		public int amount; // 已经捐赠的数量
		public int havenum; // 当前玩家身上的数量
	}
		

	[MessagePackObject(true)]
	public class RequestDuBaiBuildingUpGrade : Cmd
	{
		public int code; // -1 系统错误 1 ok 2捐献建筑已满级 3 建筑物ID错误 4 捐献物品数量错误 5 捐献物品ID错误 6 捐献物品不足
		public int model_id;
		public int level;
		public int item_id;
		public int amount;

		public RequestDuBaiBuildingUpGrade():base("WcAloneBuilding.donate") {
		}

		public RequestDuBaiBuildingUpGrade(int id, int itemId, int num):base("WcAloneBuilding.donate") {
			this.model_id = id;
			this.item_id = itemId;
			this.amount = num;
		}

	}
}
