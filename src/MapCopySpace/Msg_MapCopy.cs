/*
 * Holds the messages and data types for instanced map copies: instance config, quest and reward
 * requests, blueprint build data, hurt reports, door positions and chest drops. Every type except
 * TransferData carries a MessagePackObject(true) attribute, so its members are keyed by name.
 * Positions travel either as comma-separated strings, parsed by GetTransferPos, or as separate
 * numeric fields. BlueprintData holds a list of BlueprintItemData that can be looked up by name or
 * by exact Y value. Its completion check passes only when every item's isBuilding flag is true.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using UnityEngine;
namespace MapCopySpace{

	[MessagePackObject(true)]
	public class GameInstanceConfigData:Cmd
	{
		public int error;
		public int id;
		public int instance_id;
		public int scene_id;
		public int number;
		public int scene_type;
		/// <summary>
		/// Although the comment lists numeric purposes, the value is kept as a string.
		/// </summary>
		public string target;   //副本目的 1建造 2击杀 3收集
		public string extra;
		public double time;
		public int branchquestnpcdialog_id;
		public string drop_config;
		public string chest_config;
		public string desc;
		public int x;
		public int y;
		public int z;
		public int rx;
		public int ry;
		public int rz;
		public int wall_height;
		public int wall_width;
		public int moat_width;
		public int moat_depth;
		public int moat_top;
		public int suburb_width;
		public int map_radius_x;
		public int map_radius_y;
		public int map_radius_z;
		/// <summary>
		/// The transfer radii default to 2 on each axis when the data does not supply them.
		/// </summary>
		public int transferRadiusX=2;
		public int transferRadiusY=2;
		public int transferRadiusZ=2;
		public string transfer_pos;
		public float cave_frequency;
		public int cave_size;
		public float[] ore_distribute;
		public string transfer_type;

		/// <summary>
		/// Same parsing as the other coordinate strings: empty gives Vector3.zero, and fewer than
		/// three comma parts or non-numeric text throws.
		/// </summary>
		public Vector3 GetTransferPos(){
			if(string.IsNullOrEmpty(transfer_pos))
				return Vector3.zero;
			string[] posArray=transfer_pos.Split(',');
			return new Vector3((float)(Convert.ToDouble (posArray[0])), (float)(Convert.ToDouble (posArray[1])), (float)(Convert.ToDouble (posArray[2])));
		}
			
		/// <summary>
		/// The parameters share the field names, so the this. prefix is what makes these
		/// assignments reach the fields. Only these seven fields are overwritten; the rest keep
		/// their values.
		/// </summary>
		public void InitSomeData(int map_radius_x,int map_radius_y, int map_radius_z, string transfer_pos,string transfer_type, int cave_size, float cave_frequency){
			this.map_radius_x = map_radius_x;
			this.map_radius_y = map_radius_y;
			this.map_radius_z = map_radius_z;

			this.transfer_pos = transfer_pos;
			this.transfer_type = transfer_type;

			this.cave_size = cave_size;
			this.cave_frequency = cave_frequency;
		}
	}
	[MessagePackObject(true)]
	public class GameInstanceID:Cmd
	{
		public int instance_id;
	}
	[MessagePackObject(true)]
	public class GameInstanceDestoryQuestItem:Cmd
	{
		public int quest_id;
		public int item_id;
		public int amount;
	}
	[MessagePackObject(true)]
	public class GameInstanceReward:Cmd
	{
		public int drop_id;    //掉落ID
		public string npc;
	}
	[MessagePackObject(true)]
	public class GameInstanceQuestRewardData:Cmd
	{
		public int instance_id;
		public string goods_id;
		public string type;
	}
	[MessagePackObject(true)]
	public class GameInstanceQuestReward:Cmd
	{
		public int item_id;
		public int amount;
		public int user_id;
		public int quest_id;
		public string type;
	}
	[MessagePackObject(true)]
	public class FindQuestNPC:Cmd
	{
		public int quest_id;
	}
	[MessagePackObject(true)]
	public class GetQuestNPCPosition:Cmd
	{
		public int quest_id;
		public int npc_id;
		public float x;
		public float y;
		public float z;
		public string name;              //用作掉落物名　和　副本标记
	}
	[MessagePackObject(true)]
	public class FindRecipientQuestNPC: Cmd
	{
		public int npc_id;
	}

	/// <summary>
	/// 放置蓝图物件数据
	/// </summary>
	[Serializable, MessagePackObject(true)]
	public class BlueprintItemData:Cmd{
		public double x;
		public double y;
		public double z;
		public string blueprintItemName;
		public string blueprintTag;
		public BlockSpace.BlockBase block;
		public string blueprintLayer;

		/// <summary>
		/// Holds six slots, one Tile per face, written by index through CubeWall.Direction cast to
		/// int.
		/// </summary>
		public BlockSpace.Tile[] UV = new BlockSpace.Tile[6];
		public bool isBuilding;

		~BlueprintItemData(){
			UV = null;
		}

		/// <summary>
		/// The block parameter hides the block field, so the field is neither read nor set here.
		/// Grass gets distinct tiles for top, bottom and the four sides, while Rock and Soil use
		/// one tile on all six faces. Any other block leaves UV as it was.
		/// </summary>
		public void Init_UV(BlockSpace.BlockBase block){
			switch (block) {
			case BlockSpace.BlockBase.Grass:
				UV [(int)CubeWall.Direction.Up] = new BlockSpace.Tile (0, 0);
				UV [(int)CubeWall.Direction.Down] = new BlockSpace.Tile (2, 0);

				UV [(int)CubeWall.Direction.North] = new BlockSpace.Tile (3, 0);
				UV [(int)CubeWall.Direction.East] = new BlockSpace.Tile (3, 0);
				UV [(int)CubeWall.Direction.South] = new BlockSpace.Tile (3, 0);
				UV [(int)CubeWall.Direction.West] = new BlockSpace.Tile (3, 0);
				break;
			case BlockSpace.BlockBase.Rock:
				for (int i = 0; i < UV.Length; i++) {
					UV [i] = new BlockSpace.Tile (4, 0);
				}
				break;
			case BlockSpace.BlockBase.Soil:
				for (int i = 0; i < UV.Length; i++) {
					UV [i] = new BlockSpace.Tile (2, 0);
				}
				break;
			}
		}
	}
	/// <summary>
	/// 蓝图物件数据
	/// </summary>
	[Serializable, MessagePackObject(true)]
	public class BlueprintData:Cmd{
		//蓝图元素集合
		public List<BlueprintItemData> blueprintItemData = new List<BlueprintItemData> ();
		public int foundationX;
		public int foundationZ;

		~BlueprintData(){
			if (blueprintItemData != null) {
				blueprintItemData = null;
			}
		}
		///获取当前蓝图数据
		public BlueprintItemData GetCurrentBlueprintData(string objName){
			if (blueprintItemData != null) {
				for (int i = 0; i < blueprintItemData.Count; i++) {
					if (blueprintItemData [i].blueprintItemName == objName) {
						return blueprintItemData [i];
					}
				}
			}
			return null;
		}
		///检查蓝图数据是否完成
		public bool CheckBlueprintAllData(){
			if (blueprintItemData != null) {
				for (int i = 0; i < blueprintItemData.Count; i++) {
					if (!blueprintItemData [i].isBuilding) {
						return false;
					}
				}
			}
			return true;
		}
		/// 根据Y轴获取对应信息
		public BlueprintItemData GetY(double y){
			if (blueprintItemData != null) {
				for (int i = 0; i < blueprintItemData.Count; i++) {
					if (blueprintItemData [i].y == y) {
						return blueprintItemData [i];
					}
				}
			}
			return null;
		}
	}

	[MessagePackObject(true)]
	public class AttackHurtData:Cmd{
		public NormeRa.RoleType targetName;
		public int targetId;
		public int propId;
		public NormeRa.RoleType attackerName;
		public NormeRa.DebuffType debuffType;
		public int attackerId;

		public AttackHurtData(){}
		/// <summary>
		/// Copies the six arguments unchanged; no cmd is set.
		/// </summary>
		public AttackHurtData(NormeRa.RoleType targetName,int targetId,int propId,NormeRa.RoleType attackerName,int attackerId, NormeRa.DebuffType debuffType){
			this.targetName = targetName;
			this.targetId = targetId;
			this.propId = propId;
			this.attackerName = attackerName;
			this.attackerId = attackerId;
			this.debuffType = debuffType;
		}
	}

	[MessagePackObject(true)]
	public class GameInstanceDoorPostion : Cmd
	{
		public int id;
		public int instance_id;
		public int entrance_x;
		public int entrance_y;
		public int entrance_z;
		public int entrance_r;
		public string intro;
		public string transfer_type;  //传送门类型
	}

	public class TransferData{
		/// <summary>
		/// Has no MessagePack attribute and pairs a world position with the portal type string.
		/// </summary>
		public CustomData.Map.WorldPos pos;
		public string transfer_type;   //传送门类型

		public TransferData(){}
		public TransferData(CustomData.Map.WorldPos pos, string type ){
			this.pos = pos;
			transfer_type = type;
		}
	}

	/// <summary>
	/// 宝箱掉落
	/// </summary>
	[MessagePackObject(true)]
	public class GameInstanceChestData{
		public int drop_id;
		public Vector3 chestPos;

		public GameInstanceChestData(){}
		/// <summary>
		/// Stores the drop id and the position as given.
		/// </summary>
		public GameInstanceChestData(int drop_id, Vector3 chestPos){
			this.drop_id = drop_id;
			this.chestPos = chestPos;
		}
	}

	[MessagePackObject(true)]
	public class SendGameInstanceDropId:Cmd{
		/// <summary>
		/// Starts as an empty list, so a freshly made instance sends no drop ids.
		/// </summary>
		public List<int> drop_ids = new List<int>();
	}
}
