/*
 * Lazily loads the "shields" table into _data and an ID index, while getByName searches the rows
 * by Name. Clear resets the cache so the next query reparses.
 */
using System;
using System.Collections;

namespace data
{
    public class DShields:SystemDataEntity
    {
        
        /// <summary>
        /// String names that can be passed to getByName.
        /// </summary>
        public const String Shield1D = "Shield 1D";
        public const String Shield2D = "Shield 2D";
        public const String Shield7D = "Shield 7D";

        private static Database.Shields _data;
        
        private static Hashtable _map = new Hashtable ();


        public static void Clear ()
        {

            _data = null;
            _map.Clear ();

        }

        static Database.Shields data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("shields");

            _data = Database.Shields.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Shield data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Shield getById (int key)
        {
            data ();
            return (Database.Shield)_map [key];
        }

        /// <summary>
        /// Scans every row on each call, without a name cache. It returns the first row whose Name
        /// equals name with ==, or null when none does.
        /// </summary>
        public static Database.Shield getByName (string name)
        {
          
            foreach (Database.Shield temp in data().datas) {
                if (temp.Name == name) {
                  
                    return temp;
                }
            }
            
            return null;
        }
        
        
    }
}
