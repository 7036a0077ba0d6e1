/*
 * Message types for animal (monster) data exchanged with the server. They cover an initial model
 * with a start and end point, a report that a player found an animal and its callback, batched
 * move states, and requests to reset or cancel NPCs. Types marked MessagePackObject(true) are
 * serialized with their field names as keys, so renaming a public field changes the wire format.
 */
using MessagePack;
using System.Collections.Generic;
using UnityEngine;

namespace AnimalMoveProtocol
{
    [MessagePackObject(true)]
    public class AnimalModel //怪物初始模型数据
    {
        public int model_id;
        public string model_name;
        public float[] pos; //位置{X1,Y1,Z1,X2,Y2,Z2} 
        /// <summary>
        /// Builds the start point from pos[0..2], and GetEndPos uses pos[3..5], so pos needs at
        /// least six entries for both calls to succeed.
        /// </summary>
        public Vector3 GetStartPos()
        {
            return new Vector3(pos[0], pos[1], pos[2]);
        }
        public Vector3 GetEndPos()
        {
            return new Vector3(pos[3], pos[4], pos[5]);
        }

    }
    //玩家找到动物 
	[MessagePackObject(true)]
    public class FoundAnimalClass : Cmd
    {
        public int model_id;//怪物的ID
        public int ping;
        public float fps;
        public FoundAnimalClass()
        {
        }
    }
    //回馈动物被找到消息
    public class FoundAnimalCallbackClass : Cmd
    {
        public int model_id; //被找到的动物模型ID
        public int user_id; //找到动物的人
  
        public FoundAnimalCallbackClass()
        {
        }
    }

    //接收动物行走状态
    [MessagePackObject(true)]
    public class AnimalMoveData
    {
        public int model_id;
        public string model_name;
        public List<float[]> pos_list; //当多个怪物需要重置坐标时[[x,y,z],[x,y,z]]
    }

    [MessagePackObject(true)]
    public class AnimalMoveListData : Cmd
    {
        /// <summary>
        /// Null by default, so a message that omits list leaves it null and readers must check
        /// before iterating.
        /// </summary>
        public List<AnimalMoveData> list = null;

        /// <summary>
        /// The finalizer only drops the list reference, and runs only after the object is already
        /// unreachable.
        /// </summary>
        ~AnimalMoveListData()
        {
            if (list != null)
                list = null;
        }
    }
	
	[MessagePackObject(true)]
    public class DealResetNpcClass : Cmd
    {
        public int user_id;
        public List<int> model_id;
    }
	
	[MessagePackObject(true)]
	public class ResetNpcClass : Cmd
    {
        public int x;
        public int y;
        public int z;
        public string model_name;
        public int amount;
    }

    [MessagePackObject(true)]
    public class CancelAnimal : Cmd
    {
        public int model_id;
    }
}
