/*
 * Decodes the decorations table from dataMap on the first query and builds an ID index from it.
 * Later calls return the cached list or the indexed record, with null for an unknown ID. Clear
 * discards both so the next query decodes the table again.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	/// <summary>
	/// 系统配置
	/// </summary>
	public class DDecos : SystemDataEntity {

		private static Hashtable _map = new Hashtable();
		private static Decos _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static Decos data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("decos");

			_data = Decos.readInstance (new Toolkit.B2Input (bin));

			foreach (Deco iDeco in _data.datas) {
				_map [iDeco.ID] = iDeco;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Deco数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Deco getById (int key)
		{
			data ();

			return (Deco)_map [key];
		}

	}

}
