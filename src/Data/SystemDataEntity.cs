/*
 * Shared raw-table store: dataMap holds byte arrays under table names, and it must be filled
 * before any lazy data() loader runs, because fread returns null for an unregistered name.
 */
using System.Collections;

namespace data {
	// 系统数据表
	public class SystemDataEntity {

		public SystemDataEntity ()
		{
		}

		public static Hashtable dataMap = new Hashtable();
		
		public static byte[] fread(string str)
		{
			return (byte[])dataMap[str];
		}
		
	}
	
}
