/*
 * Lazily loads the "spells" table and indexes it by ID. The other queries scan the rows, grouping
 * by GID and comparing Lvl, Name or SpellForgeLevel; getByGidAndLvl and getMaxByGid build on
 * getByGid. Clear drops the cached data so the next call reparses.
 */
using System;
using System.Collections;

namespace data
{
    public class DSpells:SystemDataEntity
    {
        public const String LighningStorm = "LighningStorm";
        public const String HealingWave = "HealingWave";
        public const String Haste = "Haste";
        public const String Jump = "Jump";
        public const String xmas = "xmas";
        
        private static Database.Spells _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Spells data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("spells");

            _data = Database.Spells.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Spell data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Spell getById (int key)
        {
            data ();
            return (Database.Spell)_map [key];
        }


		/// <summary>
		/// Narrows to group gid via getByGid, then returns the first row whose Lvl equals lvl, or
		/// null.
		/// </summary>
		public static Database.Spell getByGidAndLvl(int  gid ,int lvl)
		{
			ArrayList tmpList = getByGid (gid);

			foreach (Database.Spell temp in tmpList) {
				if (temp.Lvl == lvl) {
					return temp;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps the highest Lvl in group gid. Ties keep the first, levels of 0 or less are never
		/// taken, and an empty group gives null. Levels 1, 2, 3 give level 3.
		/// </summary>
		public static Database.Spell getMaxByGid(int gid){
			ArrayList tmpList = getByGid (gid);
			
			int  maxLvl = 0;
			Database.Spell maxData = null;
			
			foreach (Database.Spell temp in tmpList) {
				if (temp.Lvl > maxLvl) {
					maxLvl = temp.Lvl;
					maxData = temp;
				}
			}
			
			return maxData;
		}

		/// <summary>
		/// Returns a new list of all rows with GID gid, in table order. It is empty when none
		/// match.
		/// </summary>
		public static ArrayList getByGid(int gid){
			
			ArrayList getList = new ArrayList ();

			
			foreach (Database.Spell temp in data().datas) {
				if (temp.GID == gid) {
					getList.Add(temp);
				}
			}
			
			return getList;
		}


        /// <summary>
        /// Returns every row whose Name matches, not only the first.
        /// </summary>
        public static ArrayList getByName(string name)
        {
          ArrayList getList = new ArrayList();

            foreach (Database.Spell temp in data().datas)
            {
                if (temp.Name == name)
                {
                    getList.Add(temp);
                }
            }

            return getList;
        }

        /// <summary>
        /// Collects rows whose SpellForgeLevel is at most lvl and that are not flagged
        /// DisableProduction. With lvl 3, a row needing forge level 3 is included and one needing 4
        /// is not.
        /// </summary>
        public static ArrayList getLstByMakeLvl (int lvl){     
            
            ArrayList returnList = new ArrayList();

            foreach (Database.Spell temp in data().datas)
            {
                if (temp.SpellForgeLevel <= lvl)
                {
                    if (temp.DisableProduction != true)
                    {
                        returnList.Add(temp);
                    }
                }
            }         
          
            return returnList;
        }

        /// <summary>
        /// Collects producible rows with Lvl 1 whose SpellForgeLevel is above lvl, the opposite
        /// side of getLstByMakeLvl's cut. With lvl 2, a level-1 spell needing forge level 3 is
        /// included.
        /// </summary>
        public static ArrayList getLstByMakeLvlForNot(int lvl)
        {

            ArrayList returnList = new ArrayList();

            foreach (Database.Spell temp in data().datas)
            {
                if (temp.SpellForgeLevel > lvl)
                {
                    if (temp.Lvl == 1)
                    {
                        if (temp.DisableProduction != true)
                        {
                            returnList.Add(temp);
                        }
                     }
                }
            }

            return returnList;
        }
    }
}
