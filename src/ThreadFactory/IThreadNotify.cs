/*
 * Single-method contract: implementers supply a parameterless Call with no result.
 */
namespace ThreadFactory
{
	public interface IThreadNotify{

		 void Call();
		
	}
}
