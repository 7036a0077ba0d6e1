using MessagePack;
using UnityEngine;

namespace SocktProtocol.WcUserPos
{
    /// <summary>
    /// Joins the 3D world where the user last was: WcUserPos.join1. The reply is a Joined.
    /// </summary>
    [MessagePackObject(true)]
    public class Join : Cmd
    {
        public int user_id;

        public Join() { }

        public Join(int userId)
        {
            this.cmd = "WcUserPos.join1";
            this.user_id = userId;
        }
    }

    /// <summary>
    /// Joins the 3D world straight into a room of the given type and level (a new user starts in
    /// the bedroom, type 15 level 1): WcUserPos.joinRoom. The reply is a Joined.
    /// </summary>
    [MessagePackObject(true)]
    public class JoinRoom : Cmd
    {
        public int user_id;
        public int room_type;
        public int room_level;

        public JoinRoom() { }

        public JoinRoom(int userId, int roomType, int roomLevel)
        {
            this.cmd = "WcUserPos.joinRoom";
            this.user_id = userId;
            this.room_type = roomType;
            this.room_level = roomLevel;
        }
    }

    /// <summary>
    /// Where a user joined: the room (type, id and level; the outdoor world is type 0, id 0) and
    /// the user's position and Euler angles there.
    /// </summary>
    [MessagePackObject(true)]
    public class Joined : Cmd
    {
        public int user_id;
        public int room_type;
        public int room_id;
        public int room_level;
        public float[] user_pos;
        public float[] user_angles;

        public void SetUserPos(Vector3 pos)
        {
            user_pos = new float[] { pos.x, pos.y, pos.z };
        }

        /// <summary>Vector3.zero unless user_pos holds three floats.</summary>
        public Vector3 GetUserPos()
        {
            return ToVector3(user_pos);
        }

        /// <summary>Vector3.zero unless user_angles holds three floats.</summary>
        public Vector3 GetUserAngles()
        {
            return ToVector3(user_angles);
        }

        internal static Vector3 ToVector3(float[] values)
        {
            if (values == null || values.Length < 3)
            {
                return Vector3.zero;
            }
            return new Vector3(values[0], values[1], values[2]);
        }
    }

    /// <summary>
    /// A user's place in the world: position and Euler angles, each three floats.
    /// </summary>
    [MessagePackObject(true)]
    public class MoveData : Cmd
    {
        public int user_id;
        public float[] current_position;
        public float[] rotation;

        public void SetCurrentPosition(Vector3 pos)
        {
            current_position = new float[] { pos.x, pos.y, pos.z };
        }

        public void SetRotation(Vector3 angles)
        {
            rotation = new float[] { angles.x, angles.y, angles.z };
        }

        /// <summary>Vector3.zero unless current_position holds three floats.</summary>
        public Vector3 GetCurrentPosition()
        {
            return Joined.ToVector3(current_position);
        }

        /// <summary>Vector3.zero unless rotation holds three floats.</summary>
        public Vector3 GetRotation()
        {
            return Joined.ToVector3(rotation);
        }
    }

    /// <summary>
    /// Leaves the 3D world: WcUserPos.leave. The server sends the same message, with the id of
    /// the user who left, to the others.
    /// </summary>
    [MessagePackObject(true)]
    public class Leave : Cmd
    {
        public int user_id;

        public Leave() { }

        public Leave(int userId)
        {
            this.cmd = "WcUserPos.leave";
            this.user_id = userId;
        }
    }

    /// <summary>
    /// Asks for the users in a room and where they are: WcUserPos.getCurrentRoomUsersPos. The
    /// reply is a ReceiveUsersInRoom.
    /// </summary>
    [MessagePackObject(true)]
    public class RequestUsersInRoom : Cmd
    {
        public int room_type;
        public int room_id;
        public int room_level;

        public RequestUsersInRoom() { }

        public RequestUsersInRoom(int roomType, int roomId, int roomLevel)
        {
            this.cmd = "WcUserPos.getCurrentRoomUsersPos";
            this.room_type = roomType;
            this.room_id = roomId;
            this.room_level = roomLevel;
        }
    }

    /// <summary>
    /// The users in the room, each with its position; data may be null when the room is empty.
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveUsersInRoom : Cmd
    {
        public MoveData[] data;
    }
    /// <summary>
    /// A user's move (WcUserPos.move1): data is [state, x, y, z, angle x, angle y, angle z]. The
    /// server sends the same message, with the id of the user who moved, to the others.
    /// </summary>
    [MessagePackObject(true)]
    public class Movement : Cmd
    {
        public int user_id;
        public float[] data;

        public Movement() { }

        public Movement(float[] moveData)
        {
            this.cmd = "WcUserPos.move1";
            this.data = moveData;
        }
    }

    /// <summary>A user was put back at a position (WcUserPos.resetUserPos, resetUserToSky).</summary>
    [MessagePackObject(true)]
    public class ResetPos : Cmd
    {
        public int user_id;
        public float[] user_pos;
    }

    /// <summary>A new village was made where the player stood (WcUserPos.forceReload): the places the player may go to instead.</summary>
    [MessagePackObject(true)]
    public class NewVillage : Cmd
    {
        public float[][] reset_pos;

        /// <summary>One of the places, picked at random; Vector3.zero when there is none.</summary>
        public Vector3 RandomResetPosition()
        {
            if (reset_pos == null || reset_pos.Length == 0)
            {
                return Vector3.zero;
            }
            return Joined.ToVector3(reset_pos[Random.Range(0, reset_pos.Length)]);
        }
    }

    /// <summary>The positions of objects that the player asked for (WcUserPos.getPos, getPosForTransfer).</summary>
    [MessagePackObject(true)]
    public class ObjectsPos : Cmd
    {
    }
}
