using MessagePack;

namespace SocktProtocol.WcControlObject
{
    /// <summary>
    /// A user asked to use an object of the world (WcControlObject.useObject): its type ("Stool",
    /// "Swing"), its id, and whether it was free (available 1) or in use (0).
    /// </summary>
    [MessagePackObject(true)]
    public class Available : Cmd
    {
        public string type;
        public int available;
        public int object_id;
        public int user_id;
    }

    /// <summary>The user on an object moved it (WcControlObject.updateObjectPos): data is the object's state.</summary>
    [MessagePackObject(true)]
    public class UpdatePos : Cmd
    {
        public int object_id;
        public int user_id;
        public float[] data;
    }

    /// <summary>A user got off an object (WcControlObject.leaveObject).</summary>
    [MessagePackObject(true)]
    public class LeaveObject : Cmd
    {
        public int object_id;
        public int user_id;
    }
}
