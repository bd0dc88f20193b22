/*
 * Lazily loads the "hero" table, caching the parsed Database.Heros and an ID index. Queries by
 * level, group, name or highest level scan getAll row by row. Clear drops the caches so the next
 * call reparses.
 */
using System;
using System.Collections;

namespace data
{
    public class DHeros : SystemDataEntity
    {
        /// <summary>
        /// Name strings that can be passed to getByNameLvl, which compares them with each row's
        /// Name.
        /// </summary>
        public const String KING = "Barbarian King";
        public const String QUEEN = "Archer Queen";
        public const String Engineer = "Gnome Engineer";
        public const String Archmage = "Archmage";

        private static Database.Heros _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Heros data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("hero");

            _data = Database.Heros.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Hero data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        /// <summary>
        /// Builds a new list of every row with LV 1, in table order. It is empty when none match.
        /// </summary>
        public static ArrayList getLvl_01_List()
        {
            ArrayList returnList = new ArrayList();
            
            foreach (Database.Hero temp in getAll())
            {
                if (temp.LV == 1)
                {
                    returnList.Add(temp); 
                }
            }
            
            return returnList;
        }

        public static Database.Hero getById (int key)
        {
            data ();
            return (Database.Hero)_map [key];
        }


        

        /// <summary>
        /// Returns the first row with both GID gid and LV lvl, found by a full scan. It is null
        /// when no row matches.
        /// </summary>
        public static Database.Hero getByGidLvl(int gid, int lvl)
        {
            
            Database.Hero outPut = null;
            
            foreach (Database.Hero temp in getAll()) {
                if (temp.GID == gid && temp.LV == lvl)
                {
                    outPut = temp;
                    break;
                }
                
            }
            return outPut;
            
        }

        /// <summary>
        /// Matches Name with == and LV exactly. getByNameLvl(KING, 1) returns the first row named
        /// "Barbarian King" at level 1, or null.
        /// </summary>
        public static Database.Hero getByNameLvl(string nameStr, int lvl)
        {

            Database.Hero output = null;

            foreach (Database.Hero temp in getAll())
            {
                if (temp.Name == nameStr && temp.LV == lvl)
                {
                    output = temp;
                    break;
                }

            }
            return output;

        }


        /// <summary>
        /// Returns the highest LV within group gid. Ties keep the earliest row, and LV values of 0
        /// or less never qualify, so an empty group gives null.
        /// </summary>
        public static Database.Hero getMaxByGid(int gid)
        {
            
            int maxLvl = 0;
            Database.Hero maxData = null;
            
            foreach (Database.Hero temp in getAll()) {
                if (temp.GID == gid) {
                    if (temp.LV > maxLvl) {
                        
                        maxLvl = temp.LV;
                        maxData = temp;
                    }
                    
                }
            }
            
            return maxData;
        }


    }
}
