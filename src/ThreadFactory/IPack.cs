/*
 * Contract with a parameterless Call and a GetName that returns a string.
 */
namespace ThreadFactory
{
	public interface IPack
	{
		 void Call();

		 string GetName();
		
	}
}
