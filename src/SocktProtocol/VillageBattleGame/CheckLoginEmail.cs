using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	/// <summary>
	/// The two-argument constructor sets only cmd; link and confirmed are read from the reply.
	/// </summary>
	[MessagePackObject(true)]
	public class CheckLoginEmail : Cmd
	{
		public string link;
	    public int confirmed;
        public CheckLoginEmail()
        {
        }
        public CheckLoginEmail(int village_id, int model_id)
	    {
	        cmd = "WcUserEmail.notifyValidateEmail";
	        }
	    }
}
