/*
 * Decodes the alliance badge table from dataMap on first use and indexes it by ID. getAll and
 * getById trigger that load, and Clear discards both the table and the index, so the next call
 * decodes again. A missing ID returns null because the Hashtable indexer yields null for an absent
 * key.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	public class DAllianceBadges : SystemDataEntity {
	
		private static Hashtable _map = new Hashtable();
		private static AllianceBadges _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static AllianceBadges data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("alliance_badges");

			_data = AllianceBadges.readInstance (new Toolkit.B2Input (bin));

			foreach (AllianceBadge iAllianceBadge in _data.datas) {
				_map [iAllianceBadge.ID] = iAllianceBadge;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的AllianceBadge数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static AllianceBadge getById (int key)
		{
			data ();

			return (AllianceBadge)_map [key];
		}

	}

}
