using System;

namespace Toolkit
{
	public class DateEx
	{
		/// <summary>
		/// Milliseconds since 1970-01-01 UTC, as Java's Date.getTime.
		/// </summary>
		public static long toJavaDate(DateTime t)
		{
			return (long)(t.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		}

		public static long newDateLong()
		{
			return newDateLong(true);
		}

		/// <summary>
		/// Now in Java milliseconds; with server true, moved by the server clock's offset
		/// (GLVar._sysTime, taken from the last login reply).
		/// </summary>
		public static long newDateLong(bool server)
		{
			return toJavaDate(DateTime.Now) + (server ? GLVar._sysTime : 0);
		}

		public static string format(string pattern)
		{
			return DateTime.Now.ToString(pattern);
		}
	}
}
