/*
 * Bit-mask helpers that test, set and clear bits of an int.
 */
namespace SimpleAI
{
	public static class FlagUtils
	{
		/// <summary>
		/// Returns true when any bit of flag is set, not all: with flags 5 and flag 6, 5 &amp; 6 =
		/// 4, so the result is true.
		/// </summary>
		public static bool TestFlag(int flags, int flag)
		{
            return ((flags & flag) == 0) ? false : true;
		}

		public static int SetFlag(int flags, int flag)
		{
            flags = flags | flag;
            return flags;
		}

		public static int ClearFlag(int flags, int flag)
		{
            return flags & ~(flag);
		}
	}
}
