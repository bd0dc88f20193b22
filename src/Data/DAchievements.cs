/*
 * Decodes the achievements table from the raw bytes registered in SystemDataEntity.dataMap the
 * first time it is needed, then indexes each record by ID and by TID. Every lookup calls data()
 * first, so the first query pays for decoding and later queries share the cached set. Clear drops
 * the set and both indexes, and the next query decodes the table again. The list queries filter
 * the full record list by Action type, by action data, or by the IDs chained through NextID.
 */
using System;
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;

namespace data {
	public class DAchievements : SystemDataEntity {
		
		/// <summary>
		/// Action type codes matched against Achievement.Action in getLstByTypeId and
		/// getLstByTpidAndaData.
		/// </summary>
		public const int NTraningArmy = 1;
		public const int NBuyTrap = 2;
		public const int NDonateArmy = 3;
		public const int NPoint = 4;
		public const int NAttackNPC = 5;
		public const int NUpgradeBuild = 6;
		public const int NBuyBuild = 7;
		public const int NJoinAC = 8;
		public const int NStorageResource = 9;
		public const int NAttackPlayer = 10;
		
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapTID = new Hashtable();
		private static Achievements _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
			_mapTID.Clear();
		}

		private static Achievements data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("achievements");

			_data = Achievements.readInstance (new Toolkit.B2Input (bin));

			// A later record with the same ID or TID overwrites the earlier one in its index,
			// while datas still holds both records.
			foreach (Achievement iAchievement in _data.datas) {
				_map [iAchievement.ID] = iAchievement;
				_mapTID [iAchievement.TID] = iAchievement;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Achievement数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Achievement getById (int key)
		{
			data ();

			return (Achievement)_map [key];
		}

		/// <summary>
		/// 根据TID键查询数据
		/// </summary>
		public static Achievement getByTID (string key)
		{
			data ();

			return (Achievement)_mapTID [key];
		}
		
		public static ArrayList getLstByTypeId(int typeId)
		{
			ArrayList list = new ArrayList();
			
			foreach (Achievement iAchievement in data().datas) {
				
				if(iAchievement.Action == typeId){
					list.Add(iAchievement);
				}
			}
			
			return list;
		}

		public static ArrayList getLstByTpidAndaData(int typeId,string actionData)
		{
			ArrayList list = new ArrayList();
			
			foreach (Achievement iAchievement in data().datas) {
				
				// Both the type and the action data must match; Equals is called on the record's
				// ActionData, so a record whose ActionData is null cannot be matched this way.
				if(iAchievement.Action == typeId && iAchievement.ActionData.Equals(actionData)){
					list.Add(iAchievement);
				}
			}
			
			return list;
		}

		public static ArrayList getLstByIds(int [] ids)
		{
			ArrayList list = new ArrayList();
			
			if(ids == null || ids.Length == 0)return list;
			
			for (int i = 0; i < ids.Length; i++) {
				int m = ids[i];
				
				// Each ID's record is appended to the shared list in input order; unknown IDs add
				// nothing, so the result can be shorter than ids.
				getLstByIds(list, m);
			}
			
			return list;
		}
		
		public static ArrayList getLstByIds(ArrayList r2, int key, bool isNext = false)
		{	
			// With isNext false the record for key itself is added; with isNext true the records
			// named in its comma-separated NextID are added instead, e.g. NextID "12,13" appends
			// records 12 and 13 when they exist.
			if(r2 == null)
			{
				r2 = new ArrayList();
			}

			Achievement vd = getById (key);
			if (vd == null) {
				return r2;
			}
			
			if(isNext){
				// A non-numeric entry ends the loop and its exception is swallowed; records
				// appended before that entry stay in r2.
				try {
					string[] lists = vd.NextID.Split(new char[]{','});
					
					foreach (string li in lists) {

						int id = int.Parse(li);
						Achievement n = getById(id);
						if(n != null){
							r2.Add(n);
						}
					}
					
				}catch{
				}
 				
			}else{
				r2.Add(vd);
			}
			
			return r2;
		}
		
		
	}

}
