/*
 * Wraps one int in a class so several holders share it.
 */
namespace Toolkit
{
	public class Ref
	{
		public int val;
	}
}
