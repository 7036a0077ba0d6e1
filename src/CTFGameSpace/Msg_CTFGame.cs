/*
 * Defines the messages exchanged with the server for a capture-the-flag game mode, plus a loader
 * for per-map flag positions. Most outgoing commands fill in their cmd string in a non-default
 * constructor. They call SetArea(-2, CTFGameManager.GameID) only when ZenretecCreate.main reports
 * the CTFGame module and GameID is not -1. Parameterless constructors set no fields. Several types
 * carry coordinates as comma-separated "x, y, z" strings and parse them into Vector3 only when
 * asked. FlagInfo builds its reset-position list on first lookup, and CTFAttack parses its value
 * slots on first read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
namespace CTFGameSpace{
	/// <summary>
	/// Has no serialization attribute, unlike the message classes, so it is not a MessagePack
	/// message.
	/// </summary>
	public class CTFProps{
		public string name;
		public string id;
		public float cd;
		public int dps;
		public PropsType type;
	}

	/// <summary>
	/// MessagePackObject(true) keys each member by its name, so renaming a field here or in any
	/// annotated class below changes the wire key it is read from and written to.
	/// </summary>
	[MessagePackObject(true)]
	public class CTFPlayerRoomData : Cmd
	{
		public int room_id;
		public int faction;
		public List<CTFPlayerData> user_info;
		public double start_time;
		public string myUdpServer;
		public bool isCommander;
		/// <summary>
		/// Casts the raw int without a range check, so an unexpected server value still yields a
		/// FactionType holding that number.
		/// </summary>
		public FactionType Faction{
			get { 
				return (FactionType)faction;
			}
		}
		/// <summary>
		/// Each call builds a new list by filtering user_info, which must be non-null; edits to the
		/// returned list do not change user_info.
		/// </summary>
		public List<CTFPlayerData> redUser{
			get{ 
				return user_info.FindAll (delegate(CTFPlayerData x) {
					return x.Faction == FactionType.Red;
				});
			}
		}
		/// <summary>
		/// Filters on the raw faction value 1 rather than through the Faction property; it also
		/// returns a fresh list on each call.
		/// </summary>
		public List<CTFPlayerData> blueUser{
			get{ 
				return user_info.FindAll (delegate(CTFPlayerData x) {
					return x.faction == 1;
				});
			}
		}
		/// <summary>
		/// Empties the existing list in place, so any other holder of the same user_info reference
		/// also sees it empty.
		/// </summary>
		public void Clear(){
			user_info.Clear();
		}
		/// <summary>
		/// Resets the room-level flag and every player's flag, so afterwards no entry in user_info
		/// reports being commander.
		/// </summary>
		public void ClearCommander(){
			isCommander = false;
			for (int i = 0; i < user_info.Count; i++) {
				user_info[i].isCommander = false;
			}
		}

		~CTFPlayerRoomData(){
			if (user_info != null) {
				user_info = null;
			}
		}
	}

	[SerializeField, MessagePackObject(true)]
	public class CTFPlayerData:Cmd{
		public int user_id;
		public int seat;
		public int faction;
		public string user_name;
		public bool isCommander;
		public int initPosIndex;
		public string udp_server;
		public FactionType Faction{
			get { 
				return (FactionType)faction;
			}
		}
	}

	public class CTFInitPosInfo{
		public int posIndex = -1;   //每一个阵营Pos的索引值
		public Transform posTransform;

		/// <summary>
		/// Finalizer only clears the Transform reference; it does not destroy the Unity object.
		/// </summary>
		~CTFInitPosInfo(){
			posTransform = null;
		}
	}

	[MessagePackObject(true)]
	public class CTFGameMode:Cmd{
		public int id;
		public int game_mode;
		public int round_time;
		public int count_down;
		public string scene_name;
		public string img_url;
		public int dialogue_id;
		public string question_id;
		public string cooordinates;
		public string reward_property;
		public int question_total_number;
	}

	[MessagePackObject(true)]
	public class CTFPlayerProps:Cmd{
		public string ids;
		public int room_id;

		public CTFPlayerProps(){
		}

		public CTFPlayerProps(string ids, int roomId){
			this.ids = ids;
			this.room_id = roomId;
		}
	}

	[MessagePackObject(true)]
	public class CTFPlayerPropsData:Cmd{
		public int user_id;
		public List<string> item_list;
	}

	public class FlagInfo
	{
		public int mapId;
		public List<string> reset_pos;
		public List<Vector3> resetList;
		/// <summary>
		/// Defaults used when the config entry supplies no value; they are parsed by GetPos in the
		/// same "x, y, z" form.
		/// </summary>
		public string redFlag_source="1034.9, 104.9, -1152.0";
		public string blueFlag_source="1119.5, 105.1, -1151.9";

		private Vector3 GetPos(string pos){
			if(string.IsNullOrEmpty(pos))
				return Vector3.zero;

			string[] posArray=pos.Split(',');
			return new Vector3((float)(Convert.ToDouble (posArray[0])), (float)(Convert.ToDouble (posArray[1])), (float)(Convert.ToDouble (posArray[2])));

		}

		/// <summary>
		/// Rebuilds resetList from reset_pos in the same order, so reset_pos must be non-null when
		/// this runs.
		/// </summary>
		private void SetResetList(){
			resetList = new List<Vector3> ();
			foreach (string pos in reset_pos) {
				resetList.Add (GetPos (pos));
			}
		}

		/// <summary>
		/// The list is built only when resetList is null, so later edits to reset_pos are not seen.
		/// The scan keeps the first strictly closer point, so ties go to the earlier entry. From
		/// the origin with resets (0,0,10) and (0,0,3), the first sets dis to 10 and the second
		/// replaces it with 3. An empty list, or points all 1,000,000 or more away, returns
		/// Vector3.zero.
		/// </summary>
		public Vector3 GetNearestResetPos(Vector3 pos){
			if (resetList == null)
				SetResetList ();
			
			Vector3 tPos = Vector3.zero;
			if (resetList != null && resetList.Count > 0) {
				float dis = 1000000;
				for (int i = 0; i < resetList.Count; i++) {
					if (Vector3.Distance (resetList [i], pos) < dis) {
						tPos = resetList [i];
						dis = Vector3.Distance (resetList [i], pos);
					}
				}
			}
			return tPos;
		}

		public Vector3 GetRedSourcePos(){
			return GetPos (redFlag_source);
		}

		public Vector3 GetBlueSourcePos(){
			return GetPos (blueFlag_source);
		}
	}
	/// <summary>
	/// 加载CTF FLag策划表格
	/// </summary>
	public class CTFMapDataManager{

		//读取表格
		public static List<FlagInfo> ReadCTFFlagInfo()
		{
			// Returns null when the text asset cannot be loaded; otherwise the whole JSON array is
			// parsed into FlagInfo objects.
			TextAsset mapDataText= ResourceManager.Load<TextAsset>("Config/CTFFlagConfig",false);
			if(mapDataText!=null){
				return Json.DeserializeJson<List<FlagInfo>>(mapDataText.text,false,false);
			}
			return null;
		}

		/// <summary>
		/// Each call loads and parses the config again and returns a new FlagInfo, so its resetList
		/// cache lives only as long as the caller keeps that object. The first entry with a
		/// matching mapId wins; a missing config or no match returns null.
		/// </summary>
		public static FlagInfo GetFlagInfo(int mapId){
			var list = ReadCTFFlagInfo();  
			if (list != null) {
				foreach (FlagInfo info in list) {
					if (mapId == info.mapId) {
						return info;
					}	
				}
			}
			return null; 
		}

	}

	[MessagePackObject(true)]
	public class CTFPlayerStatus:Cmd
	{
		public int flag_game_id;   //room id
		public int attacker_id;    //攻击者id
		public int user_id;        //死者id

		public CTFPlayerStatus(){
		}

		/// <summary>
		/// Sets only the room and attacker ids; user_id stays 0 on this path.
		/// </summary>
		public CTFPlayerStatus(int gameID,int attackerId){
			cmd = "WcFlagActivity.playerDeadStatus";
			flag_game_id = gameID;
			attacker_id = attackerId;

			// GameID -1 marks that no game is active, and in that case the message is sent without
			// the SetArea call.
			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}


	}

	[MessagePackObject(true)]
	public class CTFFlagReset:Cmd
	{
		public int flag_game_id;    //房间ID
		public int flag_camp;       //inspector阵营
		public int user_id;         //玩家ID
		public int count;
		public CTFFlagReset(){}
		/// <summary>
		/// The countId argument is stored in count; user_id is left unset.
		/// </summary>
		public CTFFlagReset(int gameId,int flagCamp,int countId)
		{
			cmd = "WcFlagActivity.notifyFlagGameUsers2";
			flag_game_id = gameId;
			flag_camp = flagCamp;
			count = countId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

	}

	[MessagePackObject(true)]
	public class CTFFlagStatus:Cmd
	{
		public int flag_game_id;  //room ID
		public string coordinate;
		public int flag_camp;       //Inspector阵营
		public int status;
		public int user_id;
		public int count;
		public CTFFlagStatus(){}
		/// <summary>
		/// With conmand null, the default getFlag3 command is used, count takes countId and
		/// coordinate stays null. With a command given, coordinate takes pos and countId is
		/// ignored. flag_game_id is set in both cases.
		/// </summary>
		public CTFFlagStatus(int gameId,int countId=0,string conmand=null,string pos=null)
		{
			if (conmand == null) {
				cmd = "WcFlagActivity.getFlag3";
				count = countId;
			} else {
				cmd = conmand;
				coordinate = pos;
			}
			flag_game_id = gameId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

		/// <summary>
		/// Same parsing rules as FlagInfo.GetPos: empty gives Vector3.zero, and fewer than three
		/// parts or non-numeric text throws.
		/// </summary>
		public Vector3 GetFlagPos(){
			if(string.IsNullOrEmpty(coordinate))
				return Vector3.zero;
			
			string[] posArray=coordinate.Split(',');
			return new Vector3((float)(Convert.ToDouble (posArray[0])), (float)(Convert.ToDouble (posArray[1])), (float)(Convert.ToDouble (posArray[2])));
		}
	}


	[MessagePackObject(true)]
	public class CTFRoundTimeOver: Cmd
	{
		public int flag_game_id;  //房间ID
		public int round_num;      //结束条件 回合数
		public bool is_continue;   //是否继续  

		public CTFRoundTimeOver(){}
		/// <summary>
		/// round_num carries the round argument; is_continue is not set here.
		/// </summary>
		public CTFRoundTimeOver(int gameId,int round){
			cmd = "WcFlagActivity.timeOver";
			flag_game_id = gameId;
			round_num = round;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

	}


	[MessagePackObject(true)]
	public class CTFGameOver: Cmd
	{
		public int flag_game_id;    //房间ID
		public int red_win_round;   //红队获胜回合数
		public int blue_win_round;
		public CTFVictoryOrDefeat victoryOrDefeat;
		public CTFGameOver(){}
		/// <summary>
		/// Only the game id and command are set; red_win_round, blue_win_round and victoryOrDefeat
		/// are left at their defaults.
		/// </summary>
		public CTFGameOver(int gameId){
			cmd = "WcFlagActivity.gameOver";
			flag_game_id = gameId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

		~CTFGameOver(){
			victoryOrDefeat = null;
		}
	}

	[MessagePackObject(true)]
	public class CTFVictoryOrDefeat:Cmd
	{
		/// <summary>
		/// User ids arrive as strings in these lists, unlike the int user_id fields elsewhere.
		/// </summary>
		public List<string> victory_team_users;
		public List<string> defeat_team_users;
		public List<string> equal_team_users;
	}

	[MessagePackObject(true)]
	public class CTFRankingData:Cmd{
		public int flag_game_id;
		public List<CTFRanking> ranking;

		~CTFRankingData(){
			if (ranking != null) {
				ranking = null;
			}
		}
	}
	[MessagePackObject(true)]
	public class CTFRanking{
		public int id;
		public int user_id;
		public int camp;
		public int flag_game_id;
		public int flag_num;
		public int ranking;
		public int result;
		public int score;
		public int extra_score;
		public int total_score;
		public int time;
		public int reward;
		public int reward_num;
		public int kills;
		public int deaths;
	}

	[MessagePackObject(true)]
	public class FightingDataInfo:Cmd{
		public List<FightingData> data;
		~FightingDataInfo(){
			if (data != null) {
				data = null;
			}
		}
	}
	[MessagePackObject(true)]
	public class FightingData:Cmd{
		/// <summary>
		/// The statistics are strings here, while CTFPlayerPoints holds the same names as ints.
		/// </summary>
		public string id;
		public int user_id;
		public int camp;
		public string kill;
		public string assists;
		public string death;
		public string take_flag;
		public string take_flag_score;
		public string suffer_injury;
		public string output_damage;
	}

	[MessagePackObject(true)]
	public class CTFUpdateFlag:Cmd
	{
		public int flag_game_id;   //房间ID
		public bool is_continue;   //是否继续游戏
		public int camp;           //更新队伍的积分

		public CTFUpdateFlag(){}
		public CTFUpdateFlag(int gameId){
			cmd = "WcFlagActivity.updateFlag2";
			flag_game_id = gameId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

	}

	[MessagePackObject(true)]
	public class CTFPlayerPoints:Cmd
	{
		public int flag_game_id;
		public int kill;
		public int assists;
		public int death;
		public int take_flag;
		public int take_flag_score;
		public int suffer_injury;
		public int output_damage;
		public bool running;
		/// <summary>
		/// Starts as an empty list; neither the copy constructor nor Clear touches it.
		/// </summary>
		public List<int> myAssistsList = new List<int>(){};

		public CTFPlayerPoints(){
		}

		/// <summary>
		/// Copies the seven counters from points, which must be non-null. It does not copy
		/// myAssistsList, and running comes from isRunning rather than from points.
		/// </summary>
		public CTFPlayerPoints(int gameId, CTFPlayerPoints points, bool isRunning = true)
		{
			cmd = "WcFlagActivity.updateFlagScore2";
			flag_game_id = gameId;
			kill = points.kill;
			assists = points.assists;
			death = points.death;
			take_flag = points.take_flag;
			take_flag_score = points.take_flag_score;
			suffer_injury = points.suffer_injury;
			output_damage = points.output_damage;
			running = isRunning;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

		/// <summary>
		/// Zeroes the seven counters only; flag_game_id, running and myAssistsList keep their
		/// values.
		/// </summary>
		public void Clear(){
			kill = 0;
			assists = 0;
			death = 0;
			take_flag = 0;
			take_flag_score = 0;
			suffer_injury = 0;
			output_damage = 0;
		}
	}

	[MessagePackObject(true)]
	public class CTFAttack:Cmd
	{
		public int room_id;
		public int flag_game_id;
		public int target_id;
		public int item_id;
		public int attacker_id;
		public int dps;
		public int solo_game;
		public int property_type;
		public WeaponType propertyType {
			get{ return (WeaponType)property_type;}
		}
		/// <summary>
		/// Holds the parsed form of value and is filled by GetValue on demand.
		/// </summary>
		private float[] valueFloat;
		public string value = "";
		public int attack_type;
		public DamageData data;
		public int amount;
		public int continuedIdx=-1; //连击出伤害第几个

		/// <summary>
		/// value is parsed once into six slots, following Protype order: Duration, AttackSpace,
		/// then value1 to value4. Comma parts past the sixth are ignored. An
		/// empty value returns 0. Missing slots read as 0.
		/// </summary>
		public float GetValue(Protype type){
			// Parsing runs only while the cache is null or short; once filled, later changes to
			// value are not seen. An empty value leaves the cache null, so every call checks again
			// and returns 0. For example, "2,0.5,10" fills [2, 0.5, 10, 0, 0, 0], and
			// GetValue(value1) returns 10. float.Parse throws on non-numeric parts.
			if (valueFloat == null || valueFloat.Length < 6) {
				if (value != null && value != "") {
					valueFloat = new float[6];
					string[] valueStrs = value.Split (',');
					for (int i = 0; i < valueStrs.Length && i < valueFloat.Length; i++) {
						valueFloat [i] = float.Parse (valueStrs [i]);
					}
					//防止怪物攻击服务器算的攻击间隔2s太慢修改倒地时间
					if (propertyType == WeaponType.Swing)
						valueFloat [0] = 3;
				}
			}
			if (valueFloat == null)
				return 0;
			// Protype has six members, numbered 0 to 5, so each one indexes a slot of the
			// six-element array.
			return valueFloat[(int)type];
		}

		~CTFAttack(){
			data = null;
		}

		public enum Protype{
			Duration,
			AttackSpace,
			value1,
			value2,
			value3,
			value4
		}

		public CTFAttack(){
		}

		/// <summary>
		/// This path uses room_id with SetArea(-10, room_id) unconditionally, ignoring the CTFGame
		/// module check. It wraps the damage values in a new DamageData and defaults continuedIdx
		/// to 0 instead of the field's -1.
		/// </summary>
		public CTFAttack(int attackId,int targetId,int itemId,int roomid,int _attack_type,int _damage,int _attack_buff,int _continuedIdx=0){
			cmd = "WcBattleRoyal.attack";
			attacker_id = attackId;
			target_id = targetId;
			item_id = itemId;
			room_id = roomid;
			continuedIdx = _continuedIdx;
			data = new DamageData ();
			data.attack_type = _attack_type;
			data.damage = _damage;
			data.attack_buff = _attack_buff;
			SetArea (-10, room_id);
		}

		/// <summary>
		/// Flag-game path: solo mode is sent as 1 or 0, data stays null, and continuedIdx keeps its
		/// -1 default.
		/// </summary>
		public CTFAttack(int attackId,int targetId,int itemId,int gameId,bool soloMode){

			cmd = "WcFlagActivity.attack";
			attacker_id = attackId;
			target_id = targetId;
			item_id = itemId;
			flag_game_id = gameId;
			solo_game = soloMode?1:0;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

	}

	/// <summary>
	/// 伤害数据
	/// </summary>
	public class DamageData
	{
		public int attack_type;
		public int damage;
		public int attack_buff;
	}

	[MessagePackObject(true)]
	public class CTFLossHP:Cmd
	{
		public int attacker_id;//攻击者
		public int target_id;//目标
		public int dps;//默认扣1
		public int flag_game_id;

		public CTFLossHP(){}

		/// <summary>
		/// The cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1. No cmd is set in
		/// this constructor.
		/// </summary>
		public CTFLossHP(int _attacker_id,int _target_id,float _dps,int _flag_geam_id){
			attacker_id = _attacker_id;
			target_id = _target_id;
			dps = (int)_dps;
			flag_game_id = _flag_geam_id;
		}
	}

	[MessagePackObject(true)]
	public class CTFBlood:Cmd
	{
		public int flag_game_id;  //房间ID
		public int user_id;       //玩家ID
		public float blood;       //吃道具增加的血量
		public int total_blood;   //当前总血量

		public CTFBlood(){}
		/// <summary>
		/// blood keeps the float as given; total_blood is not set here.
		/// </summary>
		public CTFBlood(int gameId, float hp){
			cmd = "WcFlagActivity.addBlood";
			flag_game_id = gameId;
			blood = hp;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}
	}


	[MessagePackObject(true)]
	public class CTFStart:Cmd
	{
		public int room_id; //房间ID

		public CTFStart(){}
		/// <summary>
		/// The default command is replaced whenever conmand is non-null; the id is sent in room_id
		/// rather than flag_game_id.
		/// </summary>
		public CTFStart(int gameId,string conmand=null){
			cmd = "WcUserInstance.CTFGameStart";
			if(conmand!=null){
				cmd=conmand;
			}
			room_id = gameId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame && CTFGameManager.GameID != -1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

	}

	[MessagePackObject(true)]
	public class CTFUserLeaveGame: Cmd
	{
		public int user_id;
		public int room_id;

		public CTFUserLeaveGame(){}

		/// <summary>
		/// Uses the solo leave command and sends room_id as 0.
		/// </summary>
		public CTFUserLeaveGame(int userId){
			cmd="WcUserInstance.leaveSoloGame";
			user_id = userId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}

		/// <summary>
		/// Uses the general leave command with both the room and user ids.
		/// </summary>
		public CTFUserLeaveGame(int roomId,int userId){
			cmd = "WcUserInstance.leaveGame";
			room_id = roomId;
			user_id = userId;

			if (ZenretecCreate.main != null) {
				var nextModule = ZenretecCreate.main.CurrentModule;
				if (nextModule == ZenretecCreate.Module.CTFGame&&CTFGameManager.GameID!=-1) {
					SetArea (-2, CTFGameManager.GameID);
				}
			}
		}
	}

	[MessagePackObject(true)]
	public class CreateRoomData:Cmd{
		/// <summary>
		/// scene_id, scene_type and target have non-zero defaults that are sent unless overwritten.
		/// </summary>
		public int instance_type;   //副本类型
		public int scene_id=1;     //从表格中获取 配置?
		public int scene_type=1;  //从表格中获取
		public int target=2;      
		public int state;         //副本状态
	}

	[MessagePackObject(true)]
	public class CTFUpdateData:Cmd{
		public int room_id;     //房间ID	
		public int user_id;     //玩家ID
		public int seat;        //座位
		public int faction;     //阵营
		public string user_name; //玩家姓名
		public int update_state;      //updateInfo状态值 0退队 1加入队伍 2准备就绪 3取消准备

	}
	[MessagePackObject(true)]
	public class CTFleaveRoomData :Cmd
	{
		public int user_id;
		public int room_id;
		public CTFleaveRoomData(){}

		/// <summary>
		/// Unlike most commands here, it never calls SetArea, whatever module is active.
		/// </summary>
		public CTFleaveRoomData(int userId,int roomId){
			cmd = "WcUserInstance.leaveRoom";
			user_id = userId;
			room_id = roomId;
		}
	}

	[MessagePackObject(true)]
	public class CTFStartReady:Cmd
	{
		public List<int> user_ids;
		public double start_time;

	}

	[MessagePackObject(true)]
	public class CTFTeadyTimeOut:Cmd{
		public int room_id;
		public List<int> user_ids;
	}

	[MessagePackObject(true)]
	public class CTStartGameData:Cmd{
		public int room_id;
		public int item_id1;
		public int item_id2;
		public int item_id3;

	}

	[MessagePackObject(true)]
	public class CTStartGameCallData :Cmd{
		public int code;
	}

	[MessagePackObject(true)]
	public class GetRankingData:Cmd{
		public int flag_game_id;
	}

	[MessagePackObject(true)]
	public class GetStartGameData:Cmd{
		public int room_id;
	}

	[MessagePackObject(true)]
	public class CTFChatMessage:Cmd{
		public int room_id;
		public string message;
	}
	[MessagePackObject(true)]
	public class CTFChatMessageBack:Cmd{
		public string message;
	}

	[MessagePackObject(true)]
	public class CTFWaitingData:Cmd
	{
		public int room_id;
		public double start_time;
		public string udp_server;
		public int ping_server;
	}
	[MessagePackObject(true)]
	public class CTFUpdateUdpServer:Cmd
	{
		public string selected_server;
		public CTFUpdateUdpServer(){}
		/// <summary>
		/// Sets only the command and server string, with no SetArea call.
		/// </summary>
		public CTFUpdateUdpServer(string server){
			cmd = "WcUserInstance.userUpdateServer";
			selected_server = server;
		}
	}

	/// <summary>
	/// Has no fields of its own, so it carries only what Cmd defines.
	/// </summary>
	[MessagePackObject(true)]
	public class CTFGetSupplyConfig:Cmd
	{
	}
	[MessagePackObject(true)]
	public class CTFSupplyData:Cmd
	{
		public List<CTFSupplyConfig> list;
		~CTFSupplyData(){
			if (list != null) {
				list = null;
			}
		}
	}
	[MessagePackObject(true)]
	public class CTFSupplyConfig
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

	[MessagePackObject(true)]
	public class CTFGetApplyCommand:Cmd
	{
		public List<CTFApplyCommand> list;
		~CTFGetApplyCommand(){
			if (list != null) {
				list = null;
			}
		}
	}
	[MessagePackObject(true)]
	public class CTFApplyCommand
	{
		public int user_id;
		public int faction;
		/// <summary>
		/// Same unchecked cast as the other Faction properties.
		/// </summary>
		public FactionType Faction{
			get { 
				return (FactionType)faction;
			}
		}
	}
}
