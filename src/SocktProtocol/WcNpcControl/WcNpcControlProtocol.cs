using System.Collections.Generic;
using CustomData.Map;
using IxreDex;
using MessagePack;

namespace SocktProtocol.WcNpcControl
{
    /// <summary>The server created mobile NPCs (WcNpcControl.createNpc1).</summary>
    [MessagePackObject(true)]
    public class AgreeCreateNPC : Cmd
    {
        public List<CreateNPC> create_data;
    }

    /// <summary>One mobile NPC: its id, kind, level, hit points and where it stands (x, y, z).</summary>
    [MessagePackObject(true)]
    public class CreateNPC
    {
        public int id;
        public MobileNPCType type;
        public int level;
        public int hp;
        public float[] pos;
    }

    /// <summary>A mobile NPC walks (WcNpcControl.npcMove1): data is its path, one (x, y, z) per point.</summary>
    [MessagePackObject(true)]
    public class Movement : Cmd
    {
        public int npc_id;
        public List<float[]> data;
    }

    /// <summary>A mobile NPC was killed (WcNpcControl.killedNpc), or its control given up (cancelControl).</summary>
    [MessagePackObject(true)]
    public class KillNpc : Cmd
    {
        public int npc_id;
    }

    /// <summary>A killed NPC will come back (WcNpcControl.haveNpcRevive) in the chunk "x,y,z".</summary>
    [MessagePackObject(true)]
    public class ReviveNPC : Cmd
    {
        public int npc_id;
        public MobileNPCType type;
        public string chunk_pos;
        public int model_id;

        public WorldPos GetChunkPos()
        {
            string[] xyz = chunk_pos.Split(',');
            return new WorldPos(int.Parse(xyz[0]), int.Parse(xyz[1]), int.Parse(xyz[2]));
        }
    }

    /// <summary>An administrator stopped the uploads of an NPC's moves for duration seconds (WcNpcControl.forbidden).</summary>
    [MessagePackObject(true)]
    public class ForbiddenUpload : Cmd
    {
        public int npc_id;
        public float duration;
    }

    /// <summary>This client now controls the NPC (WcNpcControl.haveNpcControl).</summary>
    [MessagePackObject(true)]
    public class ReceiveANpcControlClass : Cmd
    {
        public int npc_id;
        public int model_id;
    }

    [MessagePackObject(true)]
    public class RequestCancelControlClass : Cmd
    {
        public List<int> npc_ids;
    }

    [MessagePackObject(true)]
    public class RequestNPCInfo : Cmd
    {
        public int npc_id;
    }

    [MessagePackObject(true)]
    public class GetNPCInfo : Cmd
    {
        public int npc_id;
        public MobileNPCType type;
        public string chunk_pos;
        public float cx;
        public float cy;
        public float cz;
        public int hp;
    }
}
