//------------------------------------------------------------------------------
//     This code was auto-generated.
//     Version: 0.0.0
//
//     Changes to this file may cause incorrect behavior and will be lost if
//     the code is regenerated.
//------------------------------------------------------------------------------
using System;
using System.Collections;

namespace data
{
	public class DGods : SystemDataEntity
	{
		/// <summary>
		/// Parsed table, loaded lazily. Null means it has not been read yet or was reset by Clear.
		/// </summary>
		static Database.Gods _data = null;

		public DGods()
		{
		}

		/// <summary>
		/// Maps each God.ID to its record and is filled at the same time as _data. If two records
		/// share an ID, the later one replaces the earlier one.
		/// </summary>
		private static Hashtable _map = new Hashtable();

		/// <summary>
		/// Resets both caches, so the next call reads and parses the "god" data again.
		/// </summary>
		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		/// <summary>
		/// Reads and parses the data only on the first call after startup or Clear, then indexes
		/// each record by ID.
		/// </summary>
		private static Database.Gods data()
		{
			if(_data != null)
			{
				return _data;
			}
			byte[] _bytes = fread("god");
			_data = Database.Gods.readInstance(new Toolkit.B2Input(_bytes));
			foreach(Database.God _item in _data.datas)
			{
				_map[_item.ID] = _item;
			}
			return _data;
		}
		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// data() is called first so that _map is filled. An unknown key returns null, because the
		/// Hashtable indexer returns null for a missing key.
		/// </summary>
		public static Database.God getById(int key)
		{
			data();
			return (Database.God)_map[key];
		}

		public static ArrayList getEveryKinds()
		{
			var list = new ArrayList();
			foreach (Database.God item in getAll())
			{
				if (item.LV == 0)
				{
					list.Add(item);
				}
			}
			return list;
		}

		public static Database.God getByGIdLvl(int gid, int lvl)
		{
			Database.God upUp = null;
			foreach (Database.God item in getAll())
			{
				if (item.LV == lvl && item.GID == gid)
				{
					upUp = item;
					break;
				}
			}
			return upUp;
		}

		/// <summary>
		/// Keeps the record with the highest LV for gid. The running maximum starts at 0 and the
		/// test is a strict &gt;, so an LV 0 record is never returned and on a tie the first record
		/// wins. Example: LVs 0, 1, 3, 2 give the LV 3 record.
		/// </summary>
		public static Database.God getMaxByGId(int gid)
		{
			Database.God upUp = null;
			int i = 0;
			foreach (Database.God item in getAll())
			{
				if (item.LV > i && item.GID == gid)
				{
					upUp = item;
					i = item.LV;
				}
			}
			return upUp;
		}
	}
}
