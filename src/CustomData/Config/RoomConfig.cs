namespace CustomData.Config
{
    /// <summary>A room's layout: its root path, its main model and its other models, each where it stands.</summary>
    public class RoomConfig
    {
        public string rootPath;
        public SocktProtocol.WcWorldChunk.ModelPos main;
        public SocktProtocol.WcWorldChunk.ModelPos[] models;
    }
}
