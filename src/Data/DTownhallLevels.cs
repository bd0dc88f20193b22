/*
 * Lazily loads the "townhall_levels" table and indexes it by ID, with the ID used as the level.
 * maxLvl finds the highest ID, and getNumByLvlAndName reads one count field from the row for a
 * given level. Clear resets _data and _map so the next call reparses.
 */
using System.Collections;
using System.Collections.Generic;

namespace data
{
    public class DTownhallLevels:SystemDataEntity
    {
        private static Database.TownhallLevels _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.TownhallLevels data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("townhall_levels");

            _data = Database.TownhallLevels.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.TownhallLevel data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.TownhallLevel getById (int key)
        {
            data ();
            return (Database.TownhallLevel)_map [key];
        }

        //最大的一个key
        public static Database.TownhallLevel maxLvl ()
        {
            // Starts at 1 and only takes rows with a strictly larger ID. IDs 1 to 10 give row 10,
            // while a table whose only row is ID 1 gives null. Ties keep the first.
            int lvl = 1;
            Database.TownhallLevel  tmpData = null;
            foreach (Database.TownhallLevel temp in data().datas) {
                if (temp.ID > lvl) {
                    lvl = temp.ID ;
                    tmpData = temp;
                }
            }

            return tmpData;

        }

		static Dictionary<string,int> ck;

		/// <summary>
		/// Looks up row lvl and returns the field named by name. It returns 0 when the level has no
		/// row or the name matches no case. getNumByLvlAndName(3, "Cannon") returns the Cannon
		/// field of row 3.
		/// </summary>
		public static int getNumByLvlAndName(int lvl, string name)
		{

			int returnNum = 0;
			Database.TownhallLevel tmp = getById (lvl);
			if (tmp != null) {
                // Labels must match exactly, including their mix of underscores and spaces:
                // "Gold_Mine" and "Dark Elixir Pump" match, but "Gold Mine" does not. The DTraps
                // name constants are among the labels. A null name falls to default.
                switch (name)
                {
	                case "AttackCost": returnNum = tmp.AttackCost;
		                break;
	                case "Troop_Housing": returnNum = tmp.TroopHousing;
		                break;
	                case "Elixir_Storage": returnNum = tmp.ElixirStorage;
		                break;
	                case "Gold_Storage": returnNum = tmp.GoldStorage;
		                break;
	                case "Elixir_Pump": returnNum = tmp.ElixirPump;
		                break;
	                case "Gold_Mine": returnNum = tmp.GoldMine;
		                break;
	                case "Barrack": returnNum = tmp.Barrack;
		                break;
	                case "Cannon": returnNum = tmp.Cannon;
		                break;
	                case "Wall": returnNum = tmp.Wall;
		                break;
	                case "Archer_Tower": returnNum = tmp.ArcherTower;
		                break;
	                case "Wizard_Tower": returnNum = tmp.WizardTower;
		                break;
	                case "Air_Defense": returnNum = tmp.AirDefense;
		                break;
	                case "Mortar": returnNum = tmp.Mortar;
		                break;
	                case "Alliance_Castle": returnNum = tmp.AllianceCastle;
		                break;
	                case "Ejector": returnNum = tmp.Ejector;
		                break;
	                case "Superbomb": returnNum = tmp.Superbomb;
		                break;
	                case "Mine": returnNum = tmp.Mine;
		                break;
	                case "Worker_Building": returnNum = tmp.WorkerBuilding;
		                break;
	                case "Laboratory": returnNum = tmp.Laboratory;
		                break;
	                case "Communications_mast": returnNum = tmp.Communicationsmast;
		                break;
                    case "Tesla_Tower": returnNum = tmp.TeslaTower;
		                break;
                    case "Spell_Forge": returnNum = tmp.SpellForge;
		                break;
	                case "Bow": returnNum = tmp.Bow;
		                break;
	                case "Halloweenbomb": returnNum = tmp.Halloweenbomb;
		                break;
	                case "Slowbomb": returnNum = tmp.Slowbomb;
		                break;
	                case "Dark Elixir Pump": returnNum = tmp.DarkElixirPump;
		                break;
                    case "Dark Elixir Storage": returnNum = tmp.DarkElixirStorage;
                        break;
                    case "AirTrap": returnNum = tmp.AirTrap;
		                break;
	                case "MegaAirTrap": returnNum = tmp.MegaAirTrap;
		                break;
                    // Hero altar counts are keyed by "Hero Altar " followed by the hero name, not
                    // by the DHeros constants alone.
                    case "Hero Altar Barbarian King": returnNum = tmp.HeroAltarBarbarianKing;
		                break;
	                case "Hero Altar Archer Queen": returnNum = tmp.HeroAltarArcherQueen;
		                break;
	                // An unknown name leaves returnNum at 0, the same value as a real count of
	                // zero, so callers cannot tell the two apart.
	                default:
		                break;
                }

				
			}
			return returnNum;
		}

    }
}
