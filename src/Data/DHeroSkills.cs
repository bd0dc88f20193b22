/*
 * Lazily loads the "hero_skill" table into _data with an ID index in _map. Queries on the GID and
 * LV fields are answered by linear scans of getAll. Clear resets the caches so the next call
 * reparses.
 */
using System.Collections;

namespace data
{
    public class DHeroSkills:SystemDataEntity
    {
        private static Database.HeroSkills _data;
        
        private static Hashtable _map = new Hashtable();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.HeroSkills data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("hero_skill");

            _data = Database.HeroSkills.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.HeroSkill data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.HeroSkill getById (int key)
        {
            data ();
            return (Database.HeroSkill)_map [key];
        }


        

        /// <summary>
        /// Returns the first row with both GID gid and LV lvl, or null. It scans every row rather
        /// than using _map.
        /// </summary>
        public static Database.HeroSkill getByGidLvl(int gid, int lvl)
        {
            
            Database.HeroSkill outPut = null;
            
            foreach (Database.HeroSkill temp in getAll()) {
                if (temp.GID == gid && temp.LV == lvl)
                {
                    outPut = temp;
                    break;
                }
                
            }
            return outPut;
            
        }


        /// <summary>
        /// Picks the row with the highest LV among those with GID gid. Ties keep the first, and
        /// rows with LV 0 or less are never chosen. Levels 1, 2, 3 give level 3, and no match gives
        /// null.
        /// </summary>
        public static Database.HeroSkill getMaxByGid(int gid)
        {
            
            int maxLvl = 0;
            Database.HeroSkill maxData = null;
            
            foreach (Database.HeroSkill temp in getAll()) {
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
