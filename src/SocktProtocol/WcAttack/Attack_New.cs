/*
 * Combat messages packed into int arrays. Attack builds a five-slot array from the attacker and
 * the target. Hurt reads the same slots back plus a result value, and DebuffHurt reads two more
 * slots after that, so the slot order has to match on both ends. UseSkill sends named fields
 * instead, and always sends its targets as an array.
 */
using MessagePack;


namespace SocktProtocol.WcAttack
{
	[MessagePackObject(true)]
	public class Attack : Cmd
	{

		public int[] attack;

		public Attack ()
		{

		}

		/// <summary>
		/// 攻击消息请求
		/// </summary>
		/// <param name="itemID">使用的道具 0 表示普通攻击</param>
		/// <param name="targetType">目标类型</param>
		/// <param name="targetID">目标ID</param>
		/// <param name="type">攻击者类型</param>
		/// <param name="id">攻击者ID</param>
		public Attack(int itemID, NormeRa.RoleType targetType, int targetID, NormeRa.RoleType type,int id) : base ("WcAttack.attack")
		{
			// Slot order: 0 attacker type, 1 attacker id, 2 item id, 3 target type, 4 target id.
			// For example, a plain attack (item 0) on target 7 gives slot 2 = 0 and slot 4 = 7.
			attack = new int[5];
			attack [2] = itemID;
			attack [3] = (int)targetType;
			attack [4] = targetID;
			attack [0] = (int)type;
			attack [1] = id;
		}
	}

	/// <summary>
	/// 攻击返回信息
	/// 其中 攻击结果 &lt; 0 表示伤害  = 0 表示闪避 &gt; 0 表示 hp回复
	/// </summary>
	[MessagePackObject(true)]
	public class Hurt : Cmd
	{
		/// <summary>
		/// Uses the same slot order as Attack, with slot 5 holding the result value. Each getter
		/// indexes the array directly, so a null array, or one shorter than the slot being read,
		/// throws.
		/// </summary>
		public int[] attack;

		public int GetHurtValue()
		{
			return attack [5];
		}

		public NormeRa.RoleType GetAttackerType()
		{
			return (NormeRa.RoleType)attack [0];
		}

		public int GetAttackerID()
		{
			return attack [1];
		}

		public NormeRa.RoleType GetTargetType()
		{
			return (NormeRa.RoleType)attack [3];
		}

		public int GetTargetID()
		{
			return attack [4];
		}

		public int GetItemID()
		{
			return attack [2];
		}
	}

	[MessagePackObject(true)]
	public class DebuffHurt : Hurt
	{
		public NormeRa.DebuffType GetDebuffType()
		{
			// Slots 6 and 7 hold the debuff type and duration, so a reply needs at least eight
			// entries for both getters to work.
			return  (NormeRa.DebuffType)attack [6];
		}

		/// <summary>
		/// debuff的持续时间（单位：回合）
		/// </summary>
		public int GetDebuffDuration()
		{
			return  attack [7];
		}
	}


	[MessagePackObject(true)]
	public class UseSkill : Cmd
	{
		/// <summary>
		/// 释放技能的角色类型
		/// </summary>
		public NormeRa.RoleType attacker_type;
		/// <summary>
		/// 释放技能的角色Id
		/// </summary>
		public int attacker_id;
		/// <summary>
		/// 技能ID
		/// </summary>
		public NormeRa.SkillType skill_type;
		/// <summary>
		/// 目标的类型
		/// </summary>
		public NormeRa.RoleType target_type;
		/// <summary>
		/// 目标怪物的Id
		/// </summary>
		public int[] target_ids;

		public UseSkill ()
		{

		}

		public UseSkill(NormeRa.RoleType aType, int aID, NormeRa.SkillType sType, NormeRa.RoleType tType, int tID) : base ("WcAttack.useSkill")
		{
			attacker_type = aType;
			attacker_id = aID;
			skill_type = sType;
			target_type = tType;
			// A single target is wrapped in a one-element array, so both constructors send
			// target_ids in the same shape.
			target_ids = new int[1]{tID};
		}

		public UseSkill(NormeRa.RoleType aType, int aID, NormeRa.SkillType sType, NormeRa.RoleType tType, int[] list) : base ("WcAttack.useSkill")
		{
			attacker_type = aType;
			attacker_id = aID;
			skill_type = sType;
			target_type = tType;
			target_ids = list;
		}
	}
}
