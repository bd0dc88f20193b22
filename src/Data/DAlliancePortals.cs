/*
 * Reads the "alliance_portal" entry of dataMap the first time a query runs and keeps both the
 * decoded portals and an ID index. getById goes through data() before it reads the index, so it
 * works without a prior getAll. After Clear, the next query rebuilds both the table and the index.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	public class DAlliancePortals : SystemDataEntity {
	
		private static Hashtable _map = new Hashtable();
		private static AlliancePortals _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static AlliancePortals data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("alliance_portal");

			_data = AlliancePortals.readInstance (new Toolkit.B2Input (bin));

			foreach (AlliancePortal iAlliancePortal in _data.datas) {
				_map [iAlliancePortal.ID] = iAlliancePortal;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的AlliancePortal数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static AlliancePortal getById (int key)
		{
			data ();

			return (AlliancePortal)_map [key];
		}

	}

}
