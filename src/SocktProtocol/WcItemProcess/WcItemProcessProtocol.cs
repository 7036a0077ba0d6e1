using MessagePack;

namespace SocktProtocol.WcItemProcess
{
    /// <summary>The result of an item's use; data is what the item does (a drink's FoodData as JSON).</summary>
    [MessagePackObject(true)]
    public class CODE
    {
        public int code;
        public string data;
    }

    /// <summary>The server's reply to an item's use (WcItemProcess.useItem1).</summary>
    [MessagePackObject(true)]
    public class ReceiveUseItem : Cmd
    {
        public int user_id;
        public string item_id;
        public CODE code;
    }
}
