/*
 * Declares the DB class with an empty constructor and a static ClearAll whose body has no
 * statements.
 */
using Json = Toolkit.JSON;
using Database;

namespace data {
	// 数据库入口
	public class DB {

		public DB ()
		{
		}
		
		// 清除数据
		public static void ClearAll()
		{
		}
		
	}

}
