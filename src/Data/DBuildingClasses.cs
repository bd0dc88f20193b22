/*
 * Loads the building class table from dataMap on first use, indexes it by ID, and offers lookups
 * by name and by the CanBuy flag. getByName and getCanBuyBuildingClass scan getAll, so they also
 * trigger the lazy load. Clear forces the next call to decode the table again.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	public class DBuildingClasses : SystemDataEntity {
		
		/// <summary>
		/// Class names, including "Town Hall" with a space; getByName compares them with exact,
		/// case-sensitive string equality.
		/// </summary>
		public const string Resource = "Resource";
		public const string Army = "Army";
		public const string Defense = "Defense";
		public const string TownHall = "Town Hall";
		public const string Wall = "Wall";
		public const string Worker = "Worker";
		public const string Npc = "Npc";
		
		
		private static Hashtable _map = new Hashtable();
		private static BuildingClasses _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
		}

		private static BuildingClasses data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("building_classes");

			_data = BuildingClasses.readInstance (new Toolkit.B2Input (bin));

			foreach (BuildingClasse iBuildingClasse in _data.datas) {
				_map [iBuildingClasse.ID] = iBuildingClasse;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的BuildingClasse数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static BuildingClasse getById (int key)
		{
			data ();

			return (BuildingClasse)_map [key];
		}
		
		public static BuildingClasse getByName(string name){
			// Linear scan that returns the first class whose Name matches, or null when none does.
			ArrayList l = getAll();
			foreach (BuildingClasse m in l) {
				
				if(m.Name == name){
					return m;
				}
			}
			
			return null;
		}
		
		public static ArrayList getCanBuyBuildingClass()
		{
			// Keeps every class whose CanBuy flag is set, in table order.
			ArrayList list = new ArrayList();
			foreach (BuildingClasse m in getAll()) {
				
				if(m.CanBuy)list.Add(m);
				
			}
			return list;
		}

	}

}
