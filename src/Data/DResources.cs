/*
 * Lazily loads the "resources" table into _data with an ID index in _map, and fills _mapName on
 * demand as getByName finds rows by Name. Clear empties all three caches. The four constants are
 * name strings, and DResourcePacks compares against DarkElixir.
 */
using System;
using System.Collections;

namespace data
{
    public class DResources:SystemDataEntity
    {
        

        public const String Diamonds = "Diamonds";
        public const String Gold = "Gold";
        public const String Elixir = "Elixir";
        public const String DarkElixir = "DarkElixir";

        private static Database.Resources _data;
        
        private static Hashtable _map = new Hashtable ();
        
        /// <summary>
        /// Filled only when getByName finds a match, so it grows as names are requested. Misses are
        /// not recorded.
        /// </summary>
        private static Hashtable _mapName = new Hashtable ();


        

        public static void Clear ()
        {

            _data = null;
            _map.Clear ();
            _mapName.Clear ();

        }

        static Database.Resources data ()
        {

            if (_data != null) {
                return _data;
            }
            byte[] bs = fread ("resources");

            _data = Database.Resources.readInstance (new Toolkit.B2Input (bs));

            foreach (Database.Resource data in _data.datas) {
                _map [data.ID] = data;
            }


            return _data;

        }


        public static ArrayList getAll ()
        {
            return data ().datas;
        }

        public static Database.Resource getById (int key)
        {
            data ();
            return (Database.Resource)_map [key];
        }

        /// <summary>
        /// Checks the name cache first, then scans the rows for the first exact Name match and
        /// caches it. It returns null when nothing matches. A null name throws from ContainsKey.
        /// </summary>
        public static Database.Resource getByName (string name)
        {
            if (_mapName.ContainsKey (name)) {
                return (Database.Resource)_mapName [name];
            }

            foreach (Database.Resource temp in data().datas) {
                if (temp.Name == name) {
                    _mapName [name] = temp;
                    return temp;
                }
            }
            
            return null;
        }
        
        
    }
}
