/*
 * Lazily loads the "Renovate" table into _data and an ID index. getRandHeroSkillList then turns
 * each row's skillID into a skill row from DHeroSkills. Clear resets only this class's caches, not
 * those of DHeroSkills.
 */
using System.Collections;

namespace data
{
    public class DRenovates:SystemDataEntity
    {
        private static Database.Renovates _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Renovates data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("Renovate");

            _data = Database.Renovates.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Renovate data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Renovate getById (int key)
        {
            data ();
            return (Database.Renovate)_map [key];
        }

        /// <summary>
        /// Builds a new list with one entry per row, in table order, from
        /// DHeroSkills.getById(skillID). An unknown skill ID adds that lookup's result rather than
        /// being skipped, so the count always equals the row count.
        /// </summary>
        public static ArrayList getRandHeroSkillList()
        {
            ArrayList returnList = new ArrayList();
            
            foreach (Database.Renovate temp in getAll())
            {
                int tmpGID = temp.skillID;
                Database.HeroSkill tmpData = DHeroSkills.getById(tmpGID);

                returnList.Add(tmpData);
            }
            
            return returnList;
        }



    }
}
