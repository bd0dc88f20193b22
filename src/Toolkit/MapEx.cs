using System;
using System.Collections;

namespace Toolkit
{
	/// <summary>
	/// Typed reads from a Hashtable (for example a decoded JSON object). A missing map or key gives
	/// 0 or null; a number may be stored as double, int or text.
	/// </summary>
	public static class MapEx
	{
		public static int getInt(this Hashtable map, object key)
		{
			object v = map == null ? null : map[key];
			if (v == null) {
				return 0;
			}
			if (v is string) {
				return (int)NumEx.stringToDouble((string)v);
			}
			return Convert.ToInt32(v);
		}

		public static string getString(this Hashtable map, object key)
		{
			object v = map == null ? null : map[key];
			return v == null ? null : v.ToString();
		}
	}
}
