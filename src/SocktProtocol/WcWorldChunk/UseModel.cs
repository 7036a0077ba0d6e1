namespace SocktProtocol.WcWorldChunk
{
    /// <summary>
    /// The reply to PhpManager.CheckUserUseModel: error 200 when the model is the user's.
    /// </summary>
    public class UseModel
    {
        public int error;
    }
}
