/*
 * Decodes the credits table from dataMap when it is first queried and keeps an ID index beside it.
 * getAll and getById both go through data(), so either one can trigger the load, and an unknown ID
 * yields null. Clear resets the table and the index so that fresh bytes are read on the next call.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	/// <summary>
	/// 系统配置
	/// </summary>
	public class DCredits : SystemDataEntity {

		private static Hashtable _map = new Hashtable();
		private static Credits _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static Credits data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("credits");

			_data = Credits.readInstance (new Toolkit.B2Input (bin));

			foreach (Credit iCredit in _data.datas) {
				_map [iCredit.ID] = iCredit;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Credit数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Credit getById (int key)
		{
			data ();

			return (Credit)_map [key];
		}

	}

}
