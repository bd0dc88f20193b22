/*
 * Lazily loads the "experience_levels" table once into _data, with an ID index in _map. Every
 * query goes through data(), and Clear forces a reparse on the next call. Levels are looked up as
 * row IDs.
 */
using System.Collections;

namespace data
{
    public class DExperienceLevels:SystemDataEntity
    {
        private static Database.ExperienceLevels _data;
        
        private static Hashtable _map = new Hashtable ();

        public static void Clear ()
        {
            _data = null;
            _map.Clear ();
        }

        static Database.ExperienceLevels data ()
        {
            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("experience_levels");
            _data = Database.ExperienceLevels.readInstance (new Toolkit.B2Input (bs));
            foreach (Database.ExperienceLevel data in _data.datas) {
                _map [data.ID] = data;
            }
            return _data;

        }

        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.ExperienceLevel getById (int key)
        {
            data ();
            return (Database.ExperienceLevel)_map [key];
        }

        /// <summary>
        /// Reads row ID lvl + 1, so lvl 4 gives row 5. Past the highest ID the map has no entry for
        /// the key.
        /// </summary>
        public static Database.ExperienceLevel getNextLvl (int lvl)
        {
            Database.ExperienceLevel tmpdata = getById (lvl + 1);
            return tmpdata;
        }

        /// <summary>
        /// Keeps the row with the largest ID, and &lt;= lets a later duplicate ID replace an
        /// earlier one. IDs 1, 2, 3 give row 3. An empty table leaves the getById(1) result.
        /// </summary>
        public static Database.ExperienceLevel getMaxLvl ()
        {
            int maxLvl = 0;
            Database.ExperienceLevel returnData = getById (1);
            foreach (Database.ExperienceLevel temp in data().datas) {
                if (maxLvl <= temp.ID) {
                    returnData = temp;
                    maxLvl = temp.ID;
                }
            }
            return returnData;
        }
    }
}
