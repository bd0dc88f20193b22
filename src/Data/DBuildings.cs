/*
 * Decodes the buildings table from dataMap once and serves records by ID, by group ID (GID), by
 * name, by class and by level. Each row is one building kind at one level, so next-level and
 * max-level queries scan the rows that share a GID. Two lazily filled caches keyed by "gid-lvl"
 * and "name-lvl" speed up repeated exact lookups, and Clear empties them together with the table.
 * buildingFeatures decides which action menu entries a placed building, obstacle, decoration or
 * trap shows, based on the global mode, the object's cooldown and the building ID.
 */
using System.Collections;
using Toolkit;
using Json = Toolkit.JSON;
using Database;
namespace data {
	/// <summary>
	/// 建筑物属性
	/// </summary>
	public class DBuildings : SystemDataEntity {
		/// <summary>
		/// Name values used for Building.Name lookups such as getByName and getByNameLvl.
		/// </summary>
		public const string TroopHousing = "Troop_Housing";
		public const string TownHall = "Town_Hall";
		public const string ElixirPump = "Elixir_Pump";
		public const string ElixirStorage = "Elixir_Storage";
		public const string GoldMine = "Gold_Mine";
		public const string GoldStorage = "Gold_Storage";
		public const string Barrack = "Barrack";
		public const string Laboratory = "Laboratory";
		public const string Cannon = "Cannon";
		public const string ArcherTower = "Archer_Tower";
		public const string Wall = "Wall";
		public const string WizardTower = "Wizard_Tower";
		public const string AirDefense = "Air_Defense";
		public const string Mortar = "Mortar";
		public const string AllianceCastle = "Alliance_Castle";
		public const string WorkerBuilding = "Worker_Building";
		public const string CommunicationsMast = "Communications_mast";
		public const string GoblinMainBuilding = "Goblin_main_building";
		public const string GoblinHut = "Goblin_hut";
		public const string TeslaTower = "Tesla_Tower";
		public const string SpellForge = "Spell_Forge";
		public const string Bow = "Bow";
		
		/// <summary>
		/// These four names contain spaces rather than underscores, so they must be passed exactly
		/// as written.
		/// </summary>
		public const string HeroAltarBarbarianKing = "Hero Altar Barbarian King";
		public const string DarkElixirPump = "Dark Elixir Pump";
		public const string DarkElixirStorage = "Dark Elixir Storage";
		public const string HeroAltarArcherQueen = "Hero Altar Archer Queen";
		
		// buildingId
		public const int NTroopHousing = 1;
		public const int NTownHall = 2;
		public const int NElixirPump = 3;
		public const int NElixirStorage = 4;
		public const int NGoldMine = 5;
		public const int NGoldStorage = 6;
		public const int NBarrack = 7;
		public const int NLaboratory = 8;
		public const int NCannon = 9;
		public const int NArcherTower = 10;
		public const int NWall = 11;
		public const int NWizardTower = 12;
		public const int NAirDefense = 13;
		public const int NMortar = 14;
		public const int NAllianceCastle = 15;
		public const int NWorkerBuilding = 16;
		public const int NCommunicationsMast = 17;
		public const int NGoblinMainBuilding = 18;
		public const int NGoblinHut = 19;
		public const int NTeslaTower = 20;
		public const int NSpellForge = 21;
		public const int NBow = 22;
		
		/// <summary>
		/// Building IDs compared against StBuilding.buildingId in buildingFeatures.
		/// </summary>
		public const int NHeroAltarBarbarianKing = 23;
		public const int NDarkElixirPump = 24;
		public const int NDarkElixirStorage = 25;
		public const int NHeroAltarArcherQueen = 26;
		
		// 建筑物features
		public const int FEATURE_INFO = 0;               // Information
		public const int FEATURE_CANCEL = 1;              // cancelUpgrading | cancelRemoving
		public const int FEATURE_UPGRADE = 2;             // upgradeBuilding
		public const int FEATURE_BOOST = 3;               // boostDuration
		public const int FEATURE_TRAIN_TROOPS = 4;        // trainTroops
		public const int FEATURE_RESEARCH = 5;            // startResearch
		public const int FEATURE_COLLECT = 6;             // collectResources
		public const int FEATURE_SELL = 7;                // sellBuilding
		public const int FEATURE_FINISH_NOW = 8;          // finishNow
		public const int FEATURE_REQUEST_TROOPS = 9;      // requestTroops
		public const int FEATURE_CLAW = 10;                // claw
		public const int FEATURE_REMOVE = 11;              // startRemoving
		public const int FEATURE_WALLSELECT = 12;         // startSelecting [WallTool]
		public const int FEATURE_WALLROTATE = 13;         // startRotating [WallTool]
		
		public const int FEATURE_CLANMAIN = 14;			// 区域主城的Features
		public const int FEATURE_TOWNHALL_HERO = 15;     // 大本营的英雄菜单Feature
		public const int FEATURE_CLAN_REQUEST = 16;		// 军团请求的Features
		
		/// <summary>
		/// ID index filled at load, plus caches filled only when getByGidLvl or getByNameLvl find a
		/// match; lookups that find nothing are not cached and scan again on every call.
		/// </summary>
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapGIDLvl = new Hashtable();
		private static Hashtable _mapNameLvl = new Hashtable();
		
		private static Database.Buildings _data;
		
		public static void Clear ()
		{
			_data = null;
			_map.Clear();
			_mapGIDLvl.Clear();
			_mapNameLvl.Clear();
		}

		private static Buildings data ()
		{
			if (_data != null) {
				return _data;
			}

			byte[] bin = fread ("buildings");

			_data = Buildings.readInstance (new Toolkit.B2Input (bin));

			// Only the ID index is built here; the level caches fill up later as lookups succeed.
			foreach (Building iBuilding in _data.datas) {
				_map [iBuilding.ID] = iBuilding;
			}

			return _data;
		}

		/// <summary>
		/// 返回所有的Building数据集合
		/// </summary>
		public static ArrayList getAll ()
		{
			return data ().datas;
		}

		/// <summary>
		/// 根据ID键查询数据
		/// </summary>
		public static Building getById (int key)
		{
			data ();

			return (Building)_map [key];
		}
		
		public static ArrayList getByGid (int gid)
		{
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Building iBuilding in list) {
				if (iBuilding.GID == gid) {
					datas.Add (iBuilding);
				}
			}

			return datas;
		}
		
		public static Building getByGidLvl (int gid, int lvl)
		{
			
			// Cache key joins group and level, e.g. gid 5 and lvl 3 give "5-3".
			string key = gid + "-" + lvl;
			
			if(_mapGIDLvl.ContainsKey(key)){
				return (Building) _mapGIDLvl[key];
			}
			
			ArrayList list = getByGid (gid);

			foreach (Building iBuilding in list) {
				if (iBuilding.Lvl == lvl) {
					
					_mapGIDLvl[key] =  iBuilding;
					
					return iBuilding;
				}
			}

			return null;
		}
		
		public static Building nextLvl (Database.Building v)
		{
			if (v == null) {
				return null;
			}
			return nextLvl(v.GID, v.Lvl);
		}

		/// <summary>
		/// 下一级的数据
		/// </summary>
		public static Building nextLvl (int gid, int lvl)
		{
			// A gid of zero or below returns null without loading the table.
			if (gid <= 0) {
				return null;
			}

			ArrayList list = getByGid (gid);
			// Returns the first row in table order whose level is above lvl, e.g. rows at levels
			// 1, 2 and 3 with lvl 1 give the level-2 row; at the top level the result is null.
			foreach (Building iBuilding in list) {
				if (iBuilding.Lvl > lvl) {
					return iBuilding;
				}
			}
			return null;
		}

		public static Building maxLvl (int gid)
		{
			if (gid <= 0) {
				return null;
			}

			ArrayList list = getByGid (gid);
			Building result = null;
			// Keeps a running maximum that starts at 1; a row replaces the current result only
			// when its level is strictly higher, so on ties the first row is kept.
			int lvl = 1;
			foreach (Building iBuilding in list) {
				if (iBuilding.Lvl > lvl) {
					result = iBuilding;
					lvl =iBuilding.Lvl;
				}
			}
			return result;
		}
		
		public static ArrayList getByName(string name){
			
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Building iBuilding in list) {
				if (iBuilding.Name == name) {
					datas.Add (iBuilding);
				}
			}

			return datas;
		}
		
		public static Building getByNameLvl(string name, int lvl){
			
			// Name-based cache key, e.g. "Cannon" at level 2 gives "Cannon-2".
			string key = name + "-" + lvl;
			
			if(_mapNameLvl.ContainsKey(key)){
				return (Building) _mapNameLvl[key];
			}
			
			ArrayList list = getByName (name);

			foreach (Building iBuilding in list) {
				if (iBuilding.Lvl == lvl) {
					
					_mapNameLvl[key] =  iBuilding;
					
					return iBuilding;
				}
			}

			return null;
			
			
		}

		public static ArrayList getByBuildingClass(string buildingClass, int lvl)
		{
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Building iBuilding in list) {
				// The class must match exactly and the level must match, so the result holds every
				// building of that class at that single level.
				if (iBuilding.BuildingClass == buildingClass && iBuilding.Lvl == lvl) {
					datas.Add (iBuilding);
				}
			}

			return datas;
		}

		/// <summary>
		/// 只返回类型的集合：查询1级的集合即可
		/// </summary>
		public static ArrayList getKindList ()
		{
			ArrayList datas = new ArrayList ();
			ArrayList list = getAll ();
			foreach (Building iBuilding in list) {
				// Level-1 rows serve as one representative entry for each building kind.
				if (iBuilding.Lvl == 1) {
					datas.Add (iBuilding);
				}
			}

			return datas;
		}
		
		public static ArrayList buildingFeatures(StBuilding b, StUser user)
		{
			// Features are appended in a fixed order, and callers see them in that order.
			ArrayList _features = new ArrayList ();
			
			// Reserved lots get no Info entry.
			if(!b.isReservation)
			_features.Add (FEATURE_INFO);

			// 如果是在攻击或者防守的状态下，则直接返回
			if (GLVar.currMode != GLVar.Mode.normal) {
				return _features;
			}
			
			
			// A reserved lot in normal mode offers only Cancel; it skips every level- and
			// cooldown-based entry below.
			if(b.isReservation)
			{
				//预留地，只能取消
				_features.Add (FEATURE_CANCEL);
				return _features;
			}

			// A positive cooldown offers Cancel and Finish Now and suppresses Upgrade, Boost,
			// Collect, Train, Research and the castle entries.
			if (b.cooldown > 0) {
				_features.Add (FEATURE_CANCEL);
				_features.Add (FEATURE_FINISH_NOW);
			} else {

				Database.Building nextLvl = DBuildings.nextLvl (b.buildingId, b.lvl);
				if (nextLvl != null) {
					// 16 is NWorkerBuilding, so worker buildings never offer Upgrade even when a
					// higher level exists.
					if(b.buildingId != 16)
						_features.Add (FEATURE_UPGRADE);
				}

				if (b.buildingId == NGoldMine || b.buildingId == NElixirPump) {
					// Boost appears only when the current level's record has a positive BoostCost;
					// Collect is always offered for mines and pumps.
					if (b.building ().BoostCost > 0) {
						_features.Add (FEATURE_BOOST);
					}

					_features.Add (FEATURE_COLLECT);
				}

				if (b.buildingId == NBarrack || b.buildingId == NSpellForge) {
					if (b.building ().BoostCost > 0) {
						_features.Add (FEATURE_BOOST);
					}

					_features.Add (FEATURE_TRAIN_TROOPS);
				}
				
				if (b.buildingId == NAllianceCastle) {
					_features.Add (FEATURE_REQUEST_TROOPS);
					_features.Add (FEATURE_CLAW);
				}
				
				if(b.buildingId == NLaboratory){
					_features.Add(FEATURE_RESEARCH);
				}

			}
			
			// Placed outside the cooldown branch, so the town hall keeps its hero entry even
			// during a cooldown.
			if(b.buildingId == NTownHall)
			{
				_features.Add(FEATURE_TOWNHALL_HERO);
			}

			return _features;


		}
		
		public static ArrayList buildingFeatures (StObstacle b,StUser user)
		{
			ArrayList _features = new ArrayList ();

			// 如果是在攻击或者防守的状态下，则直接返回
			if (GLVar.currMode != GLVar.Mode.normal) {
				return _features;
			}
			
			// A null obstacle yields an empty list; otherwise the obstacle offers Cancel while its
			// cooldown runs and Remove after it ends.
			if(b != null ){
				if (b.cooldown > 0) {
					_features.Add (FEATURE_CANCEL);
				}else{
					_features.Add(FEATURE_REMOVE);
				}
				
			}
			return _features;
		}

		public static ArrayList buildingFeatures (StDeco b,StUser user)
		{
			ArrayList _features = new ArrayList ();
			
			if (GLVar.currMode != GLVar.Mode.normal) {
				return _features;
			}
			
			// Decorations offer only Sell, and only in normal mode.
			_features.Add(FEATURE_SELL);
			return _features;
		}
		
		public static ArrayList buildingFeatures (StTrap b,StUser user)
		{
			ArrayList _features = new ArrayList ();
			
			if (GLVar.currMode != GLVar.Mode.normal) {
				return _features;
			}
			// Traps, like decorations, offer only Sell in normal mode.
			_features.Add(FEATURE_SELL);
			return _features;
		}
		
	}

}
