/*
 * Decodes the character table from dataMap once and indexes it by ID and TID. Each row is one
 * troop kind at one level, grouped by GID, and lookups by group, name and level scan those rows.
 * Successful group-level and name-level lookups are cached under "gid-lvl" and "name-lvl" keys.
 * Barrack-level filters decide what can or cannot be trained, and the kind queries count only
 * level-1 rows. Clear empties the table and all four maps.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	/// <summary>
	/// 系统配置
	/// </summary>
	public class DCharacters : SystemDataEntity {
		
		public const string Barbarian = "Barbarian";
		public const string Archer = "Archer";
		public const string Goblin = "Goblin";
		public const string Giant = "Giant";
		public const string WallBreaker = "WallBreaker";
		public const string Balloon = "Balloon";
		public const string Wizard = "Wizard";
		public const string Healer = "Healer";
		public const string Dragon = "Dragon";
		public const string PEKKA = "PEKKA";
		
		
		/// <summary>
		/// Character IDs that parallel the name constants above.
		/// </summary>
		public const int NBarbarian = 1;
		public const int NArcher = 2;
		public const int NGoblin = 3;
		public const int NGiant = 4;
		public const int NWallBreaker = 5;
		public const int NBalloon = 6;
		public const int NWizard = 7;
		public const int NHealer = 8;
		public const int NDragon = 9;
		public const int NPEKKA = 10;
		
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapTid = new Hashtable();
		private static Hashtable _mapGIDLvl = new Hashtable();
		private static Hashtable _mapNameLvl = new Hashtable();
		private static Characters _data;

		public static void Clear ()
		{
			_data = null;
			_map.Clear();
			
			_mapTid.Clear();
			_mapGIDLvl.Clear();
			_mapNameLvl.Clear();
		}

		private static Characters data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("characters");

			_data = Characters.readInstance (new Toolkit.B2Input (bin));

			// Duplicate IDs or TIDs keep the last record in their index, while datas still lists
			// every row.
			foreach (Character iCharacter in _data.datas) {
				_map [iCharacter.ID] = iCharacter;
				_mapTid[iCharacter.TID] = iCharacter;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Character数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Character getById (int key)
		{
			data ();

			return (Character)_map [key];
		}
		
		/// <summary>
		/// 根据TID键查询数据
		/// </summary>
		public static Character getByTid (string key)
		{
			data ();

			return (Character)_mapTid [key];
		}
		
		public static ArrayList getByGid (int gid)
		{
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Character iCharacter in list) {
				if (iCharacter.GID == gid) {
					datas.Add (iCharacter);
				}
			}

			return datas;
		}

		public static Character getByGidAndLvl (int gid, int lvl)
		{
			// Key example: gid 4 and lvl 2 give "4-2"; only hits are cached, so a miss rescans the
			// group on every call.
			string key = gid + "-" + lvl;
			
			if(_mapGIDLvl.ContainsKey(key)){
				return (Character) _mapGIDLvl[key];
			}
			
			
			ArrayList list = getByGid (gid);

			foreach (Character iCharacter in list) {
				if (iCharacter.Lvl == lvl) {
					_mapGIDLvl[key] =  iCharacter;
					return iCharacter;
				}
			}

			return null;
		}
		
		public static ArrayList getByName(string name){
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Character iCharacter in list) {
				if (iCharacter.Name == name) {
					datas.Add (iCharacter);
				}
			}

			return datas;
		}
		
		public static Character getByNameAndLvl (string name, int lvl)
		{
			string key = name + "-" + lvl;
			
			if(_mapNameLvl.ContainsKey(key)){
				return (Character) _mapNameLvl[key];
			}
			
			ArrayList list = getByName (name);

			foreach (Character iCharacter in list) {
				if (iCharacter.Lvl == lvl) {
					
					_mapNameLvl[key] =  iCharacter;
					
					return iCharacter;
				}
			}

			return null;
		}
		
		public static ArrayList getCanNotTrainByBarrackLvl(int lvl)
		{
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Character iCharacter in list) {
				// Only level-1 rows are returned, so each kind whose unlock BarrackLevel exceeds
				// lvl appears through its base row, e.g. lvl 3 lists every base row with
				// BarrackLevel 4 or higher.
				if (iCharacter.BarrackLevel > lvl && iCharacter.Lvl == 1) {
					datas.Add (iCharacter);
				}
			}

			return datas;
		}
		
		public static ArrayList getCanTrainByBarrackLvl(int lvl)
		{
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Character iCharacter in list) {
				// Unlike the locked list, this one keeps rows of every level whose BarrackLevel is
				// at most lvl.
				if (iCharacter.BarrackLevel <= lvl) {
					datas.Add (iCharacter);
				}
			}

			return datas;
		}

		public static Character getMaxByGid (int gid)
		{
			Character max = null;
			ArrayList list = getByGid (gid);
			// Starts at 0, so any row at level 1 or above can win; the highest level is returned,
			// the first row on ties, and null for an unknown gid.
			int lvl = 0;
			foreach(Character model in list){
				if(model.Lvl > lvl){
					lvl = model.Lvl;max = model;
				}
			}
			
			return max;
		}

		public static int getKindNum ()
		{
			int i = 1;
			i = getKindLsts().Count;
			// An empty kind list still reports 1.
			i = (i > 0) ? i : 1;
			return i;
		}

		public static ArrayList getKindLsts()
		{
			ArrayList list = new ArrayList();

			foreach (Character iCharacter in getAll()) {
				// Level-1 rows represent one entry per character kind.
				if(iCharacter.Lvl == 1)
					list.Add(iCharacter);
			}

			return list;
		}
	}

}
